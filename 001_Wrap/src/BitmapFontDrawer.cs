/*
 * Draws text one character at a time at the current OpenGL raster position, using glyph display
 * lists from a BitmapFontGlyphDictionary and GL.gl.Bitmap calls that only move that position. The
 * instance remembers how far the raster has moved right on the current line and down since
 * BeginText. That lets a line break return to the line start and NewPage return to where the text
 * began. A '\n' only records a pending break, so text split across several DrawText calls
 * continues on the same page; call BeginText before each new block.
 */
using System.Drawing;
using WGL;

namespace GLSharp
{
    /// <summary>
    /// GL.Bitmap()メソッドを使って、ディスプレイリストとして作成されたビットマップフォントを個別に表示していくクラスです。
    /// </summary>
    public class BitmapFontDrawer
    {
        /// <summary>
        /// 文字と文字の間の横の空白の比率を取得または設定します。
        /// </summary>
        public float CharSpace
        {
            get
            {
                return this.charSpace;
            }
            set
            {
                this.charSpace = value;
                // Caches 1 + ratio, the factor applied to every character's width when summing the
                // line length; a ratio of 0.25 gives 1.25.
                this.charSpace_1 = 1 + this.charSpace;
            }
        }

        /// <summary>
        /// 文字と文字の間の縦の空白の比率を取得または設定します。
        /// </summary>
        public float LineSpace
        {
            get
            {
                return this.lineSpace;
            }
            set
            {
                this.lineSpace = value;
                this.lineSpace_1 = 1 + this.lineSpace;
            }
        }

        /// <summary>
        /// 文字と文字の間の横の空白の比率
        /// </summary>
        private float charSpace;

        /// <summary>
        /// 文字と文字の間の縦の空白の比率
        /// </summary>
        private float lineSpace;

        /// <summary>
        /// 改行が入力されたことを示す値
        /// </summary>
        private bool br = false;

        /// <summary>
        /// 文字と文字の間の横の空白の倍率
        /// </summary>
        private float charSpace_1 = 1;

        /// <summary>
        /// 文字と文字の間の縦の空白の倍率
        /// </summary>
        private float lineSpace_1 = 1;

        /// <summary>
        /// 現在表示している行での横の距離
        /// </summary>
        private float returnLength;

        /// <summary>
        /// 現在表示している行での縦の距離
        /// </summary>
        private float returnHeight;

        /// <summary>
        /// GLSharp.BitmapFontDrawerクラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="charSpace">テキスト間の横の空白の比率。0-1を基準とする。</param>
        /// <param name="lineSpace">テキスト間の縦の空白の比率。0-1を基準とする。</param>
        public BitmapFontDrawer(float charSpace, float lineSpace)
        {
            // Sets through the properties rather than the fields so the cached factors are
            // computed as well.
            this.CharSpace = charSpace;
            this.LineSpace = lineSpace;
        }

        /// <summary>
        /// ビットマップフォントを表示する。
        /// </summary>
        /// <param name="text">表示するテキスト</param>
        /// <param name="font">表示するフォント</param>
        /// <param name="dictionary">文字の辞書。</param>
        /// <exception cref="System.ArgumentException">引数dictionaryにnullを指定した場合</exception>
        public void DrawText(string text, Font font, BitmapFontGlyphDictionary dictionary)
        {
            if (dictionary == null)
            {
                throw new System.ArgumentException("引数dictionaryにnullを指定することはできません。", "dictionary");
            }
            // The line height comes from the font, not the glyphs, so every break in one call
            // drops the same distance.
            float height = font.GetHeight();

            for (int i = 0; i < text.Length; i++)
            {
                // If the text ends with a newline, the break is still pending when the call
                // returns and is applied at the start of the next DrawText, unless BeginText or
                // BreakLine clears it.
                if (text[i] == '\n')
                {
                    this.br = true;
                }
                else if (text[i] == '\r')
                {
                    // do nothing. ignore it.
                }
                else
                {
                    // The break waits until a character is actually drawn, so trailing newlines
                    // cause no movement. It moves left by everything advanced on this line and
                    // down by the height times the line factor, and adds the drop to returnHeight
                    // for NewPage.
                    if (br)
                    {
                        float tmpHeight = height * lineSpace_1;
                        GL.gl.Bitmap(-returnLength, -tmpHeight);
                        returnHeight += tmpHeight;
                        returnLength = 0;
                        br = false;
                    }

                    // A tab draws the space glyph four times, each spaced like an ordinary
                    // character.
                    if (text[i] == '\t')
                    {
                        BitmapFontGlyph spaceGlyph = dictionary[font, ' '];

                        const int TAB_WIDTH = 4;
                        for (int tmp = 0; tmp < TAB_WIDTH; tmp++)
                        {
                            spaceGlyph.displayList.CallList();
                            float length = spaceGlyph.originalGmf.cellIncX * this.charSpace;
                            GL.gl.Bitmap(length, 0);
                            returnLength += spaceGlyph.originalGmf.cellIncX * this.charSpace_1;
                        }
                    }
                    else
                    {
                        BitmapFontGlyph glyph = dictionary[font, text[i]];
                        // The display list draws the glyph and advances past it itself, so the
                        // extra Bitmap move adds only the spacing. With cellIncX 10 and ratio 0.2
                        // the raster moves 10 + 2, and returnLength grows by 12.
                        glyph.displayList.CallList();
                        float length = glyph.originalGmf.cellIncX * this.charSpace;
                        GL.gl.Bitmap(length, 0);
                        returnLength += glyph.originalGmf.cellIncX * this.charSpace_1;
                    }
                }
            }
        }

        /// <summary>
        /// 新しい部分描画を開始する
        /// </summary>
        public void BeginText()
        {
            // Only the counters reset and the raster does not move, so the current position
            // becomes the origin for later breaks and NewPage.
            this.returnLength = 0;
            this.returnHeight = 0;
            this.br = false;
        }

        /// <summary>
        /// 改行する
        /// </summary>
        /// <param name="font">描画フォント</param>
        public void BreakLine(Font font)
        {
            // Breaks at once, whatever the pending flag says, and clears that flag so a pending
            // newline is not applied a second time.
            float height = font.GetHeight() * this.lineSpace_1;
            GL.gl.Bitmap(-returnLength, -height);
            returnHeight += height;
            returnLength = 0;
            br = false;
        }

        /// <summary>
        /// 新しいページを作る
        /// </summary>
        public void NewPage()
        {
            // Moves left along the current line and up by the total drop since BeginText, back to
            // the point where the text started.
            GL.gl.Bitmap(-returnLength, returnHeight);
            returnLength = 0;
            returnHeight = 0;
            br = false;
            returnHeight = 0;
        }
    }
}
