/*
 * Draws bitmap and outline font labels into a GLWindow's context. It checks that their measured
 * width grows with the text, that drawing raises no GL error and lights pixels, and that an
 * outline label laid out again to the left draws like one made for the left. Each test loads
 * identity into the projection matrix, so positions given here are in clip space, -1 to 1.
 */
using System.Drawing;
using GLSharp;
using Xunit;

public class FontLabelTests
{
	[Fact]
	public void BitmapFontLabelTakesItsWidthFromTheFontAndDraws()
	{
		using (GLWindow window = new GLWindow())
		{
			Font font = new Font("Times", 20);
			BitmapFontLabel shortLabel = new BitmapFontLabel(window.Context.HDC, "Ab", font, 0, 0);
			BitmapFontLabel longLabel = new BitmapFontLabel("Abcd", font, TextLayout.Left, 0, 0, new BitmapFontGlyphDictionary(window.Context.HDC));

			// For the bitmap label, cellX of a 20-point "Ab" must fall between 15 and 45. The
			// outline label's cellX is checked against a 0.5 to 1.5 range instead.
			Assert.InRange(shortLabel.TextMetrics.cellX, 15, 45);
			Assert.True(longLabel.TextMetrics.cellX > shortLabel.TextMetrics.cellX);
			GL.gl.MatrixMode(GL.MatrixMode.PROJECTION);
			GL.gl.LoadIdentity();
			GL.gl.Color3(1f, 1f, 1f);
			// Starting the bitmap text at x -0.5 keeps the longer label inside the 200-pixel
			// window.
			GL.gl.RasterPos2(-0.5f, 0f);
			longLabel.Draw();
			Assert.Equal(0u, (uint)GL.gl.GetError());
			Assert.True(window.CountLitPixels() > 50);
		}
	}

	[Fact]
	public void OutlineFontLabelTakesItsWidthFromTheFontAndDraws()
	{
		using (GLWindow window = new GLWindow())
		{
			Font font = new Font("Times", 20);
			OutlineFontGlyphDictionary dictionary = new OutlineFontGlyphDictionary(window.Context.HDC, 0, WGL.OutlineFontFormat.POLYGONS);
			OutlineFontLabel shortLabel = new OutlineFontLabel("Ab", font, 0.5f, 0.1f, TextLayout.Left, 0, 0, dictionary);
			OutlineFontLabel longLabel = new OutlineFontLabel("Abcd", font, 0.5f, 0.1f, TextLayout.Left, 0, 0, dictionary);

			Assert.InRange(shortLabel.TextMetrics.cellX, 0.5f, 1.5f);
			Assert.True(longLabel.TextMetrics.cellX > shortLabel.TextMetrics.cellX);
			GL.gl.MatrixMode(GL.MatrixMode.PROJECTION);
			GL.gl.LoadIdentity();
			GL.gl.Color3(1f, 1f, 1f);
			// PROJECTION is still the current matrix, so this shifts the outline text 0.9 left in
			// clip space.
			GL.gl.Translate(-0.9f, 0f, 0f);
			longLabel.Draw();
			Assert.Equal(0u, (uint)GL.gl.GetError());
			int lit = window.CountLitPixels();
			Assert.True(lit > 50);

			// a label made for the right and laid out again to the left draws as one made for the left
			OutlineFontLabel relaid = new OutlineFontLabel("Abcd", font, 0.5f, 0.1f, TextLayout.Right, 0, 0, dictionary);
			relaid.LayOutText(TextLayout.Left, 0, 0);
			GL.gl.Clear(GL.ClearBufferMask.COLOR_BUFFER_BIT);
			relaid.Draw();
			// An equal count of lit pixels is taken as the sign that the relaid label draws the
			// same as the left-made one.
			Assert.Equal(lit, window.CountLitPixels());

			// a copy of a glyph keeps its size
			OutlineFontGlyph big = dictionary.GetOutlineFontGlyph('A', font, 2, 1);
			// The glyph is asked for with 2 and 1, and its clone must carry the same cellIncX in
			// its metrics.
			Assert.Equal(big.gmf.cellIncX, ((OutlineFontGlyph)big.Clone()).gmf.cellIncX);
		}
	}
}
