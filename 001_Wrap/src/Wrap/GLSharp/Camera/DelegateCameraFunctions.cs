/*
 * Callback signature for camera events, receiving the camera that raised them.
 */
namespace GLSharp
{
    public delegate void CameraEvent(Camera sender);

}
