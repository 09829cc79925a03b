/*
 * Text alignment choices, plus SingleLine, which keeps text on one line.
 */
namespace GLSharp
{
    public enum TextLayout
    {
        Left = 0,
        Center = 1,
        Right = 2,
        SingleLine = 3 //単行にする
    }
}
