/*
 * Builds one OpenGL display list per character from a GDI font and records the glyph's measured
 * width and height in a metrics struct. A value key describes each font, and a two-level cache is
 * keyed first by that font key, then by character. The dictionary indexer creates glyphs on first
 * use against its device context. Labels take copies of cached glyphs: a copy shares the display
 * list but owns its gmf, so layout on a copy leaves the cache untouched. A '\n' glyph draws
 * nothing and only moves the raster position, so a layout can treat line breaks as characters.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using WGL;

namespace GLSharp
{
    /// <summary>
    /// <para>
    /// ビットマップフォントの1文字を表示するクラスです。
    /// </para>
    /// <para>
    /// ビットマップフォントができている際に、同じ文字にて、異なる色で表示したい場合のために、
    /// (<c>System.Drawing.Bitmap.Clone()</c>は、色が違っていても判別されず、同一のものとして扱われるため)
    /// 独自にクローンを作成し、リストとして管理する。
    /// 一度作成されたディスプレイリストは、<see cref="System.ICloneable"/>を実装し<c>Clone</c>メソッドを呼び出すことにより、新しいオブジェクトを生成する。
    /// つまり、異なる色でもう一度<c>System.Drawing.Font.ToHfont()</c>を使ってフォントを作成し直す必要はない。
    /// </para>
    /// </summary>
    public class BitmapFontGlyph : ICloneable
    {
        /// <summary>
        /// 1文字目
        /// </summary>
        public readonly char character = ' ';

        /// <summary>
        /// ディスプレイリスト
        /// </summary>
        public readonly DisplayList displayList;

        /// <summary>
        /// フォント情報
        /// </summary>
        public readonly BitmapFontInfo fontInfo;

        /// <summary>
        /// glyphの最初のメトリクス情報
        /// </summary>
        public readonly GlyphMetricsFloat originalGmf;

        /// <summary>
        /// glyphのメトリクス情報
        /// </summary>
        public GlyphMetricsFloat gmf;

        /// <summary>
        /// 改行するか否か
        /// </summary>
        public readonly bool br;

        /// <summary>
        /// フォントの高さ
        /// </summary>
        public readonly float fontHeight;

        /// <summary>
        /// 指定したハンドルからbitmapフォントを作り、ディスプレイリストを作成する。
        /// 作成したディスプレイリストは、<see cref="Draw"/>で描画する。
        /// </summary>
        /// <param name="character">ディスプレイリストにしたいフォントの文字</param>
        /// <param name="font">描画に使用するフォント情報</param>
        /// <param name="hDC">ビットマップフォントの描画対象のデバイスコンテキストのハンドル</param>
        public BitmapFontGlyph(char character, Font font, IntPtr hDC)
        {
            this.character = character;
            this.fontInfo = new BitmapFontInfo(font);
            this.displayList = new DisplayList(this.character.ToString());
            // ToHfont makes a new GDI font handle. It stays selected for building the list and
            // querying the width, and is deleted at the end after the previous font is put back.
            IntPtr hFont = font.ToHfont();
            // SelectObject hands back the font that was selected before, which is restored after
            // the width query.
            IntPtr oldFont = WGL.wgl.SelectObject(hDC, hFont);
            // ディスプレイリストを作る
            bool use = WGL.wgl.UseFontBitmaps(hDC, this.character, 1, this.displayList.DisplayListNumber);
            if (use == false)
            {
                // The message carries the character and font so a failure can be traced to one
                // glyph.
                throw new Exception("wglUseFontBitmaps : ディスプレイリストの作成に失敗しました。 : '" + this.character.ToString() + "' " + font.ToString());
            }

            Graphics g = Graphics.FromHdc(hDC);
            StringFormat format = StringFormat.GenericTypographic;
            // A vertical GDI font is measured with vertical text direction.
            if (font.GdiVerticalFont)
            {
                format.FormatFlags |= StringFormatFlags.DirectionVertical;
            }
            format.SetMeasurableCharacterRanges(new CharacterRange[] { new CharacterRange(0, 1) });

            // Only the height of this measurement is kept; the width is replaced below by the GDI
            // advance width.
            SizeF size = g.MeasureString(this.character.ToString(), font, int.MaxValue, format);
            format.Dispose();
            g.Dispose();

            int[] abc = new int[1];
            WGL.wgl.SelectObject(hDC, hFont);
            // Reads the integer advance width of exactly this one character from the same font the
            // display list was built from.
            WGL.wgl.GetCharWidth32(hDC, this.character, this.character, abc);
            // 元のフォントに戻し、作ったフォントを破棄する
            WGL.wgl.SelectObject(hDC, oldFont);
            WGL.wgl.DeleteObject(hFont);

            // Taking the GDI width keeps blackBoxX and cellIncX in step with what the display list
            // advances, which Draw depends on when it adds only the extra spacing.
            size.Width = abc[0];

            this.fontHeight = font.GetHeight();

            // A newline has zero width and an advance of one font height downward, so drawing it
            // unchanged drops a line without returning left. Labels rewrite its gmf during layout.
            if (this.character == '\n')
            {
                this.br = true;
                this.originalGmf.blackBoxX = 0;
                this.originalGmf.blackBoxY = 0;
                this.originalGmf.cellIncX = 0;
                this.originalGmf.cellIncY = -this.fontHeight;
                this.originalGmf.glyphOrigin.x = 0;
                this.originalGmf.glyphOrigin.y = 0;
            }
            else
            {
                // A visible glyph advances only horizontally by its width; its origin y is set to
                // the measured height.
                this.originalGmf.blackBoxX = size.Width;
                this.originalGmf.blackBoxY = size.Height;
                this.originalGmf.cellIncX = size.Width;
                this.originalGmf.cellIncY = 0;
                this.originalGmf.glyphOrigin.x = 0;
                this.originalGmf.glyphOrigin.y = size.Height;
            }
            // GlyphMetricsFloat must be a value type here, since its fields are set without
            // creating it. gmf is therefore an independent copy that layout may change and
            // ResetGmf can restore.
            this.gmf = this.originalGmf;
        }

        /// <summary>
        /// GLSharp.BitmapFontGlyphクラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="bfg">複製元のGLSharp.BitmapFontGlyphのインスタンス</param>
        public BitmapFontGlyph(BitmapFontGlyph bfg)
        {
            // Shares the display list and font info with the source but copies the metric structs,
            // so a label can rescale its copy without altering the cached glyph.
            this.character = bfg.character;
            this.fontInfo = bfg.fontInfo;
            this.displayList = bfg.displayList;
            this.originalGmf = bfg.originalGmf;
            this.gmf = bfg.gmf;
            this.fontHeight = bfg.fontHeight;
            this.br = bfg.br;
        }

        /// <summary>
        /// ディスプレイリストを描画する。
        /// </summary>
        public void Draw()
        {
            // A break glyph draws nothing and only moves the raster by gmf's advance, which layout
            // sets to reach the next line's start.
            if (this.br)
            {
                GL.gl.Bitmap(0, 0, 0f, 0f, gmf.cellIncX, gmf.cellIncY, null);
            }
            else
            {
                this.displayList.CallList();
                // The list has already advanced by the glyph width, so this adds only what layout
                // added on top. With width 10 and factor 1.2, cellIncX is 12 and blackBoxX is 10,
                // so the extra move is 2.
                GL.gl.Bitmap(0, 0, 0f, 0f, gmf.cellIncX - gmf.blackBoxX, gmf.cellIncY, null);
            }
        }

        /// <summary>
        /// gmfをリセットする。
        /// </summary>
        public void ResetGmf()
        {
            // LayOutText calls this first, so spacing factors are applied to the measured widths
            // once rather than compounding on every layout.
            this.gmf = this.originalGmf;
        }

        /// <summary>
        /// このインスタンスの情報を複製した新しいオブジェクトを生成します。
        /// </summary>
        public object Clone()
        {
            // Produces the same sharing as the copy constructor: common display list, separate
            // metrics.
            return new BitmapFontGlyph(this);
        }
    }

    /// <summary>
    /// ビットマップフォントに使用するフォントの情報を格納する構造体です。
    /// </summary>
    public struct BitmapFontInfo : IComparable<BitmapFontInfo>
    {
        /// <summary>
        /// フォントのフル名 (<c>System.Drawing.Font.Name</c>) を取得します。
        /// </summary>
        public string name;
        /// <summary>
        /// フォント スタイル情報を格納している <c>System.Drawing.FontStyle</c> を取得します。
        /// </summary>
        public FontStyle style;
        /// <summary>
        /// このフォントのGDIバージョンが垂直である場合は true。それ以外の場合は false。 (<c>System.Drawing.Font.GdiVerticalFont</c>) を取得します。
        /// </summary>
        public bool vertical;
        /// <summary>
        /// フォントの em サイズ (ポイント単位) (<c>System.Drawing.Font.SizeInPoints</c>) を取得します。
        /// </summary>
        public float sizeInPoints;

        /// <summary>
        /// GLSharp.BitmapFontInfo構造体の新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="font">フォントの情報を取得する<c>System.Drawing.Font</c>のインスタンス</param>
        public BitmapFontInfo(Font font)
        {
            // These four attributes identify a font for caching, so two Font objects that agree on
            // all of them share entries. The struct does not override Equals, so the cache
            // compares keys with the default field-by-field value equality; CompareTo plays no
            // part in it.
            this.name = font.Name;
            this.style = font.Style;
            this.vertical = font.GdiVerticalFont;
            this.sizeInPoints = font.SizeInPoints;
        }

        /// <summary>
        /// 現在のオブジェクトを同じ型の別のオブジェクトと比較し、相対順序を示す符号付き数値を返します。
        /// </summary>
        /// <param name="other">このオブジェクトと比較するオブジェクト</param>
        /// <returns>比較対象のオブジェクトを基準とする現在のオブジェクトの相対順序を示す符号付き数値</returns>
        public int CompareTo(BitmapFontInfo other)
        {
            // The first differing field decides: ordinal name, then style, vertical flag and size.
            // Two fonts equal except for 9 and 12 points compare negative.
            if (this.name != other.name)
                return string.CompareOrdinal(this.name, other.name);
            if (this.style != other.style)
                return this.style.CompareTo(other.style);
            if (this.vertical != other.vertical)
                return this.vertical.CompareTo(other.vertical);
            if (this.sizeInPoints != other.sizeInPoints)
                return this.sizeInPoints.CompareTo(other.sizeInPoints);
            return 0;
        }

        /// <summary>
        /// このインスタンスの値のコンマ区切りです。
        /// </summary>
        /// <returns>このBitmapFontInfo構造体のインスタンスの値を文字列形式にしたもの</returns>
        public override string ToString()
        {
            return name + ", " + sizeInPoints + "Point, " + style.ToString() + ", VerticalFont=" + vertical.ToString();
        }
    }

    /// <summary>
    /// ビットマップフォント表示用グリフ（文字）の辞書クラスです。
    /// </summary>
    public class BitmapFontGlyphDictionary
    {
        /// <summary>
        /// 文字の辞書を取得します。
        /// </summary>
        public Dictionary<BitmapFontInfo, Dictionary<char, BitmapFontGlyph>> Dictionary
        {
            get
            {
                // Hands out the live cache, so callers can read or change it directly.
                return this.glyphDictionary;
            }
        }

        /// <summary>
        /// 文字の辞書本体
        /// </summary>
        private Dictionary<BitmapFontInfo, Dictionary<char, BitmapFontGlyph>> glyphDictionary =
            new Dictionary<BitmapFontInfo, Dictionary<char, BitmapFontGlyph>>();

        /// <summary>
        /// ビットマップフォントの描画対象のデバイスコンテキストのハンドル
        /// </summary>
        public readonly IntPtr hDC;

        /// <summary>
        /// ディスプレイリストの辞書として使用するための<c>GLSharp.BitmapFontGlyphDictionary</c>の新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="hDC">ビットマップフォントの描画対象のデバイスコンテキストのハンドル</param>
        public BitmapFontGlyphDictionary(IntPtr hDC)
        {
            // Every glyph this dictionary creates is built against this device context.
            this.hDC = hDC;
        }

        /// <summary>
        /// 指定された<c>System.Drawing.Font</c>情報と文字を使って辞書からグリフを取得します。
        /// </summary>
        /// <param name="font">文字を描画したい<c>System.Drawing.Font</c>情報</param>
        /// <param name="c">描画したい文字</param>
        /// <returns>指定された<c>System.Drawing.Font</c>情報と文字を使って辞書から取得したグリフ</returns>
        public BitmapFontGlyph GetBitmapFontGlyph(Font font, char c)
        {
            // Returns a copy so the caller can change its gmf during layout without altering the
            // cached glyph; the display list is still shared.
            return new BitmapFontGlyph(this[font, c]);
        }

        /// <summary>
        /// 指定された<c>System.Drawing.Font</c>情報と文字を使って辞書からgmfを取得します。
        /// </summary>
        /// <param name="font">文字を描画したい<c>System.Drawing.Font</c>情報</param>
        /// <param name="c">描画したい文字</param>
        /// <returns>指定された<c>System.Drawing.Font</c>情報と文字を使って辞書から取得したgmf</returns>
        public GlyphMetricsFloat GetGlyphMetrics(Font font, char c)
        {
            // Returns the unscaled metrics of the cached glyph, building the glyph first if it is
            // not cached yet.
            return this[font, c].originalGmf;
        }

        /// <summary>
        /// 指定された<c>System.Drawing.Font</c>情報と文字を使ってディスプレイリストの辞書から<c>GLSharp.BitmapFontGlyph</c>を取得します。
        /// </summary>
        /// <param name="font"><c>System.Drawing.Font</c>情報</param>
        /// <param name="c">文字列</param>
        public BitmapFontGlyph this[Font font, char c]
        {
            get
            {
                BitmapFontGlyph bfg = null;
                BitmapFontInfo bfi = new BitmapFontInfo(font);
                // The per-font table is created on first use. A missing character then gets a new
                // glyph and display list, stored so later lookups return the same instance.
                if (!this.glyphDictionary.ContainsKey(bfi))
                {
                    this.glyphDictionary.Add(bfi, new Dictionary<char, BitmapFontGlyph>());
                }
                if (this.glyphDictionary[bfi].ContainsKey(c))
                {
                    bfg = this.glyphDictionary[bfi][c];
                }
                else
                {
                    // If building the glyph throws, nothing is added for the character, though the
                    // empty per-font table stays.
                    bfg = new BitmapFontGlyph(c, font, this.hDC);
                    this.glyphDictionary[bfi].Add(c, bfg);
                }

                return bfg;
            }
        }

        /// <summary>
        /// ディスプレイリストの辞書を追加する。
        /// </summary>
        /// <param name="font">ディスプレイリストにするフォント</param>
        /// <param name="text">ディスプレイリストにするテキスト</param>
        public void AddGlyphToDictionary(Font font, string text)
        {
            if (font == null)
            {
                throw new ArgumentException("フォントにnullを指定することはできません。", "font");
            }
            if (text == null)
            {
                throw new ArgumentException("テキストがnullです。", "text");
            }
            // An empty string returns before even the per-font table is created.
            if (text.Length == 0)
            {
                return;
            }

            BitmapFontInfo bfi = new BitmapFontInfo(font);
            if (!this.glyphDictionary.ContainsKey(bfi))
            {
                this.glyphDictionary.Add(bfi, new Dictionary<char, BitmapFontGlyph>());
            }

            for (int i = 0; i < text.Length; i++)
            {
                // Characters already cached, including repeats within the same text, are skipped,
                // so each gets exactly one display list.
                if (!this.glyphDictionary[bfi].ContainsKey(text[i]))
                {
                    this.glyphDictionary[bfi].Add(text[i], new BitmapFontGlyph(text[i], font, this.hDC));
                }
            }
        }

        /// <summary>
        /// フォント、文字コードの始点、および全部で何文字分かを指定して、ビットマップフォントを作成します。
        /// </summary>
        /// <param name="font">使用するフォント</param>
        /// <param name="startChar">先頭の文字のコード</param>
        /// <param name="length">作成する文字数</param>
        public void AddGlyphToDictionary(Font font, ushort startChar, ushort length)
        {
            if (font == null)
            {
                throw new ArgumentException("フォントにnullを指定することはできません。", "font");
            }
            // A zero length is rejected as an error rather than treated as nothing to do.
            if (length == 0)
            {
                throw new ArgumentException("作成する文字コードの範囲が0です。", "length");
            }

            // ディクショナリを作る
            BitmapFontInfo bfi = new BitmapFontInfo(font);
            if (!this.glyphDictionary.ContainsKey(bfi))
            {
                this.glyphDictionary.Add(bfi, new Dictionary<char, BitmapFontGlyph>());
            }

            // The end is exclusive and computed as an int; startChar 32 with length 95 builds
            // codes 32 through 126.
            int end = startChar + length;
            for (int i = startChar; i < end; i++)
            {
                if (!this.glyphDictionary[bfi].ContainsKey((char)i))
                {
                    this.glyphDictionary[bfi].Add((char)i, new BitmapFontGlyph((char)i, font, this.hDC));
                }
            }
        }
    }
}
