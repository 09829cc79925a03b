/*
 * glRenderMode choices: normal rasterizing, feedback of transformed vertices, or selection hits.
 */
using System;
namespace GL
{
    [Flags]
    public enum RenderingMode : uint {
        RENDER = 7168,
        FEEDBACK = 7169,
        SELECT = 7170,
    }
}
