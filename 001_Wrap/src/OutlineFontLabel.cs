/*
 * Holds a text string as a list of outline glyphs, one per character, and lays them out as a
 * single line or as left, right or centered lines for OpenGL drawing. Every way of setting text
 * drops '\r' and turns '\t' into four spaces, so text and charList stay index-aligned, and then
 * calls LayOutText. LayOutText resets each glyph's metrics, applies character spacing and rewrites
 * the move of each '\n' glyph, so drawing the glyphs in order lands each line in the chosen
 * alignment. It also fills TextMetrics for the whole block and one LineMetrics entry per line.
 * Draw only walks the list: forwards for single-line and left, backwards for right and center.
 */
using System;
using System.Collections.Generic;

namespace GLSharp
{
	public class OutlineFontLabel
	{
		private string text;
		public string Text
		{
			get { return text; }
		}

		/// <summary>
		/// charList[i] belongs to text[i]; Draw tests text[i] while drawing charList[i], and
		/// RemoveText cuts the same range from both.
		/// </summary>
		private List<OutlineFontGlyph> charList = new List<OutlineFontGlyph>();
		/// <summary>
		/// 文字の配列を取得します
		/// </summary>
		public List<OutlineFontGlyph> CharList
		{
			get { return charList; }
		}

		private float charSpace;
		private float charSpace_ = 1.0f;
		/// <summary>
		/// 文字間隔の倍率を取得または設定します
		/// </summary>
		public float CharSpace
		{
			get { return charSpace; }
			set
			{
				charSpace = value;
				// This is the factor LayOutText applies to every advance. Setting the property
				// alone changes no glyph moves until LayOutText runs again.
				charSpace_ = 1.0f + charSpace;
			}
		}

		private float lineSpace;
		private float lineSpace_ = 1.0f;
		/// <summary>
		/// 行収差の倍率を取得または設定します
		/// </summary>
		public float LineSpace
		{
			get { return lineSpace; }
			set
			{
				lineSpace = value;
				// lineSpace_ multiplies a glyph's size to give the minimum height of its line.
				lineSpace_ = 1.0f + lineSpace;
			}
		}

		private TextLayout layout;
		public TextLayout Layout
		{
			get { return layout; }
		}

		private bool verticalText;
		/// <summary>
		/// 縦書きの場合はtrueを、横書の場合はfalseを取得します
		/// </summary>
		public bool VerticalText
		{
			get { return verticalText; }
		}


		/// <summary>
		/// ディスプレイリストからの表示を行うインスタンスを作成します
		/// </summary>
		public OutlineFontLabel(IntPtr hDC, string text, System.Drawing.Font font, float size, float deviation, float extrusion, WGL.OutlineFontFormat format, TextLayout layout, float charSpace, float lineSpace)
		{
			// Removing '\r' and expanding tabs before any glyph is made keeps exactly one glyph
			// per remaining character.
			text = text.Replace("\r", null);
			text = text.Replace("\t", "    ");
			this.text = text;
			verticalText = font.GdiVerticalFont;
			CharSpace = charSpace;
			LineSpace = lineSpace;
			this.layout = layout;

			for (int i = 0; i < text.Length; i++)
			{
				try
				{
					// Each character, even a repeated one, gets a new display list here, unlike
					// the dictionary constructor.
					charList.Add(new OutlineFontGlyph(text[i], font, size, hDC, deviation, extrusion, format));
				}
				catch (Exception ex)
				{
					throw new Exception("ディスプレイリストの作成に失敗しました。: " + text[i] + " " + font.ToString(), ex);
				}
			}
			LayOutText(this.layout);
		}

		/// <summary>
		/// outlineFontDictionaryからの表示を行うインスタンスを作成します
		/// </summary>
		public OutlineFontLabel(string text, System.Drawing.Font font, float size, float extrusion, TextLayout layout, float charSpace, float lineSpace, OutlineFontGlyphDictionary dictionary)
		{
			if (dictionary == null)
				throw new ArgumentException("引数dictionaryにnullを指定することはできません。", "dictionary");

			text = text.Replace("\r", null);
			text = text.Replace("\t", "    ");
			this.text = text;
			verticalText = font.GdiVerticalFont;
			CharSpace = charSpace;
			LineSpace = lineSpace;
			this.layout = layout;

			for (int i = 0; i < text.Length; i++)
			{
				// Each copy shares the dictionary's display list but carries this label's size and
				// extrusion.
				charList.Add(dictionary.GetOutlineFontGlyph(text[i], font, size, extrusion));
			}
			LayOutText(this.layout);
		}

