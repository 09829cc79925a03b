/*
 * Holds a text string as a list of glyph copies, one per character including each '\n', and lays
 * them out as one line or as left, centered or right-aligned lines. LayOutText measures each line
 * into lineMetrics and the whole text into textMetrics. It then rewrites the advance of each '\n'
 * glyph so that drawing all glyphs in order carries the raster to where the next line should
 * start. Draw only applies an offset for the first line and calls the glyphs in order. Methods
 * that add text first strip '\r' and expand tabs to four spaces, which keeps text and charList the
 * same length, index for index.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using WGL;

namespace GLSharp
{
    /// <summary>
    /// ビットマップフォントのラベルを表示するクラスです。
    /// </summary>
    public class BitmapFontLabel
    {
        /// <summary>
        /// 表示する文字列を取得します。
        /// </summary>
        public string Text
        {
            get
            {
                return this.text;
            }
        }

        /// <summary>
        /// 表示する文字リストを取得します。
        /// </summary>
        public List<BitmapFontGlyph> CharList
        {
            get
            {
                return this.charList;
            }
        }

        /// <summary>
        /// 文字と文字の間の横の空白の比率を取得または設定します。
        /// </summary>
        private float CharSpace
        {
            get
            {
                return this.charSpace;
            }
            set
            {
                this.charSpace = value;
                // Caches 1 + ratio; layout multiplies each visible glyph's width by this factor.
                this.charSpace_1 = 1 + this.charSpace;
            }
        }

        /// <summary>
        /// 文字と文字の間の縦の空白の比率を取得または設定します。
        /// </summary>
        private float LineSpace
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
        /// テキストのレイアウトを取得します。
        /// </summary>
        public TextLayout Layout
        {
            get
            {
                return this.layout;
            }
        }

        /// <summary>
        /// テキスト全体の情報を取得します。
        /// </summary>
        public Metrics TextMetrics
        {
            get
            {
                // Returns a copy so callers cannot change the stored totals, whereas LineMetrics
                // hands out the live list.
                return (Metrics)this.textMetrics.Clone();
            }
        }

        /// <summary>
        /// 行ごとのテキスト情報を取得します。
        /// </summary>
        public List<Metrics> LineMetrics
        {
            get
            {
                return this.lineMetrics;
            }
        }

        /// <summary>
        /// 表示する文字リスト
        /// </summary>
        private List<BitmapFontGlyph> charList = new List<BitmapFontGlyph>();

        /// <summary>
        /// 文字と文字の間の横の空白の比率
        /// </summary>
        private float charSpace;

        /// <summary>
        /// 文字と文字の間の縦の空白の比率
        /// </summary>
        private float lineSpace;

        /// <summary>
        /// 文字と文字の間の横の空白の倍率
        /// </summary>
        private float charSpace_1 = 1;

        /// <summary>
        /// 文字と文字の間の縦の空白の倍率
        /// </summary>
        private float lineSpace_1 = 1;

        /// <summary>
        /// 表示する文字列
        /// </summary>
        private string text;

        /// <summary>
        /// テキストのレイアウト
        /// </summary>
        private TextLayout layout;

        /// <summary>
        /// 先頭文字のオフセット <c>new PointF (0, 0)</c> が左下端になるので、これで開始位置を揃える
        /// </summary>
        private PointF firstCharOffset;

        /// <summary>
        /// テキスト全体の情報
        /// </summary>
        private Metrics textMetrics = new Metrics();

        /// <summary>
        /// 行ごとのテキスト情報
        /// </summary>
        private List<Metrics> lineMetrics = new List<Metrics>();

        /// <summary>
        /// GLSharp.BitmapFontLabelクラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="hDC">ビットマップフォントの描画対象のデバイスコンテキストのハンドル</param>
        /// <param name="text">描画するテキスト</param>
        /// <param name="font">描画するテキストのフォント</param>
        /// <param name="charSpace">テキスト間の横の空白の比率。0-1を基準とする。</param>
        /// <param name="lineSpace">テキスト間の縦の空白の比率。0-1を基準とする。</param>
        /// <exception cref="System.Exception">ディスプレイリストの作成に失敗した場合</exception>
        public BitmapFontLabel(IntPtr hDC, string text, Font font, float charSpace, float lineSpace)
        {
            this.CharSpace = charSpace;
            this.LineSpace = lineSpace;
            // Normalizing before building glyphs keeps exactly one glyph per stored character,
            // which RemoveText relies on to use the same indices for both.
            text = text.Replace("\r", null);
            text = text.Replace("\t", "    ");
            this.text = text;
            for (int i = 0; i < this.text.Length; i++)
            {
                try
                {
                    // Each glyph here is built fresh against hDC with its own display list, not
                    // taken from a dictionary.
                    this.charList.Add(new BitmapFontGlyph(this.text[i], font, hDC));
                }
                catch (Exception ex)
                {
                    // Rethrows with the failing character and font, keeping the caught exception
                    // as the inner one.
                    throw new Exception("wglUseFontBitmaps : ディスプレイリストの作成に失敗しました。 : '" +
                        this.text[i] + "' " + font.ToString(), ex);
                }
            }
            // Uses the layout field, which this constructor never assigns, so it holds the enum's
            // default value.
            this.LayOutText(this.layout);
        }

        /// <summary>
        /// GLSharp.BitmapFontLabelクラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="text">描画するテキスト</param>
        /// <param name="font">描画するテキストのフォント</param>
        /// <param name="layout">テキストのレイアウト</param>
        /// <param name="charSpace">テキスト間の横の空白の比率。0-1を基準とする。</param>
        /// <param name="lineSpace">テキスト間の縦の空白の比率。0-1を基準とする。</param>
        /// <param name="dictionary">文字の辞書。</param>
        /// <exception cref="System.ArgumentException">引数dictionaryにnullを指定した場合</exception>
        public BitmapFontLabel(string text, Font font, TextLayout layout, float charSpace, float lineSpace, BitmapFontGlyphDictionary dictionary)
        {
            if (dictionary == null) {
                throw new ArgumentException("引数dictionaryにnullを指定することはできません。", "dictionary");
            }
            this.CharSpace = charSpace;
            this.LineSpace = lineSpace;
            text = text.Replace("\r", null);
            text = text.Replace("\t", "    ");
            this.text = text;
            for (int i = 0; i < this.text.Length; i++)
            {
                // Copies from the dictionary share display lists with the cache and with other
                // labels, while each copy's metrics are laid out independently.
                this.charList.Add(dictionary.GetBitmapFontGlyph(font, this.text[i]));
            }
            this.LayOutText(layout);
        }

        /// <summary>
        /// GLSharp.BitmapFontLabelクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="layout">テキストのレイアウト</param>
        /// <param name="charSpace">テキスト間の横の空白の比率。0-1を基準とする。</param>
        /// <param name="lineSpace">テキスト間の縦の空白の比率。0-1を基準とする。</param>
        public BitmapFontLabel(TextLayout layout, float charSpace, float lineSpace)
        {
            this.CharSpace = charSpace;
            this.LineSpace = lineSpace;
            // Starts without text: text stays null and charList empty until AddText or RebuildText
            // fills them.
            this.layout = layout;
        }

        /// <summary>
        /// テキストを再構成します。
        /// </summary>
        /// <param name="text">再構成する文字列</param>
        /// <param name="font">再構成する文字列のフォント</param>
        /// <param name="layout">テキストのレイアウト</param>
        /// <param name="hDC">ビットマップフォントの描画対象のデバイスコンテキストのハンドル</param>
        /// <exception cref="System.Exception">ディスプレイリストの作成に失敗した場合</exception>
        public void RebuildText(string text, Font font, TextLayout layout, IntPtr hDC)
        {
            text = text.Replace("\r", null);
            text = text.Replace("\t", "    ");
            this.text = text;
            // Old glyphs are dropped first. If building fails partway, charList keeps only the
            // characters before the failure while text already holds the new string.
            this.charList.Clear();
            for (int i = 0; i < this.text.Length; i++)
            {
                try
                {
                    this.charList.Add(new BitmapFontGlyph(this.text[i], font, hDC));
                }
                catch (Exception ex)
                {
                    throw new Exception("wglUseFontBitmaps : ディスプレイリストの作成に失敗しました。 : '" +
                        this.text[i] + "' " + font.ToString(), ex);
                }
            }
            this.LayOutText(layout);
        }

        /// <summary>
        /// テキストを再構成する。
        /// </summary>
        /// <param name="text">再構成する文字列</param>
        /// <param name="font">再構成する文字列のフォント</param>
        /// <param name="dictionary">文字の辞書。</param>
        /// <exception cref="System.ArgumentException">引数dictionaryにnullを指定した場合</exception>
        public void RebuildText(string text, Font font, BitmapFontGlyphDictionary dictionary)
        {
            if (dictionary == null)
            {
                throw new ArgumentException("引数dictionaryにnullを指定することはできません。", "dictionary");
            }
            this.CharSpace = charSpace;
            this.LineSpace = lineSpace;
            text = text.Replace("\r", null);
            text = text.Replace("\t", "    ");
            this.text = text;
            this.charList.Clear();
            for (int i = 0; i < this.text.Length; i++)
            {
                this.charList.Add(dictionary.GetBitmapFontGlyph(font, this.text[i]));
            }
            // Keeps the current layout; only the text and font change.
            this.LayOutText(layout);
        }

        /// <summary>
        /// テキストを表示する。
        /// </summary>
        public void Draw()
        {
            BitmapFontGlyph glyph = null;

            switch (this.layout)
            {
                case TextLayout.Left:
                case TextLayout.Center:
                case TextLayout.Right:
                    // The offset is 0 for Left and positive for Center and Right. After it, each
                    // '\n' glyph's rewritten advance carries the raster to the next line's start.
                    GL.gl.Bitmap(firstCharOffset.X, firstCharOffset.Y);
                    for (int i = 0; i < this.charList.Count; i++)
                    {
                        this.charList[i].Draw();
                    }
                    break;
                // Skipping the '\n' glyphs keeps everything on one line, and no initial offset is
                // applied.
                case TextLayout.SingleLine:
                    for (int i = 0; i < this.charList.Count; i++)
                    {
                        glyph = this.charList[i];
                        if (glyph.character != '\n')
                        {
                            glyph.Draw();
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// テキストのレイアウトをする
        /// </summary>
        /// <param name="layout">テキストのレイアウト</param>
        public void LayOutText(TextLayout layout)
        {
            this.layout = layout;
            this.textMetrics.Reset();
            this.lineMetrics.Clear();
            this.firstCharOffset.X = 0;
            this.firstCharOffset.Y = 0;
            // An empty list leaves zero totals, no line entries and a zero offset, so Draw has
            // nothing to move.
            if (this.charList.Count == 0)
            {
                return;
            }
            BitmapFontGlyph glyph = null;
            BitmapFontGlyph preGlyph = null;
            Metrics lMetrics = null;

            bool firstLine = true;

            // 位置を調整し、一行ずつ、または文字列全体の情報を計算
            if (this.layout == TextLayout.SingleLine)
            {
                #region 改行を無視する場合

                for (int i = 0; i < this.charList.Count; i++)
                {
                    glyph = this.charList[i];
                    // Restoring the measured metrics before scaling keeps repeated layouts from
                    // multiplying the width again.
                    glyph.ResetGmf();

                    if (!glyph.br)
                    {
                        // Each visible advance is scaled by the spacing factor and summed. The
                        // height is the tallest font height times the line factor, and blackBoxY
                        // is the tallest measured glyph.
                        glyph.gmf.cellIncX *= this.charSpace_1;
                        this.textMetrics.cellX += glyph.gmf.cellIncX;
                        float height = glyph.fontHeight * this.lineSpace_1;
                        if (this.textMetrics.cellY < height)
                        {
                            this.textMetrics.cellY = height;
                        }
                        if (this.textMetrics.blackBoxY < glyph.gmf.blackBoxY)
                        {
                            this.textMetrics.blackBoxY = glyph.gmf.blackBoxY;
                        }
                        preGlyph = glyph;
                    }
                }
                // When the text has only newlines, preGlyph stays null and blackBoxX and originY
                // remain 0.
                if (preGlyph != null)
                {
                    // The width drops the spacing after the last visible glyph. Two glyphs of
                    // width 10 with factor 1.2 give cellX 24 and blackBoxX 24 - 12 + 10 = 22.
                    this.textMetrics.blackBoxX = this.textMetrics.cellX - preGlyph.gmf.cellIncX + preGlyph.gmf.blackBoxX;
                    this.textMetrics.originY = this.textMetrics.blackBoxY;
                }

                #endregion
            }
            else
            {
                #region 複数行にまたがる場合

                lMetrics = new Metrics();

                for (int i = 0; i < this.charList.Count; i++)
                {
                    glyph = this.charList[i];
                    glyph.ResetGmf();

                    if (glyph.br)
                    {
                        // A line with no visible glyphs, such as two newlines in a row, still gets
                        // the newline's font height times the line factor.
                        if (lMetrics.cellY == 0)
                        {
                            lMetrics.cellY = glyph.fontHeight * this.lineSpace_1;
                        }
                        // 改行文字は文字サイズを0にしないとそのままだとうまく表示されないので、
                        // 行の最終文字の情報を前の文字から取得しておく
                        // 行の最終文字が英字の場合はそのままだとblackBoxがcellIncXよりもでかくなり
                        // 文字が重なることがあるので、これを防ぐために最終文字の調整を行う
                        // ここの処理をしないと、改行付きで左寄せの際に文字が重なる
                        lMetrics.blackBoxX = lMetrics.cellX;
                        if (preGlyph != null && !preGlyph.br)
                        {
                            lMetrics.blackBoxX += (-preGlyph.gmf.cellIncX + preGlyph.gmf.blackBoxX);
                        }
                        lMetrics.originY = lMetrics.blackBoxY;

                        // Each newline closes one line, so lineMetrics ends with one entry per
                        // newline plus one for the text after the last newline.
                        this.lineMetrics.Add(lMetrics);

                        // This sends the raster back to the line start and down by this line's
                        // height. The passes below replace the drop with the next line's height
                        // and, for Center and Right, replace the horizontal move.
                        glyph.gmf.cellIncX = -lMetrics.cellX;
                        glyph.gmf.cellIncY = -lMetrics.cellY;

                        // The first line adds only its tallest glyph to blackBoxY, and later lines
                        // add their full scaled line height. cellY sums every line's height, while
                        // both widths take the widest line.
                        if (firstLine)
                        {
                            firstLine = false;
                            this.textMetrics.blackBoxY += lMetrics.blackBoxY;
                            this.textMetrics.originY = lMetrics.originY;
                        }
                        else
                        {
                            this.textMetrics.blackBoxY += lMetrics.cellY;
                        }
                        this.textMetrics.cellY += lMetrics.cellY;

                        if (this.textMetrics.blackBoxX < lMetrics.blackBoxX)
                        {
                            this.textMetrics.blackBoxX = lMetrics.blackBoxX;
                        }
                        if (this.textMetrics.cellX < lMetrics.cellX)
                        {
                            this.textMetrics.cellX = lMetrics.cellX;
                        }

                        lMetrics = new Metrics();
                    }
                    else
                    {
                        glyph.gmf.cellIncX *= this.charSpace_1;
                        lMetrics.cellX += glyph.gmf.cellIncX;
                        float height = glyph.fontHeight * this.lineSpace_1;
                        if (lMetrics.cellY < height)
                        {
                            lMetrics.cellY = height;
                        }
                        if (lMetrics.blackBoxY < glyph.gmf.blackBoxY)
                        {
                            lMetrics.blackBoxY = glyph.gmf.blackBoxY;
                        }
                    }
                    // preGlyph also records newlines, so a line that starts right after a '\n' and
                    // has no visible glyphs gets no trailing trim.
                    preGlyph = glyph;
                }

                // y行目の情報が格納されていないので、値を格納する
                if (lMetrics.cellY == 0)
                {
                    // preGlyph is non-null here because the list is not empty. When the text ends
                    // with '\n', this final empty line takes that newline's height and a width of
                    // 0.
                    lMetrics.cellY = preGlyph.fontHeight * this.lineSpace_1;
                }
                lMetrics.blackBoxX = lMetrics.cellX;
                if (preGlyph != null && !preGlyph.br)
                {
                    lMetrics.blackBoxX += (-preGlyph.gmf.cellIncX + preGlyph.gmf.blackBoxX);
                }
                lMetrics.originY = lMetrics.blackBoxY;

                this.lineMetrics.Add(lMetrics);

                if (firstLine)
                {
                    firstLine = false;
                    this.textMetrics.blackBoxY += lMetrics.blackBoxY;
                    this.textMetrics.originY = lMetrics.originY;
                }
                else
                {
                    this.textMetrics.blackBoxY += lMetrics.cellY;
                }
                this.textMetrics.cellY += lMetrics.cellY;

                if (this.textMetrics.blackBoxX < lMetrics.blackBoxX)
                {
                    this.textMetrics.blackBoxX = lMetrics.blackBoxX;
                }
                if (this.textMetrics.cellX < lMetrics.cellX)
                {
                    this.textMetrics.cellX = lMetrics.cellX;
                }

                #endregion
            }

            switch (this.layout)
            {
                case TextLayout.Left:
                    {
                        // Left keeps each newline's return to x = 0 and only changes its drop to
                        // the height of the line that follows, which is why j starts at 1. With
                        // line heights 20 and 30, the first newline drops 30.
                        int j = 1;

                        for (int i = 0; i < this.charList.Count; i++)
                        {
                            if (this.charList[i].br)
                            {
                                glyph = this.charList[i];
                                float lineHeight = this.lineMetrics[j++].cellY;
                                glyph.gmf.cellIncY = -lineHeight;
                            }
                        }
                    }
                    break;
                case TextLayout.Center:
                    {
                        this.firstCharOffset.X = this.textMetrics.blackBoxX / 2f - this.lineMetrics[0].blackBoxX / 2f;

                        int j = 0;
                        for (int i = 0; i < this.charList.Count; i++)
                        {
                            if (this.charList[i].br)
                            {
                                glyph = this.charList[i];
                                Metrics before = this.lineMetrics[j];
                                float blackBoxX = before.blackBoxX;
                                float cellX = before.cellX;
                                float beforeBlackBoxX = before.blackBoxX;
                                float nowBlackBoxX = this.lineMetrics[j + 1].blackBoxX;
                                // Moves from the end of line j to the centered start of line j+1,
                                // which works out to b_j/2 - b_next/2 - cellX_j; blackBoxX and
                                // beforeBlackBoxX hold the same value. With widest 100, line j at
                                // blackBoxX 60 and cellX 62, and the next line at 100, the raster
                                // ends at 20 + 62 = 82 and moves -82 to 0.
                                glyph.gmf.cellIncX = blackBoxX - cellX - beforeBlackBoxX / 2f - nowBlackBoxX / 2f;
                                
                                j++;
                                // After j advances, the drop uses the height of the line being
                                // entered, as in Left.
                                float lineHeight = this.lineMetrics[j].cellY;
                                glyph.gmf.cellIncY = -lineHeight;
                            }
                        }
                    }
                    break;
                case TextLayout.Right:
                    {
                        this.firstCharOffset.X = this.textMetrics.blackBoxX - this.lineMetrics[0].blackBoxX;

                        int j = 0;
                        for (int i = 0; i < this.charList.Count; i++)
                        {
                            if (this.charList[i].br)
                            {
                                glyph = this.charList[i];
                                Metrics before = this.lineMetrics[j];
                                float blackBoxX = before.blackBoxX;
                                float cellX = before.cellX;
                                float nowBlackBoxX = this.lineMetrics[j + 1].blackBoxX;
                                // Moves from the end of line j to the right-aligned start of line
                                // j+1. With the numbers above, the raster ends at 40 + 62 = 102
                                // and moves 60 - 62 - 100 = -102 to 0.
                                glyph.gmf.cellIncX = blackBoxX - cellX - nowBlackBoxX;
                                
                                j++;
                                float lineHeight = this.lineMetrics[j].cellY;
                                glyph.gmf.cellIncY = -lineHeight;
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// テキストのレイアウトをする
        /// </summary>
        /// <param name="layout">テキストのレイアウト</param>
        /// <param name="charSpace">テキスト間の横の空白の比率。0-1を基準とする。</param>
        /// <param name="lineSpace">テキスト間の縦の空白の比率。0-1を基準とする。</param>
        public void LayOutText(TextLayout layout, float charSpace, float lineSpace)
        {
            // Setting through the properties updates the cached factors before the layout reads
            // them.
            this.CharSpace = charSpace;
            this.LineSpace = lineSpace;
            this.LayOutText(layout);
        }

        /// <summary>
        /// テキストを全て削除する
        /// </summary>
        public void ClearText()
        {
            this.text = "";
            this.charList.Clear();
            // Laying out the empty list brings all metrics and the first-line offset back to zero.
            this.LayOutText(this.layout);
        }

        /// <summary>
        /// テキストの一部を削除する
        /// </summary>
        /// <param name="startIndex">削除する最初の位置の文字を示す0から始まるインデックス</param>
        /// <param name="count">削除する範囲を示す文字数。</param>
        public void RemoveText(int startIndex, int count)
        {
            // The same range leaves both the string and the glyph list, since each stored
            // character has exactly one glyph. Out-of-range arguments make Remove throw before the
            // list is touched.
            this.text = this.text.Remove(startIndex, count);
            this.charList.RemoveRange(startIndex, count);
            this.LayOutText(this.layout);
        }

        /// <summary>
        /// このビットマップフォントラベルの末尾にテキストを追加します。
        /// </summary>
        /// <param name="text">追加する文字列</param>
        /// <param name="font">追加する文字列のフォント</param>
        /// <param name="dictionary">文字の辞書。</param>
        public void AddText(string text, Font font, BitmapFontGlyphDictionary dictionary)
        {
            text = text.Replace("\r", null);
            text = text.Replace("\t", "    ");
            // On a label created empty, null plus the new text yields just the new text.
            this.text += text;
            for (int i = 0; i < text.Length; i++)
            {
                // Appended glyphs use the given font, so one label can mix fonts; layout then
                // takes each glyph's own height.
                this.charList.Add(dictionary.GetBitmapFontGlyph(font, text[i]));
            }
            this.LayOutText(this.layout);
        }
    }
}
