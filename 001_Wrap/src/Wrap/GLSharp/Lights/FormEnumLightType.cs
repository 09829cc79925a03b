/*
 * Light kinds: point, spot, or directional.
 */
namespace GLSharp
{
    public enum LightType
    {
        LightPoint = 0,
        SpotLight = 1,
        DirectionalLight = 2
    }
}