		/// <summary>
		/// 新しく始めるための空のインスタンスを作成します
		/// </summary>
		public OutlineFontLabel(TextLayout layout, float charSpace, float lineSpace)
		{
			// There are no glyphs yet, so LayOutText is not run here.
			text = "";
			CharSpace = charSpace;
			LineSpace = lineSpace;
			this.layout = layout;
		}

		/// <summary>
		/// 文字列を置換えます。ディスプレイリストも作成しなおします。
		/// </summary>
		public void RebuildText(string text, System.Drawing.Font font, float size, float deviation, float extrusion, WGL.OutlineFontFormat format, IntPtr hDC)
		{
			text = text.Replace("\r", null);
			text = text.Replace("\t", "    ");
			this.text = text;
			verticalText = font.GdiVerticalFont;
			charList.Clear();

			for (int i = 0; i < text.Length; i++)
			{
				try
				{
					charList.Add(new OutlineFontGlyph(text[i], font, size, hDC, deviation, extrusion, format));
				}
				catch (Exception ex)
				{
					throw new Exception("ディスプレイリストの作成に失敗しました。: " + text[i] + " " + font.ToString(), ex);
				}
			}
			LayOutText(layout);
		}
		/// <summary>
		/// 文字列を置換えます。
		/// </summary>
		/// <param name="dictionary">出力に使う辞書</param>
		public void RebuildText(string text, System.Drawing.Font font, float size, float extrusion, OutlineFontGlyphDictionary dictionary)
		{
			if (dictionary == null)
				throw new ArgumentException("引数dictionaryにnullを指定することはできません。", "dictionary");

			text = text.Replace("\r", null);
			text = text.Replace("\t", "    ");
			this.text = text;
			verticalText = font.GdiVerticalFont;
			charList.Clear();

			for (int i = 0; i < text.Length; i++)
			{
				charList.Add(dictionary.GetOutlineFontGlyph(text[i], font, size, extrusion));
			}
			LayOutText(layout);
		}
		/// <summary>
		/// 文字列を削除します
		/// </summary>
		public void ClearText()
		{
			text = "";
			charList.Clear();
			LayOutText(layout);
		}
		/// <summary>
		/// 文字列のインデックスを指定して、文字列を削除します
		/// </summary>
		public void RemoveText(int startIndex, int count)
		{
			// String.Remove throws on a bad range before anything is assigned, so text and
			// charList either both change or neither does.
			text = text.Remove(startIndex, count);
			charList.RemoveRange(startIndex, count);
			LayOutText(layout);
		}

		/// <summary>
		/// 文字列を追加します。outlineFontDictionaryにない文字は追加するためにディスプレイリストの作成が行われます
		/// </summary>
		public void AddText(string text, System.Drawing.Font font, float size, float extrusion, OutlineFontGlyphDictionary dictionary)
		{
			text = text.Replace("\r", null);
			text = text.Replace("\t", "    ");
			// New glyphs go after the existing ones, and the whole text is laid out again.
			this.text += text;
			for (int i = 0; i < text.Length; i++)
			{
				charList.Add(dictionary.GetOutlineFontGlyph(text[i], font, size, extrusion));
			}
			LayOutText(layout);
		}
		/// <summary>
		/// 文字列を追加します
		/// </summary>
		public void AddText(string text, System.Drawing.Font font, float size, float deviation, float extrusion, WGL.OutlineFontFormat format, IntPtr hDC)
		{
			// Same as the dictionary overload, but each added character gets a new display list
			// from hDC.
			text = text.Replace("\r", null);
			text = text.Replace("\t", "    ");
			this.text += text;
			for (int i = 0; i < text.Length; i++)
			{
				try
				{
					charList.Add(new OutlineFontGlyph(text[i], font, size, hDC, deviation, extrusion, format));
				}
				catch (Exception ex)
				{
					throw new Exception("ディスプレイリストの作成に失敗しました。: " + text[i] + " " + font.ToString(), ex);
				}
			}
			LayOutText(layout);
		}

