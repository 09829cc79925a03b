/*
 * Draws a string of outline-font glyphs from an OutlineFontGlyphDictionary straight through
 * OpenGL, using the current matrix as a pen. DrawText turns '\n' into a pending line break, skips
 * '\r' and draws '\t' as four spaces. returnLength and returnHeight record how far the pen has
 * moved along the current line and down the block, so BreakLine and NewPage can move it back.
 * BeginText resets that state before a new block.
 */
using System;
using System.Drawing;

namespace GLSharp
{
	public class OutlineFontDrawer
	{
		private float charSpace;
		private float charSpace_ = 1.0f;
		public float CharSpace
		{
			get { return charSpace; }
			set
			{
				charSpace = value;
				// charSpace_ is the whole advance factor, 1 + charSpace: 0 keeps the font's own
				// spacing and 0.5 adds half an advance.
				charSpace_ = 1.0f + charSpace;
			}
		}

		private float lineSpace;
		private float lineSpace_ = 1.0f;
		public float LineSpace
		{
			get { return lineSpace; }
			set
			{
				lineSpace = value;
				lineSpace_ = 1.0f + lineSpace;
			}
		}

		public OutlineFontDrawer(float charSpace, float lineSpace)
		{
			CharSpace = charSpace;
			LineSpace = lineSpace;
		}

		/// <summary>
		/// Holds a pending line break. A trailing '\n' leaves it set, so the break happens at the
		/// next printable character, which may come in a later DrawText call.
		/// </summary>
		bool br = false;
		float returnLength;
		float returnHeight;

		public void DrawText(string text, Font font, float size, float extrusion, OutlineFontGlyphDictionary dictionary)
		{
			if (size == 0.0f)
				throw new ArgumentException("文字サイズに0を指定することはできません。", "size");

			if (dictionary == null)
				throw new ArgumentException("引数dictionaryにnullを指定することはできません。", "dictionary");

			float[] moveXY = new float[2] { 0.0f, 0.0f };

			GL.gl.PushAttrib(GL.AttribMask.POLYGON_BIT);
			GL.gl.PushAttrib(GL.AttribMask.ENABLE_BIT);
			GL.gl.Enable(GL.EnableCapability.NORMALIZE);
			GL.gl.PushMatrix();

			// The scale covers the whole string, so the translates below are in glyph units, while
			// moveXY and returnLength are in world units (glyph units times size).
			GL.gl.Scale(size, size, extrusion);
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] == '\n')
				{
					br = true;
				}
				else if (text[i] != '\r')
				{
					if (br)
					{
						float y = lineSpace_ * size;
						// Inside the scaled matrix, -returnLength / size goes back to the line
						// start and -lineSpace_ drops the pen by lineSpace_ * size world units.
						GL.gl.Translate(-returnLength / size, -(lineSpace_), 0.0f);
						moveXY[0] -= returnLength;
						moveXY[1] -= y;
						returnHeight += y;
						returnLength = 0.0f;
						br = false;
					}
					if (text[i] == '\t')
					{
						OutlineFontGlyph glyph = dictionary[font, ' '];
						for (int j = 0; j < 4; j++)
						{
							glyph.displayList.CallList();
							float moveX = glyph.originalGmf.cellIncX * charSpace_;
							moveXY[0] += moveX * size;
							returnLength += moveX * size;
							// Per wglUseFontOutlines, the list itself advances one cell, so this
							// adds only charSpace of a cell. The total is cellIncX * charSpace_:
							// for example 0.6 * 1.5 = 0.9 glyph units, or 1.8 world units at size
							// 2.
							GL.gl.Translate(glyph.originalGmf.cellIncX * charSpace, glyph.originalGmf.cellIncY * charSpace, 0.0f);
						}
					}
					else
					{
						OutlineFontGlyph glyph = dictionary[font, text[i]];
						glyph.displayList.CallList();
						float moveX = glyph.originalGmf.cellIncX * charSpace_ * size;
						moveXY[0] += moveX;
						returnLength += moveX;
						GL.gl.Translate(glyph.originalGmf.cellIncX * charSpace, glyph.originalGmf.cellIncY * charSpace, 0.0f);
					}
				}
			}
			GL.gl.PopMatrix();
			GL.gl.PopAttrib();
			GL.gl.PopAttrib();

			// PopMatrix discards the moves made inside the string, so this applies their
			// world-unit total again and the caller's pen ends after the text.
			GL.gl.Translate(moveXY[0], moveXY[1], 0.0f);
		}

		/// <summary>
		/// 文字列の出力を始めます
		/// </summary>
		public void BeginText()
		{
			returnLength = 0.0f;
			returnHeight = 0.0f;
			br = false;
		}
		/// <summary>
		/// 次の行に移動します
		/// </summary>
		public void BreakLine(float size)
		{
			float y = lineSpace_ * size;
			// This translate is not inside a scale, so returnLength is used directly as a world
			// distance.
			GL.gl.Translate(-returnLength, -y, 0.0f);
			returnHeight += y;
			returnLength = 0.0f;
			br = false;
		}
		/// <summary>
		/// 出力を始めた位置に戻ります
		/// </summary>
		public void NewPage()
		{
			// Moves back to the line start and up by the summed line heights, which is where
			// BeginText was called.
			GL.gl.Translate(-returnLength, returnHeight, 0.0f);
			returnLength = 0.0f;
			returnHeight = 0.0f;
			br = false;
			returnHeight = 0.0f;
		}
	}
}
