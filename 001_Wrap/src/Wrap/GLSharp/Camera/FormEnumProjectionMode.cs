/*
 * Camera projection choice: perspective foreshortening or parallel orthographic view.
 */
namespace GLSharp
{
    public enum ProjectionMode{
        Perspective = 0,
        Ortho = 1
    }
}