		private Metrics textMetrics = new Metrics();
		public Metrics TextMetrics
		{
			get { return textMetrics; }
		}
		private List<Metrics> lineMetrics = new List<Metrics>();
		public IList<Metrics> LineMetrics
		{
			get { return lineMetrics.AsReadOnly(); }
		}
		/// <summary>
		/// Drawメソッドを使用すると、GL_POLYGON_BIT、GL_ENABLE_BITの属性スタックを一時的に使用することに注意してください。
		/// </summary>
		public void Draw()
		{
			GL.gl.PushAttrib(GL.AttribMask.POLYGON_BIT);
			GL.gl.PushAttrib(GL.AttribMask.ENABLE_BIT);
			GL.gl.PushMatrix();

			GL.gl.Enable(GL.EnableCapability.NORMALIZE);
			if (verticalText)
			{
				// Vertical fonts are turned a quarter turn clockwise about z, so advances along x
				// run downwards.
				GL.gl.Rotate(-90f, 0f, 0f, 1f);
			}

			switch (layout)
			{
				default:
					break;
				case TextLayout.SingleLine:
					for (int i = 0; i < charList.Count; i++)
					{
						// Single-line layout skips newline glyphs entirely, so all lines run
						// together.
						if (text[i] != '\n')
						{
							charList[i].Draw();
						}
					}
					break;
				case TextLayout.Left:
					for (int i = 0; i < charList.Count; i++)
					{
						if (text[i] == '\n')
						{
							// A newline is not drawn; its move, set by LayOutText, returns the pen
							// to the line start and steps it down.
							GL.gl.Translate(charList[i].gmf.cellIncX, charList[i].gmf.cellIncY, 0.0f);
						}
						else
						{
							charList[i].Draw();
						}
					}
					break;
				case TextLayout.Center:
				case TextLayout.Right:
					// Walks from the last glyph, whose move LayOutText set to reach the end of the
					// last line. Each newline's reverse move then climbs to the end of the line
					// above.
					for (int i = charList.Count - 1; i >= 0; i--)
					{
						if (text[i] == '\n')
						{
							GL.gl.Translate(-charList[i].gmf.cellIncX, -charList[i].gmf.cellIncY, 0.0f);
						}
						else
						{
							charList[i].DrawFromRight();
						}
					}
					break;
			}

			GL.gl.PopMatrix();
			GL.gl.PopAttrib();
			GL.gl.PopAttrib();
		}

