/*
 * Builds OpenGL display lists for single characters from Windows outline fonts and keeps each
 * glyph's metrics scaled to a chosen size. OutlineFontGlyph creates its list with
 * wgl.UseFontOutlines at unit size. It keeps the unit metrics in originalGmf and a size-scaled
 * working set in gmf, which layout code may rewrite. Draw and DrawFromRight call the list and move
 * the pen by gmf. OutlineFontInfo identifies a font by name, style and vertical flag, and
 * OutlineFontGlyphDictionary uses it to build each character's list once and hand out resized
 * glyphs that share it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace GLSharp
{
	/// <summary>
	/// 縁取りフォントのグリフを格納し、ディスプレイリストの生成と破棄を行います。
	/// </summary>
	public class OutlineFontGlyph : ICloneable
	{
		#region メンバ変数・プロパティ
		/// <summary>
		/// Every copy made by the copy constructor or Clone shares this list, so one list serves
		/// many sizes and extrusions.
		/// </summary>
		public readonly DisplayList displayList;
		public readonly WGL.GlyphMetricsFloat originalGmf;
		public WGL.GlyphMetricsFloat gmf;

		/// <summary>
		/// Starts at 1 so that the constructors' Size assignment scales the unit metrics by the
		/// requested size.
		/// </summary>
		private float size = 1.0f;
		public float Size
		{
			get { return size; }
			set
			{
				// Rescales gmf by the ratio of new to old size, so the current size must be
				// nonzero. For example, going from 1 to 3 gives a factor of 3 and turns a cellIncX
				// of 0.5 into 1.5. Any layout changes already in gmf are scaled along with it.
				float mpy = value / size;
				gmf.blackBoxX *= mpy;
				gmf.blackBoxY *= mpy;
				gmf.cellIncX *= mpy;
				gmf.cellIncY *= mpy;
				gmf.glyphOrigin.x *= mpy;
				gmf.glyphOrigin.y *= mpy;

				size = value;
			}
		}
		public float extrusion;
		public readonly float deviation;

		public readonly WGL.OutlineFontFormat format;

		public readonly char character = ' ';

		public readonly OutlineFontInfo fontInfo;
		#endregion

		#region コンストラクタ
		/// <summary>
		/// 文字、フォント、HDCからOutlineFontGlyphのインスタンスを作成します。
		/// </summary>
		public OutlineFontGlyph(char character, System.Drawing.Font font, float size, IntPtr hDC, float deviation, float extrusion, WGL.OutlineFontFormat format)
		{
			this.character = character;
			this.extrusion = extrusion;
			this.deviation = deviation;
			this.format = format;

			fontInfo = new OutlineFontInfo(font);

			displayList = new DisplayList(this.character.ToString());

			IntPtr hFont = font.ToHfont();
			// The font is selected into the device context only for the UseFontOutlines call. The
			// previous font is then restored and the handle deleted before the result is checked,
			// so the handle is freed even on failure.
			IntPtr oldFont = WGL.wgl.SelectObject(hDC, hFont);

			bool b = WGL.wgl.UseFontOutlines(hDC, this.character, 1, displayList.DisplayListNumber, deviation, extrusion, format, ref originalGmf);
			WGL.wgl.SelectObject(hDC, oldFont);
			WGL.wgl.DeleteObject(hFont);
			if (!b)
			{
				throw new Exception("wgl.UseFontOutlines : ディスプレイリストの作成に失敗しました。: '" + character.ToString() + "' " + font.Name);
			}
			// A newline gets zeroed metrics, so it has no size or advance of its own; layout
			// assigns its move later.
			if (character == '\n')
			{
				originalGmf = new WGL.GlyphMetricsFloat();
			}

			gmf = originalGmf;
			Size = size;
		}

		/// <summary>
		/// ディスプレイリストを作り直さずに複製します。
		/// </summary>
		public OutlineFontGlyph(OutlineFontGlyph ofg, float size, float extrusion)
		{
			this.character = ofg.character;
			this.deviation = ofg.deviation;
			this.format = ofg.format;
			this.fontInfo = ofg.fontInfo;

			// Only the metrics, size and extrusion are new; the display list is shared, not
			// rebuilt.
			this.displayList = ofg.displayList;
			this.originalGmf = ofg.originalGmf;
			this.gmf = ofg.originalGmf;
			this.extrusion = extrusion;
			Size = size;
		}
		#endregion

		/// <summary>
		/// 文字を描画し、縦書き横書きの基準点を文字の送り量だけ移動します。
		/// </summary>
		public void Draw()
		{
			GL.gl.PushMatrix();

			// The list is built at unit size, so it is scaled here. The push and pop also discard
			// the advance the list applies itself; the move below uses gmf, which may hold layout
			// adjustments.
			GL.gl.Scale(size, size, extrusion);
			displayList.CallList();

			GL.gl.PopMatrix();

			GL.gl.Translate(gmf.cellIncX, gmf.cellIncY, 0.0f);
		}
		/// <summary>
		/// 文字を描画し、縦書き横書きの基準点に文字の送り量を負数にして代入します。
		/// </summary>
		public void DrawFromRight()
		{
			// Steps back by the advance before drawing, so calling this from the last glyph to the
			// first lays a line out leftwards from the start point.
			GL.gl.Translate(-gmf.cellIncX, -gmf.cellIncY, 0.0f);

			GL.gl.PushMatrix();
			
			GL.gl.Scale(size, size, extrusion);
			displayList.CallList();
			
			GL.gl.PopMatrix();
		}

		/// <summary>
		/// gmfを初期化します
		/// </summary>
		public void ResetGmf()
		{
			// Rebuilds gmf from the unit metrics times size, dropping any layout changes;
			// LayOutText calls this before recomputing.
			gmf = originalGmf;
			gmf.blackBoxX *= size;
			gmf.blackBoxY *= size;
			gmf.cellIncX *= size;
			gmf.cellIncY *= size;
			gmf.glyphOrigin.x *= size;
			gmf.glyphOrigin.y *= size;
		}

		#region ICloneable メンバ
		public object Clone()
		{
			return new OutlineFontGlyph(this, size, extrusion);
		}
		#endregion
	}
	public struct OutlineFontInfo : IComparable<OutlineFontInfo>
	{
		public string name;
		public FontStyle style;
		public bool vertical;

		public OutlineFontInfo(string name, FontStyle style, bool vertical)
		{
			this.name = name;
			this.style = style;
			this.vertical = vertical;
		}
		public OutlineFontInfo(Font font)
		{
			if (font == null)
				throw new ArgumentNullException("font");

			this.name = font.Name;
			this.style = font.Style;
			this.vertical = font.GdiVerticalFont;
		}

		#region IComparable<OutlineFontInfo> メンバ

		/// <summary>
		/// Orders by ordinal name, then style, then vertical flag. The dictionary below does not
		/// call this: as a Dictionary key the struct uses default field-wise equality.
		/// </summary>
		public int CompareTo(OutlineFontInfo other)
		{
			if (this.name != other.name)
				return string.CompareOrdinal(this.name, other.name);
			if (this.style != other.style)
				return this.style.CompareTo(other.style);
			if (this.vertical != other.vertical)
				return this.vertical.CompareTo(other.vertical);

			return 0;
		}

		#endregion
		public override string ToString()
		{
			return name + ", " + style.ToString() + ", VerticalFont=" + vertical.ToString();
		}
	}

	/// <summary>
	/// 縁取りフォントのグリフの辞書です。グリフは文字ごとにサイズ 1、厚み 1 で一度だけ作成されます。
	/// </summary>
	public class OutlineFontGlyphDictionary
	{
		/// <summary>
		/// Two levels, keyed first by font identity and then by character; each stored glyph has
		/// size 1 and extrusion 1.
		/// </summary>
		private Dictionary<OutlineFontInfo, Dictionary<char, OutlineFontGlyph>> glyphDictionary =
			new Dictionary<OutlineFontInfo, Dictionary<char, OutlineFontGlyph>>();

		private readonly IntPtr hDC;
		private readonly float deviation;
		private readonly WGL.OutlineFontFormat format;

		/// <summary>
		/// デバイスコンテキスト、許容誤差、形式を指定して空の辞書を作成します。
		/// </summary>
		public OutlineFontGlyphDictionary(IntPtr hDC, float deviation, WGL.OutlineFontFormat format)
		{
			this.hDC = hDC;
			this.deviation = deviation;
			this.format = format;
		}

		/// <summary>
		/// フォントと文字のグリフ（サイズ 1、厚み 1）を取得します。辞書にない場合は作成して追加します。
		/// </summary>
		public OutlineFontGlyph this[Font font, char c]
		{
			get
			{
				// Font size is not part of the key, so fonts that differ only in size share
				// glyphs, and each copy sets its own size.
				OutlineFontInfo info = new OutlineFontInfo(font);
				Dictionary<char, OutlineFontGlyph> glyphs;
				if (!glyphDictionary.TryGetValue(info, out glyphs))
				{
					glyphs = new Dictionary<char, OutlineFontGlyph>();
					glyphDictionary.Add(info, glyphs);
				}
				OutlineFontGlyph glyph;
				if (!glyphs.TryGetValue(c, out glyph))
				{
					// Built on first request with this dictionary's device context, deviation and
					// format. If the glyph constructor throws, nothing is added.
					glyph = new OutlineFontGlyph(c, font, 1.0f, hDC, deviation, 1.0f, format);
					glyphs.Add(c, glyph);
				}
				return glyph;
			}
		}

		/// <summary>
		/// 辞書のグリフのディスプレイリストを共有する、指定したサイズと厚みの複製を返します。
		/// </summary>
		public OutlineFontGlyph GetOutlineFontGlyph(char c, Font font, float size, float extrusion)
		{
			return new OutlineFontGlyph(this[font, c], size, extrusion);
		}
	}
}