		/// <summary>
		/// Recomputes every metric and every per-glyph move for the given layout. It must run after
		/// any change to the text, glyph sizes or spacing, because Draw reads the gmf values set
		/// here.
		/// </summary>
		public void LayOutText(TextLayout layout)
		{
			this.layout = layout;
			// An empty label ends with reset text metrics and no line entries.
			this.textMetrics.Reset();
			lineMetrics.Clear();
			if (charList.Count == 0)
				return;
			OutlineFontGlyph glyph = null;
			OutlineFontGlyph previousGlyph = null;

			int lineIndex = 0;
			float lineX = 0.0f;
			float lineY = 0.0f;
			bool initZeroLine = true;
			bool initLine = true;
			float blackBoxY = 0.0f;
			float blackBoxX = 0.0f;
			// Extremes start at float.MaxValue or float.MinValue so the first glyph replaces them,
			// and are set back to 0 where no glyph touched them.
			float lineOriginX = float.MaxValue;
			Metrics metrics = null;

			float maxOriginY = float.MinValue;
			float minBlackBoxY = float.MaxValue;
			float minOriginX = float.MaxValue;
			float maxBlackBoxX = float.MinValue;
			float blackBoxZ = 0.0f;
			textMetrics.originX = float.MaxValue;

			if (layout == TextLayout.SingleLine)
			{
				// Single-line layout ignores newlines and measures every other glyph as one line.
				for (int i = 0; i < charList.Count; i++)
				{
					glyph = charList[i];
					glyph.ResetGmf();

					if (glyph.character != '\n')
					{
						#region 行データ
						//originY
						if (maxOriginY < glyph.gmf.glyphOrigin.y)
						{
							maxOriginY = glyph.gmf.glyphOrigin.y;
						}
						//BlackBoxY
						float temp_blackBoxY = glyph.gmf.glyphOrigin.y - glyph.gmf.blackBoxY;
						// A glyph's lowest ink point is its origin y minus its box height; the
						// line's depth is the minimum of these.
						if (minBlackBoxY > temp_blackBoxY)
						{
							minBlackBoxY = temp_blackBoxY;
						}

						glyph.gmf.cellIncX *= charSpace_;

						//OriginX
						if (initLine)
						{
							initLine = false;
							minOriginX = glyph.gmf.glyphOrigin.x;
							// The first glyph counts its advance less its ink offset, and later
							// the last glyph's advance is swapped for its ink extent, so blackBoxX
							// ends as the ink width. For example, advances 0.6 and 0.5 with first
							// origin x 0.1, last origin x 0.05 and last box 0.4 give 0.5 + 0.5,
							// then minus 0.5 plus 0.45, which is 0.95.
							blackBoxX += glyph.gmf.cellIncX - glyph.gmf.glyphOrigin.x;
						}
						else
						{
							blackBoxX += glyph.gmf.cellIncX;
						}
						lineX += glyph.gmf.cellIncX;

						// Line height comes from the largest glyph size times lineSpace_, not from
						// ink height.
						float nextCellY = glyph.Size * lineSpace_;
						//CellY
						if (lineY < nextCellY)
						{
							lineY = nextCellY;
						}

						if (textMetrics.blackBoxZ < glyph.extrusion)
						{
							textMetrics.blackBoxZ = glyph.extrusion;
						}
						#endregion
						previousGlyph = glyph;
					}
				}

				if (!initLine)
				{
					blackBoxX -= previousGlyph.gmf.cellIncX;
					blackBoxX += previousGlyph.gmf.glyphOrigin.x + previousGlyph.gmf.blackBoxX;
					blackBoxY = maxOriginY - minBlackBoxY;
					textMetrics.blackBoxX = blackBoxX;
					textMetrics.blackBoxY = blackBoxY;

					textMetrics.originX = minOriginX;
					textMetrics.originY = maxOriginY;

					textMetrics.cellX = lineX;
					textMetrics.cellY = lineY;

					textMetrics.cellZ = textMetrics.blackBoxZ * lineSpace_;
				}
				else
				{
					// Text made only of newlines has no ink, so originX drops from its MaxValue
					// start to 0.
					textMetrics.originX = 0;
				}

				// In single-line layout the only line entry is textMetrics itself.
				lineMetrics.Add(textMetrics);

				return;
			}

			for (int i = 0; i < charList.Count; i++)
			{
				glyph = charList[i];
				glyph.ResetGmf();

				//文字の整形
				if (glyph.character == '\n')
				{
					#region 行データ
					// A newline closes the current line: the line's metrics are stored, and the
					// newline's move is set to go back by the line width and down by the line
					// height. An empty line still takes the newline's size times lineSpace_ as its
					// height.
					metrics = new Metrics();

					//OriginY
					if (maxOriginY == float.MinValue)
						maxOriginY = 0.0f;
					//BlackBoxY
					if (minBlackBoxY == float.MaxValue)
						minBlackBoxY = 0.0f;

					//CellY
					if (lineY == 0.0f)
						lineY = glyph.Size * lineSpace_;

					// From the second line on, the step down also adds the previous line's depth
					// below its baseline; there, blackBoxY - originY equals -minBlackBoxY.
					if (!initLine)
					{
						lineY += lineMetrics[lineIndex - 1].blackBoxY - lineMetrics[lineIndex - 1].originY;
					}
					//origin

					if (initLine)
					{
						// The first line sets the block's originY: its tallest ascent, or a full
						// line height when the text starts with a newline.
						initLine = false;
						if (previousGlyph == null)
						{
							textMetrics.originY = glyph.Size * lineSpace_;
							textMetrics.blackBoxY += glyph.Size * lineSpace_;
						}
						else
						{
							textMetrics.originY = maxOriginY;
							textMetrics.blackBoxY += maxOriginY;
						}
					}
					else
					{
						textMetrics.blackBoxY += lineY;
					}

					// This is a first, forward-pass move. The Left pass shifts the heights one
					// line later, and Right and Center also replace the widths.
					glyph.gmf.cellIncY = -lineY;
					glyph.gmf.cellIncX = -lineX;
					if (textMetrics.cellX < lineX)
					{
						textMetrics.cellX = lineX;
					}

					if (textMetrics.blackBoxZ < blackBoxZ)
					{
						textMetrics.blackBoxZ = blackBoxZ;
					}

					metrics.originY = maxOriginY;
					metrics.blackBoxY = maxOriginY - minBlackBoxY;
					metrics.blackBoxZ = blackBoxZ;
					metrics.cellX = lineX;
					metrics.cellY = lineY;
					metrics.cellZ = blackBoxZ * lineSpace_;
					lineMetrics.Add(metrics);
					textMetrics.cellY += metrics.cellY;

					lineX = 0.0f;
					lineY = 0.0f;
					blackBoxY = 0.0f;
					blackBoxZ = 0.0f;
					maxOriginY = float.MinValue;
					minBlackBoxY = float.MaxValue;
					lineIndex++;
					#endregion
				}
				else
				{
					// Character spacing is applied to the advance before it is added to the line
					// width.
					glyph.gmf.cellIncX *= charSpace_;

					#region 行データ
					//originY
					if (maxOriginY < glyph.gmf.glyphOrigin.y)
					{
						maxOriginY = glyph.gmf.glyphOrigin.y;
					}
					//BlackBoxY
					float temp_blackBoxY = glyph.gmf.glyphOrigin.y - glyph.gmf.blackBoxY;
					if (minBlackBoxY > temp_blackBoxY)
					{
						minBlackBoxY = temp_blackBoxY;
					}

					//CellY
					float nextCellY = glyph.Size * lineSpace_;
					if (lineY < nextCellY)
					{
						lineY = nextCellY;
					}

					//OriginX
					lineX += glyph.gmf.cellIncX;

					if (blackBoxZ < glyph.extrusion)
					{
						blackBoxZ = glyph.extrusion;
					}
					#endregion
				}
				previousGlyph = glyph;
			}

			// The text may not end in a newline, so the last line is closed here the same way.
			if (textMetrics.cellX < lineX)
			{
				textMetrics.cellX = lineX;
			}

			if (maxOriginY == float.MinValue)
				maxOriginY = 0.0f;
			if (minBlackBoxY == float.MaxValue)
				minBlackBoxY = 0.0f;
			if (initLine)
			{
				textMetrics.originY = maxOriginY;
				textMetrics.blackBoxY += maxOriginY;
			}
			else
			{
				textMetrics.blackBoxY += lineY;
			}

			// When the text ends in ink, the last line's depth is added; after a trailing newline,
			// the empty last line adds a full line height.
			if (previousGlyph.character != '\n')
				textMetrics.blackBoxY -= minBlackBoxY;
			else
				textMetrics.blackBoxY += previousGlyph.Size * lineSpace_;

			metrics = new Metrics();
			metrics.originY = maxOriginY;
			metrics.blackBoxY = maxOriginY - minBlackBoxY;
			metrics.blackBoxZ = blackBoxZ;
			metrics.cellY = lineY;
			metrics.cellZ = blackBoxZ * lineSpace_;
			lineMetrics.Add(metrics);
			textMetrics.cellY += metrics.cellY;

			// lineY becomes the negated last line height, which the backward passes hand on to the
			// newline before it.
			lineY *= -1.0f;
			if (minBlackBoxY == float.MaxValue)
				minBlackBoxY = 0.0f;

			switch (layout)
			{
				default:
					break;
				// Left walks backwards so each newline can take the height of the line after it.
				// Each line's ink width is built from its last glyph's ink edge back to its first
				// glyph's ink offset.
				case TextLayout.Left:
					for (int i = charList.Count - 1; i >= 0; i--)
					{
						glyph = charList[i];

						//文字の整形
						if (glyph.character == '\n')
						{
							#region 行データ
							// After this swap the newline steps down by the following line's
							// height, and the height it held passes to the newline before it.
							float tempLineY = glyph.gmf.cellIncY;
							glyph.gmf.cellIncY = lineY;
							lineY = tempLineY;
							if (!initZeroLine)
							{
								if (maxBlackBoxX < blackBoxX)
								{
									maxBlackBoxX = blackBoxX;
								}
								// Walking backwards, previousGlyph is the line's first glyph, and
								// its origin x is the line's left ink offset. maxBlackBoxX was
								// taken before this subtraction, so it is a right edge measured
								// from the line start.
								lineOriginX = previousGlyph.gmf.glyphOrigin.x;
								blackBoxX -= lineOriginX;
								if (lineOriginX < textMetrics.originX)
								{
									textMetrics.originX = lineOriginX;
								}
							}
							else
							{
								// A line with no glyphs gets originX 0 and width 0.
								lineOriginX = 0.0f;
							}
							// lineIndex counts back from the last line, filling in the horizontal
							// fields the first pass left unset.
							metrics = lineMetrics[lineIndex];
							metrics.originX = lineOriginX;
							metrics.blackBoxX = blackBoxX;

							initZeroLine = true;
							blackBoxX = 0.0f;
							lineOriginX = float.MaxValue;
							lineIndex--;
							#endregion
						}
						else
						{
							#region 行データ
							if (initZeroLine)
							{
								initZeroLine = false;
								// A line's last glyph contributes its ink right edge, origin x
								// plus box width; earlier glyphs contribute full advances.
								blackBoxX += glyph.gmf.glyphOrigin.x + glyph.gmf.blackBoxX;
							}
							else
							{
								blackBoxX += glyph.gmf.cellIncX;
							}
							#endregion
						}
						previousGlyph = glyph;
					}
					// The loop reaches the start of the text without a newline, so the first line
					// is closed here.
					if (!initZeroLine)
					{
						if (maxBlackBoxX < blackBoxX)
						{
							maxBlackBoxX = blackBoxX;
						}
						lineOriginX = previousGlyph.gmf.glyphOrigin.x;
						blackBoxX -= lineOriginX;
						if (lineOriginX < textMetrics.originX)
						{
							textMetrics.originX = lineOriginX;
						}
					}
					else
					{
						lineOriginX = 0.0f;
					}
					metrics = lineMetrics[lineIndex];
					metrics.originX = lineOriginX;
					metrics.blackBoxX = blackBoxX;

					if (textMetrics.originX == float.MaxValue)
						textMetrics.originX = 0.0f;
					if (maxBlackBoxX == float.MinValue)
						maxBlackBoxX = 0.0f;
					// The block's ink width runs from the leftmost line ink start to the rightmost
					// line ink end.
					textMetrics.blackBoxX = maxBlackBoxX - textMetrics.originX;

					break;
				case TextLayout.Right:
					// lineX becomes minus the last line's width and, like lineY, is handed back
					// through the newlines, so each one gets the width of the line after it.
					lineX *= -1.0f;
					glyph = charList[charList.Count - 1];
					if (glyph.character != '\n')
					{
						initZeroLine = false;
						blackBoxX += glyph.gmf.glyphOrigin.x + glyph.gmf.blackBoxX;
						// This is the ink right edge of the last glyph, measured from the block's
						// left. The widest line width cellX is the right edge, so the glyph's pen
						// position is cellX less its advance.
						minOriginX = textMetrics.cellX - glyph.gmf.cellIncX + glyph.gmf.glyphOrigin.x + glyph.gmf.blackBoxX;
						if (maxBlackBoxX < minOriginX)
						{
							maxBlackBoxX = minOriginX;
						}
						// This glyph is drawn first by DrawFromRight, and its reverse move is
						// cellX less its advance, so it ends exactly at x = cellX. For example,
						// with cellX 10 and advance 0.6 it spans 9.4 to 10.
						glyph.gmf.cellIncX -= textMetrics.cellX;
					}
					else
					{
						lineY = glyph.gmf.cellIncY;
						lineX = glyph.gmf.cellIncX;
						glyph.gmf.cellIncX = -textMetrics.cellX;
						metrics = lineMetrics[lineIndex];
						metrics.originX = textMetrics.cellX;
						metrics.blackBoxX = 0.0f;
						lineIndex--;
					}
					// The reverse vertical move drops from the first baseline to the last: the
					// block ink height, less the first line's ascent, less the last line's depth
					// (minBlackBoxY is negative below the baseline), or plus lineY after a
					// trailing newline.
					glyph.gmf.cellIncY = textMetrics.blackBoxY - textMetrics.originY;
					if (previousGlyph.character != '\n')
					{
						glyph.gmf.cellIncY += minBlackBoxY;
					}
					else
					{
						glyph.gmf.cellIncY += lineY;
					}

					for (int i = charList.Count - 2; i >= 0; i--)
					{
						glyph = charList[i];

						//文字の整形
						if (glyph.character == '\n')
						{
							#region 行データ
							glyph = charList[i];
							float tempLineY = glyph.gmf.cellIncY;
							glyph.gmf.cellIncY = lineY;
							lineY = tempLineY;
							float tempLineX = glyph.gmf.cellIncX;
							// The newline gets minus the following line's width, so its reverse
							// move returns the pen from that line's start to the right edge before
							// climbing.
							glyph.gmf.cellIncX = lineX;
							lineX = tempLineX;

							if (!initZeroLine)
							{
								blackBoxX -= previousGlyph.gmf.glyphOrigin.x;
								// minOriginX holds this line's ink right edge, so subtracting the
								// ink width gives its ink left edge.
								lineOriginX = minOriginX - blackBoxX;
								if (lineOriginX < textMetrics.originX)
								{
									textMetrics.originX = lineOriginX;
								}
							}
							else
							{
								// An empty line is placed at the right edge with zero width.
								lineOriginX = textMetrics.cellX;
							}
							metrics = lineMetrics[lineIndex];
							metrics.originX = lineOriginX;
							metrics.blackBoxX = blackBoxX;

							initZeroLine = true;
							blackBoxX = 0.0f;
							lineOriginX = float.MaxValue;
							minOriginX = float.MinValue;
							lineIndex--;
							#endregion
						}
						else
						{
							#region 行データ
							if (initZeroLine)
							{
								initZeroLine = false;
								blackBoxX += glyph.gmf.glyphOrigin.x + glyph.gmf.blackBoxX;
								minOriginX = textMetrics.cellX - glyph.gmf.cellIncX + glyph.gmf.glyphOrigin.x + glyph.gmf.blackBoxX;
								if (maxBlackBoxX < minOriginX)
								{
									maxBlackBoxX = minOriginX;
								}
							}
							else
							{
								blackBoxX += glyph.gmf.cellIncX;
							}
							#endregion
						}
						previousGlyph = glyph;
					}
					// The walk ends on the first line, which has no newline before it, so that
					// line's entry is filled here.
					metrics = lineMetrics[lineIndex];
					if (initZeroLine)
					{
						metrics.originX = textMetrics.cellX;
						metrics.blackBoxX = 0.0f;
					}
					else
					{
						metrics.originX = lineOriginX;
						metrics.blackBoxX = blackBoxX - previousGlyph.gmf.glyphOrigin.x;
					}

					if (textMetrics.originX == float.MaxValue)
						textMetrics.originX = 0.0f;
					if (maxBlackBoxX == float.MinValue)
						maxBlackBoxX = 0.0f;
					textMetrics.blackBoxX = maxBlackBoxX - textMetrics.originX;

					break;
				case TextLayout.Center:
					// Center works like Right, but aims each line's end at (cellX + width) / 2
					// instead of cellX.
					lineX *= -1.0f;
					glyph = charList[charList.Count - 1];
					if (glyph.character == '\n')
					{
						lineY = glyph.gmf.cellIncY;
						lineX = glyph.gmf.cellIncX;
						// With a trailing newline, this glyph's reverse move takes the pen
						// straight to the centered end of the line before it.
						glyph.gmf.cellIncX = 0.0f;
					}
					glyph.gmf.cellIncX += (lineX - textMetrics.cellX) / 2.0f;
					glyph.gmf.cellIncY = textMetrics.blackBoxY - textMetrics.originY;
					if (previousGlyph.character != '\n')
					{
						initZeroLine = false;
						glyph.gmf.cellIncY += minBlackBoxY;
						blackBoxX += glyph.gmf.glyphOrigin.x + glyph.gmf.blackBoxX;
						minOriginX = -glyph.gmf.cellIncX + glyph.gmf.glyphOrigin.x + glyph.gmf.blackBoxX;
						if (maxBlackBoxX < minOriginX)
						{
							maxBlackBoxX = minOriginX;
						}
					}
					else
					{
						glyph.gmf.cellIncY += lineY;
						metrics = lineMetrics[lineIndex];
						metrics.originX = textMetrics.cellX / 2.0f;
						metrics.blackBoxX = blackBoxX;
						lineIndex--;
					}

					for (int i = charList.Count - 2; i >= 0; i--)
					{
						glyph = charList[i];

						//文字の整形
						if (glyph.character == '\n')
						{
							#region 行データ
							glyph = charList[i];
							float tempLineX = glyph.gmf.cellIncX;
							// The move is minus half the sum of the two neighbouring widths, so
							// the reverse move goes from the centered start of the next line to
							// the centered end of the previous one: (cellX - w_next) / 2 + (w_next
							// + w_prev) / 2 = (cellX + w_prev) / 2.
							glyph.gmf.cellIncX = lineX / 2.0f;
							glyph.gmf.cellIncX += tempLineX / 2.0f;
							lineX = tempLineX;
							float tempLineY = glyph.gmf.cellIncY;
							glyph.gmf.cellIncY = lineY;
							lineY = tempLineY;

							if (!initZeroLine)
							{
								blackBoxX -= previousGlyph.gmf.glyphOrigin.x;
								lineOriginX = minOriginX - blackBoxX;
								if (lineOriginX < textMetrics.originX)
								{
									textMetrics.originX = lineOriginX;
								}
							}
							else
							{
								// An empty line sits at the block's middle with zero width.
								lineOriginX = textMetrics.cellX / 2.0f;
							}
							metrics = lineMetrics[lineIndex];
							metrics.originX = lineOriginX;
							metrics.blackBoxX = blackBoxX;

							initZeroLine = true;
							blackBoxX = 0.0f;
							lineOriginX = float.MaxValue;
							minOriginX = float.MinValue;
							lineIndex--;
							#endregion
						}
						else
						{
							#region 行データ
							if (initZeroLine)
							{
								initZeroLine = false;
								blackBoxX += glyph.gmf.glyphOrigin.x + glyph.gmf.blackBoxX;
								// This is the ink right edge of the line's last glyph: the
								// centered end (cellX + width) / 2, less its advance, plus its ink
								// extent.
								minOriginX = -(lineX - textMetrics.cellX) / 2.0f - glyph.gmf.cellIncX + glyph.gmf.glyphOrigin.x + glyph.gmf.blackBoxX;
								if (maxBlackBoxX < minOriginX)
								{
									maxBlackBoxX = minOriginX;
								}
							}
							else
							{
								blackBoxX += glyph.gmf.cellIncX;
							}
							#endregion
						}
						previousGlyph = glyph;
					}
					metrics = lineMetrics[lineIndex];
					if (initZeroLine)
					{
						metrics.originX = textMetrics.cellX / 2.0f;
						metrics.blackBoxX = 0.0f;
					}
					else
					{
						metrics.originX = lineOriginX;
						metrics.blackBoxX = blackBoxX - previousGlyph.gmf.glyphOrigin.x;
					}

					if (textMetrics.originX == float.MaxValue)
						textMetrics.originX = 0.0f;
					if (maxBlackBoxX == float.MinValue)
						maxBlackBoxX = 0.0f;
					textMetrics.blackBoxX = maxBlackBoxX - textMetrics.originX;

					break;
			}
		}

		/// <summary>
		/// 文字列の切りそろえを設定します
		/// </summary>
		public void LayOutText(TextLayout layout, float charSpace, float lineSpace)
		{
			// Both spacings are set before recomputing, because the property setters alone leave
			// the glyph moves unchanged.
			CharSpace = charSpace;
			LineSpace = lineSpace;
			LayOutText(layout);
		}
	}
}
