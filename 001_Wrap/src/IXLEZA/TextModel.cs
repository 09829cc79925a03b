/*
 * Builds 3D text from outline-font glyphs and lays it out. A TextModel either holds one
 * character's mesh and glyph metrics, or acts as a container whose children are per-character
 * TextModels made from a string. Glyph metrics are kept once normalised to size 1 and rescaled by
 * ResetMetrics. LayOut has each child reset itself, measures lines split at '\n' models, and
 * places each ITextModel child by writing its LayoutPosition for single-line, left, right or
 * centre alignment. It can then rotate everything by -90 degrees for vertical text, leaving
 * results in metrics, cellHeight and lineMetrics; the static LayOut runs the same steps over any
 * ModelCollection and returns them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GLSharp;

namespace IXLEZA
{
    /// <summary>
    /// 文字モデルクラスです。
    /// </summary>
    public class TextModel : MeshModel, ITextModel
    {
		#region フィールド

		/// <summary>
		/// 文字モデルを作成するためのデバイスコンテキストです。
		/// </summary>
		private readonly IntPtr hdc = IntPtr.Zero;

		/// <summary>
		/// デバイスコンテキストのハンドル。
		/// </summary>
		public IntPtr HDC { get { return hdc; } }

		/// <summary>
		/// <para>文字モデルが表示する文字です。</para>
		/// <para>この文字モデルを構成するメッシュも、これを元に作成されています。</para>
		/// </summary>
		private char character = ' ';

		/// <summary>
		/// <para>文字モデルが表示する文字です。</para>
		/// <para>この文字モデルを構成するメッシュも、これを元に作成されています。</para>
		/// </summary>
		public char Character { get { return character; } }

		/// <summary>
		/// 改行文字かどうか。
		/// </summary>
		private bool br;

		/// <summary>
		/// アウトラインフォントの情報を格納するオブジェクトです。
		/// </summary>
		private OutlineFontInfo fontInfo = new OutlineFontInfo();

		/// <summary>
		/// アウトラインフォントの情報を格納するオブジェクトです。
		/// </summary>
		public OutlineFontInfo FontInfo { get { return fontInfo; } }

		/// <summary>
		/// 文字モデルのサイズです。
		/// </summary>
		private float size = 1f;

		/// <summary>
		/// 文字モデルのサイズです。
		/// </summary>
		public float Size { get { return size; } }

		/// <summary>
		/// 文字モデルの厚みです。
		/// </summary>
		private float extrusion = 1f;

		/// <summary>
		/// 文字モデルの厚みです。
		/// </summary>
		public float Extrusion { get { return extrusion; } }

		/// <summary>
		/// 行情報コレクション。
		/// </summary>
		List<Metrics> lineMetrics = new List<Metrics>();

		/// <summary>
		/// 行情報コレクション。
		/// </summary>
		public IList<Metrics> LineMetrics { get { return lineMetrics.AsReadOnly(); } }

		/// <summary>
		/// 文字間隔。
		/// </summary>
		private float charSpace;

		/// <summary>
		/// 文字間隔。
		/// </summary>
		public float CharSpace
		{
			// The raw spacing value; layout itself never reads it, only the derived multiplier.
			get { return charSpace; }
			// Keeps charSpace_1 in step as charSpace + 1, the factor each glyph advance is
			// multiplied by during layout: 0.25 gives 1.25, so an advance of 0.8 becomes 1.0, and
			// 0 leaves advances unchanged.
			private set { charSpace = value; charSpace_1 = value + 1f; }
		}
		/// <summary>
		/// Starts at 1, the neutral factor, which is what character models keep because their
		/// constructors never assign CharSpace.
		/// </summary>
		float charSpace_1 = 1f;

		/// <summary>
		/// 行間隔。
		/// </summary>
		private float lineSpace;

		/// <summary>
		/// 文字の高さ。
		/// </summary>
		private float cellHeight;

		/// <summary>
		/// 行間隔。
		/// </summary>
		public float LineSpace
		{
			// The raw line spacing; layout reads only the derived multiplier.
			get { return lineSpace; }
			// Keeps lineSpace_1 in step as lineSpace + 1, the factor applied to each line height:
			// 0.5 turns a line of height 1 into 1.5.
			private set { lineSpace = value; lineSpace_1 = value + 1f; }
		}
		/// <summary>
		/// Starts at 1, the neutral factor, for models whose constructors never assign LineSpace.
		/// </summary>
		float lineSpace_1 = 1f;

		/// <summary>
		/// レイアウトの基準。
		/// </summary>
		private TextLayout layout;

		/// <summary>
		/// レイアウトの基準。
		/// </summary>
		public TextLayout Layout { get { return layout; } }

		/// <summary>
		/// 文字が縦方向を向いてるかどうか。
		/// </summary>
		private bool vertical;

		/// <summary>
		/// 文字が縦方向を向いてるかどうか。
		/// </summary>
		public bool Vertical { get { return vertical; } set { vertical = value; } }

		/// <summary>
		/// サイズを１にした状態の計量情報。
		/// </summary>
		private readonly Metrics originalMetrics;

		/// <summary>
		/// サイズを１にした状態の計量情報。
		/// </summary>
		public Metrics OriginalMetrics { get { return originalMetrics; } }

		/// <summary>
		/// 現在の計量情報。
		/// </summary>
		private Metrics metrics;

		/// <summary>
		/// 現在の計量情報。
		/// </summary>
		public Metrics Metrics { get { return metrics; } set { metrics = value; } }

		/// <summary>
		/// 文字の高さ。
		/// </summary>
		public float CellHeight { get { return cellHeight; } }

		/// <summary>
		/// 現在のレイアウト位置と姿勢。
		/// </summary>
		public Position LayoutPosition { get { return position; } set { position = value; } }

		#endregion

		#region コンストラクタ

		/// <summary>
		/// 指定したサイズ、厚みのTextModelオブジェクトを作成します。
		/// </summary>
		/// <param name="text">文字列。</param>
		/// <param name="font">ＧＤＩ＋のフォント。</param>
		/// <param name="size">サイズ。微小な値や負数も指定できます。ただし０は例外。</param>
		/// <param name="extrusion">文字の厚み。</param>
		/// <param name="numCurveSplit">円弧の分割数の指定。数値が大きいほど滑らかになります。</param>
		/// <param name="hdc">デバイスコンテキストのハンドル。</param>
		/// <param name="layout">レイアウトの基準。</param>
		/// <param name="vertical">縦方向になるかどうか。</param>
		/// <param name="charSpace">文字間隔。</param>
		/// <param name="lineSpace">行間隔。</param>
		/// <param name="pos">位置と姿勢。</param>
		/// <param name="material">マテリアル。</param>
		public TextModel(string text, System.Drawing.Font font, float size, float extrusion, int numCurveSplit, IntPtr hdc,
			TextLayout layout, bool vertical, float charSpace, float lineSpace,
			Position pos, Material material)
		{
			// A carrier's metrics come only from its children during LayOut; a non-carrier also
			// merges its own glyph box into the result.
			this.position = pos;
			this.carrier = true;

			this.hdc = hdc;
			this.size = size;
			// Assigned through the properties, not the fields, so the +1 multipliers are computed
			// as well.
			this.CharSpace = charSpace;
			this.LineSpace = lineSpace;
			this.originalMetrics = new Metrics();
			this.metrics = new Metrics();
			// Font information is kept for callers; the meshes themselves are built by the child
			// constructor below.
			this.fontInfo = new OutlineFontInfo(font);

			// Null text gives a model with no children, so the LayOut call below returns right
			// after ResetMetrics.
			if (text == null)
			{
				text = "";
			}
			else
			{
				// Carriage returns are dropped so CRLF input yields a single '\n' break model per
				// line end, and each tab becomes four separate space glyph models.
				text = text.Replace("\r", null);
				text = text.Replace("\t", "    ");
			}
			// The name holds the normalised text, not the argument as passed.
			name = text;

			// One child per char, in text order; layout walks children by index, so this order is
			// the reading order.
			char[] chars = text.ToCharArray();
			foreach (char c in chars)
			{
				// Each child builds its own mesh at a default position that LayOut overwrites; the
				// child constructor throws ArgumentException when hdc is Zero or size is 0, which
				// aborts this constructor too.
				TextModel tmp = new TextModel(c, font, size, extrusion, numCurveSplit, hdc, new Position(), material);
				children.Add(tmp);
			}

			// Layout mode and direction must be set before LayOut, which reads both.
			this.vertical = vertical;
			this.layout = layout;
			// Positions, metrics and lineMetrics are computed at once, so a text model is ready to
			// draw after construction.
			this.LayOut();
		}

		/// <summary>
		/// 指定したサイズ、厚みのTextModelオブジェクトを作成します。
		/// </summary>
		/// <param name="text">文字列。</param>
		/// <param name="font">ＧＤＩ＋のフォント。</param>
		/// <param name="size">サイズ。微小な値や負数も指定できます。ただし０は例外。</param>
		/// <param name="extrusion">文字の厚み。</param>
		/// <param name="hdc">デバイスコンテキストのハンドル。</param>
		/// <param name="layout">レイアウトの基準。</param>
		/// <param name="material">マテリアル。</param>
		public TextModel(string text, System.Drawing.Font font, float size, float extrusion, IntPtr hdc,
			TextLayout layout, Material material)
			: this(text, font, size, extrusion, 4, hdc, layout, font.GdiVerticalFont, 0f, 0f, new Position(), material) { }

		/// <summary>
		/// 指定したサイズ、厚みのTextModelオブジェクトを作成します。
		/// </summary>
		/// <param name="hdc">デバイスコンテキストのハンドル。</param>
		/// <param name="layout">レイアウトの基準。</param>
		/// <param name="vertical">縦方向になるかどうか。</param>
		/// <param name="charSpace">文字間隔。</param>
		/// <param name="lineSpace">行間隔。</param>
		/// <param name="pos">位置と姿勢。</param>
		/// <param name="name">名前。</param>
		public TextModel(IntPtr hdc, TextLayout layout, bool vertical, float charSpace, float lineSpace,
			Position pos, string name)
		{
			// Builds an empty container: no mesh and no children, meant to be filled by AddText
			// and then laid out.
			this.carrier = true;
			this.position = pos;

			// The handle is kept for AddText, which passes it to each new character model.
			this.hdc = hdc;
			// Through the properties so the spacing multipliers are refreshed.
			this.CharSpace = charSpace;
			this.LineSpace = lineSpace;
			this.name = name;
			// Both metric objects are fresh, so ResetMetrics and a non-carrier merge start from
			// the default Metrics values rather than any glyph.
			this.originalMetrics = new Metrics();
			this.metrics = new Metrics();

			this.vertical = vertical;
			// No LayOut here; with no children it would only reset metrics, so call LayOut after
			// adding text.
			this.layout = layout;
		}

		/// <summary>
		/// 指定したサイズ、厚みのTextModelオブジェクトを作成します。
		/// </summary>
		/// <param name="hdc">デバイスコンテキストのハンドル。</param>
		/// <param name="layout">レイアウトの基準。</param>
		/// <param name="vertical">縦方向になるかどうか。</param>
		public TextModel(IntPtr hdc, TextLayout layout, bool vertical, string name)
			: this(hdc, layout, vertical, 0f, 0f, new Position(), name)
		{ }

		/// <summary>
		/// 指定したサイズ、厚みのTextModelオブジェクトを作成します。
		/// </summary>
		/// <param name="c">文字。</param>
		/// <param name="font">ＧＤＩ＋のフォント。</param>
		/// <param name="size">サイズ。微小な値や負数も指定できます。ただし０は例外。</param>
		/// <param name="extrusion">文字の厚み。</param>
		/// <param name="numCurveSplit">円弧の分割数の指定。数値が大きいほど滑らかになります。</param>
		/// <param name="hdc">デバイスコンテキストのハンドル。デバイスコンテキストがIntPtr.Zeroなら例外がスローされる。</param>
		/// <param name="pos">位置と姿勢。</param>
		/// <param name="material">マテリアル。</param>
		public TextModel(char c, System.Drawing.Font font, float size, float extrusion, int numCurveSplit, IntPtr hdc,
			Position pos, Material material)
		{
			// Both argument checks run before any field is assigned.
			if (hdc == IntPtr.Zero)
			{
				throw new ArgumentException("デバイスコンテキストのハンドルがIntPtr.Zeroです。", "hdc");
			}
			// Size 0 is refused because the normalised metrics below divide every glyph value by
			// size; negative sizes pass and flip signs consistently in both directions.
			if (size == 0f)
			{
				throw new ArgumentException("サイズに0を指定することはできません。", "size");
			}

			this.hdc = hdc;

			// Filled either by the mesh builder or with default values for line-break characters.
			WGL.GlyphMetricsFloat m;

			// Line-break characters get no mesh, are hidden and have zero thickness; only '\n'
			// sets br, so a lone '\r' becomes a hidden model that layout treats as an ordinary
			// glyph.
			if (c == '\n' || c == '\r')
			{
				visible = false;
				extrusion = 0f;
				m = new WGL.GlyphMetricsFloat();
				if (c == '\n')
				{
					br = true;
				}
			}
			else
			{
				visible = true;
				// OutlineFontMesh.numCurveSplit is a static setting shared by every caller, so it
				// is swapped to the requested value for this one build and put back afterwards.
				int tmpNumCurveSplit = OutlineFontMesh.numCurveSplit;
				OutlineFontMesh.numCurveSplit = numCurveSplit;
				// Besides the mesh, the builder outputs the glyph metrics m that both metric sets
				// below are made from.
				mesh = OutlineFontMesh.GetOutlineFontCharMesh(hdc, font, size, extrusion, c, material, out m);
				OutlineFontMesh.numCurveSplit = tmpNumCurveSplit;
			}

			if (c != '\n')
			{
				// Printable characters are named by themselves.
				name = c.ToString();
			}
			else
			{
				// A break model gets a fixed name instead of the newline character.
				name = "(BreakLine)";
			}
			// Stored after the break branch so a break model records zero thickness.
			this.extrusion = extrusion;
			position = pos;
			character = c;
			// metrics holds the glyph values at the built size; the Z fields are set by hand
			// because glyph metrics cover only X and Y, with thickness as the box depth.
			metrics = new Metrics(m);
			metrics.blackBoxZ = extrusion;
			metrics.cellZ = 0f;
			metrics.originZ = 0f;
			// originalMetrics is the same box divided by size, so ResetMetrics can rebuild
			// metrics: with size 2 a blackBoxX of 1.2 is stored as 0.6 and multiplied back to 1.2.
			originalMetrics = new Metrics(m);
			originalMetrics.blackBoxX /= size;
			originalMetrics.blackBoxY /= size;
			// Depth is taken from extrusion, not from the glyph metrics, and is also normalised by
			// size.
			originalMetrics.blackBoxZ = extrusion / size;
			originalMetrics.cellX /= size;
			originalMetrics.cellY /= size;
			originalMetrics.cellZ = 0f;
			originalMetrics.originX /= size;
			originalMetrics.originY /= size;
			originalMetrics.originZ = 0f;
			lighting = true;
			this.size = size;
			// A character's cell height equals its size; a parent's layout multiplies it by
			// lineSpace_1 to get the line height.
			this.cellHeight = size;
			this.fontInfo = new OutlineFontInfo(font);
		}

		/// <summary>
		/// 指定したサイズ、厚みのTextModelオブジェクトを作成します。
		/// </summary>
		/// <param name="c">文字。</param>
		/// <param name="font">ＧＤＩ＋のフォント。</param>
		/// <param name="size">サイズ。微小な値や負数も指定できます。ただし０は例外。</param>
		/// <param name="extrusion">文字の厚み。</param>
		/// <param name="hdc">デバイスコンテキストのハンドル。デバイスコンテキストがIntPtr.Zeroなら例外がスローされる。</param>
		/// <param name="material">マテリアル。</param>
		public TextModel(char c, System.Drawing.Font font, float size, float extrusion, IntPtr hdc, Material material)
			: this(c, font, size, extrusion, 4, hdc, new Position(), material) { }

		/// <summary>
		/// メッシュから文字モデルを作成します。
		/// </summary>
		/// <param name="mesh">メッシュ。</param>
		/// <param name="character">文字。</param>
		/// <param name="fontInfo">アウトラインフォントの情報。</param>
		/// <param name="name">名前。</param>
		public TextModel(Mesh mesh, char character, OutlineFontInfo fontInfo, string name)
		{
			// Builds a character model from an existing mesh, deriving metrics from its bounding
			// box because no glyph metrics are available.
			this.mesh = mesh;
			this.character = character;
			this.name = name;

			//サイズ1の計量情報を作る
			lighting = true;
			// The box is read as max/min pairs: [0]-[1] is the width, [2]-[3] the height and
			// [4]-[5] the depth.
			float[] bb = mesh.GetBoundingBox();
			originalMetrics = new Metrics();
			originalMetrics.blackBoxX = bb[0] - bb[1];
			originalMetrics.blackBoxY = bb[2] - bb[3];
			originalMetrics.blackBoxZ = bb[4] - bb[5];
			// The origin is the left edge, the top edge and the maximum Z, matching the top-left
			// origin that glyph metrics use.
			originalMetrics.originX = bb[1];
			originalMetrics.originY = bb[2];
			originalMetrics.originZ = bb[4];
			// The advance is the width plus 10 percent; cellY is 0 so a parent moves only along X
			// past this model.
			originalMetrics.cellX = originalMetrics.blackBoxX * 1.1f;
			originalMetrics.cellY = 0f;
			originalMetrics.cellZ = 0f;
			size = 1f;
			// Example: bb = {3, 1, 2, 0, 0.5, 0} gives a 2 by 2 by 0.5 box, origin (1, 2, 0.5),
			// cellX 2.2 and cellHeight 2.2.
			cellHeight = originalMetrics.blackBoxY * 1.1f;

			//サイズ反映した計量情報を作る
			metrics = new Metrics();
			// With size 1 this copies originalMetrics into metrics unchanged.
			ResetMetrics();

			//レイアウト位置と姿勢を作る
			position.TranslateAtLocal(-bb[1], -bb[3], -bb[4]);

			// A Zero handle makes AddText on this model throw, since character models cannot be
			// built without one.
			hdc = IntPtr.Zero;
			this.fontInfo = fontInfo;
			// A mesh model counts as a line break only if it is labelled '\n'.
			br = character == '\n';
		}

		/// <summary>
		/// メッシュから文字モデルを作成します。
		/// </summary>
		/// <param name="mesh">メッシュ。</param>
		/// <param name="character">文字。</param>
		/// <param name="originalMetrics">サイズを１にした状態の計量情報。</param>
		/// <param name="cellHeight">文字の高さ。</param>
		/// <param name="size">文字のサイズ。</param>
		/// <param name="fontInfo">アウトラインフォントの情報をあらわすオブジェクト。</param>
		/// <param name="position">位置と姿勢。</param>
		/// <param name="name">名前。</param>
		public TextModel(Mesh mesh, char character, Metrics originalMetrics, float cellHeight, float size,
			OutlineFontInfo fontInfo, Position position, string name)
		{
			// Builds a character model from a mesh and already normalised metrics, without reading
			// the mesh's bounds.
			this.mesh = mesh;
			this.character = character;
			this.name = name;
			this.position = position;

			lighting = true;
			// The Metrics object is kept, not copied, so later changes to it by the caller change
			// what ResetMetrics produces.
			this.originalMetrics = originalMetrics;
			this.size = size;
			// The given cellHeight is stored as is, not scaled by size.
			this.cellHeight = cellHeight;

			//サイズ反映した計量情報を作る
			metrics = new Metrics();
			// metrics becomes originalMetrics multiplied by size.
			ResetMetrics();

			// A Zero handle makes AddText on this model throw.
			hdc = IntPtr.Zero;
			this.fontInfo = fontInfo;
			br = character == '\n';
		}

		#endregion

		#region メソッド

		/// <summary>
		/// 新しいテキストモデルを追加します。
		/// </summary>
		/// <param name="text">文字列。</param>
		/// <param name="font">ＧＤＩ＋のフォント。</param>
		/// <param name="size">サイズ。微小な値や負数も指定できます。ただし０は例外。</param>
		/// <param name="extrusion">文字の厚み。</param>
		/// <param name="numCurveSplit">円弧の分割数の指定。数値が大きいほど滑らかになります。</param>
		/// <param name="material">マテリアル。</param>
		public void AddText(string text, System.Drawing.Font font, float size, float extrusion, int numCurveSplit,
			Material material)
		{
			// text must not be null, since Replace is called on it; the same CR removal and tab
			// expansion as the string constructor apply.
			text = text.Replace("\r", null);
			text = text.Replace("\t", "    ");
			// The appended text is added to the name, so the name mirrors all text added so far.
			name += text;

			char[] chars = text.ToCharArray();
			foreach (char c in chars)
			{
				// Uses this model's handle, so a Zero handle throws ArgumentException here; new
				// children are not positioned, so LayOut must be called after adding text.
				TextModel tmp = new TextModel(c, font, size, extrusion, numCurveSplit, hdc, new Position(), material);
				children.Add(tmp);
			}
		}

		/// <summary>
		/// currentIndexから始めて最初に見つかったテキスト情報が格納されたオブジェクトを取得します。
		/// </summary>
		/// <param name="currentIndex">検索の開始位置。</param>
		/// <param name="next">発見したテキスト情報。</param>
		/// <returns>発見した場合はそのインデックス。発見できなかった場合は-1。</returns>
		private int GetNextTextModel(int currentIndex, out ITextModel next)
		{
			// Searches from one past currentIndex, so -1 starts at the first child; children that
			// are not ITextModel are skipped, and next stays null when nothing is found.
			next = null;
			int idx = currentIndex + 1;
			if (idx < 0)
			{
				// Only a currentIndex below -1 reaches this branch.
				throw new ArgumentException();
			}
			else if (idx >= children.Count)
			{
				// Past the end: not found.
				return -1;
			}
			else
			{
				while (idx < children.Count)
				{
					if (children[idx] is ITextModel)
					{
						next = (ITextModel)children[idx];
						// The index is returned so the caller can pass it back in to continue the
						// walk.
						return idx;
					}
					idx++;
				}
				return -1;
			}
		}

		/// <summary>
		/// currentIndexから始めて最初に見つかったテキスト情報が格納されたオブジェクトを取得します。
		/// </summary>
		/// <param name="currentIndex">検索の開始位置。</param>
		/// <param name="prev">発見したテキスト情報。</param>
		/// <returns>発見した場合はそのインデックス。発見できなかった場合は-1。</returns>
		private int GetPreviousTextModel(int currentIndex, out ITextModel prev)
		{
			// Mirror of GetNextTextModel, searching from one before currentIndex towards the
			// start.
			prev = null;
			int idx = currentIndex - 1;
			if (idx >= children.Count)
			{
				// Only a currentIndex above children.Count reaches this branch.
				throw new ArgumentException();
			}
			else if (idx < 0)
			{
				return -1;
			}
			else
			{
				while (idx >= 0)
				{
					if (children[idx] is ITextModel)
					{
						prev = (ITextModel)children[idx];
						break;
					}
					idx--;
				}
				// When the loop runs out idx is -1, so the not-found cases return -1 with prev
				// left null.
				return idx;
			}
		}

		/// <summary>
		/// レイアウトを再計算します。
		/// </summary>
		public void LayOut()
		{
			// Restores this model's own size-scaled glyph box, which becomes oldMetrics below;
			// children are reset by their own LayOut calls.
			ResetMetrics();
			// Line entries are rebuilt from scratch on every call.
			lineMetrics.Clear();

			// With no children, metrics stay at the glyph box, so a character model's LayOut only
			// resets, and lineMetrics stays empty.
			if (children.Count == 0)
			{
				return;
			}

			ITextModel current = null, previous = null;
			// originY tracks the highest top in the current line and minBlackBoxY its lowest
			// bottom; the extreme starting values mean no glyph has been seen yet.
			float originY = Single.MinValue;
			float minBlackBoxY = Single.MaxValue;
			// The X trackers are reset again inside each alignment branch before use.
			float minOriginX = Single.MaxValue;
			float maxOriginX = Single.MinValue;
			float minbbOriginX = Single.MaxValue;
			bool isFirstLine = true;
			bool isFirstModelInLine = true;
			// Holds this model's own glyph box for the non-carrier merge, since metrics is
			// replaced next.
			Metrics oldMetrics = metrics;
			metrics = new Metrics();//blackBoxX=cellX
			float currentX = 0f;
			float currentY = 0f;
			float currentZ = 0f;

			switch (layout)
			{
				case TextLayout.SingleLine:
					#region 一行レイアウト
					Metrics tmpLineMetrics = new Metrics();//blackBoxX=cellXで計算。最後にoriginXを足す
					int i = -1;
					while (true)
					{
						// GetNextTextModel returns -1 when no ITextModel child is left.
						i = GetNextTextModel(i, out current);
						if (i == -1)
						{
							break;
						}

						// A TextModel child resets its metrics here, so the spacing factors below
						// multiply fresh values and do not compound over repeated LayOut calls.
						current.LayOut();

						// In single-line mode break models are still placed and advanced, but add
						// nothing to the line's extents.
						if (!current.BreakLine)
						{
							if (originY < current.Metrics.originY)
							{
								originY = current.Metrics.originY;
							}

							// A glyph's bottom is originY - blackBoxY, since Y grows upward from
							// the top-left ink origin.
							float tmp = current.Metrics.originY - current.Metrics.blackBoxY;
							if (minBlackBoxY > tmp)
							{
								minBlackBoxY = tmp;
							}

							// Scales the child's Metrics object in place, so the pen advance below
							// and any later read use the spaced values.
							current.Metrics.cellX *= charSpace_1;
							current.Metrics.cellY *= lineSpace_1;

							if (isFirstModelInLine)
							{
								isFirstModelInLine = false;
								minOriginX = current.Metrics.originX;
								// The first glyph subtracts its left bearing, so blackBoxX is
								// measured from its ink rather than from its cell start.
								tmpLineMetrics.blackBoxX += current.Metrics.cellX - current.Metrics.originX;
							}
							else
							{
								tmpLineMetrics.blackBoxX += current.Metrics.cellX;
							}
							tmpLineMetrics.cellX += current.Metrics.cellX;
							// The line height is the tallest child cell height times lineSpace_1.
							float tmp2 = current.CellHeight * lineSpace_1;
							if (tmpLineMetrics.cellY < tmp2)
							{
								tmpLineMetrics.cellY = tmp2;
							}

							if (tmpLineMetrics.blackBoxZ < current.Metrics.blackBoxZ)
							{
								tmpLineMetrics.blackBoxZ = current.Metrics.blackBoxZ;
							}

							// previous ends up as the last glyph that is not a break, used for the
							// right ink edge after the loop.
							previous = current;
						}

						// Each child is placed at the running pen position, and its rotation is
						// reset so an earlier vertical layout does not build up.
						current.LayoutPosition.positionWorld[0] = currentX;
						current.LayoutPosition.positionWorld[1] = currentY;
						current.LayoutPosition.positionWorld[2] = currentZ;
						Matrix.Identify(current.LayoutPosition.rotationMatrixWorld);

						// The pen moves by the child's spaced cell in all three axes.
						currentX += current.Metrics.cellX;
						currentY += current.Metrics.cellY;
						currentZ += current.Metrics.cellZ;
					}
					// Replaces the last glyph's full advance with its ink end. Example: two glyphs
					// with cellX 1, originX 0.1 and blackBoxX 0.8 give 0.9 + 1 = 1.9, then -1 +
					// 0.1 + 0.8 leaves 1.8, the ink from 0.1 to 1.9.
					if (!isFirstModelInLine)
					{
						tmpLineMetrics.blackBoxX += -previous.Metrics.cellX + previous.Metrics.originX
							+ previous.Metrics.blackBoxX;
						tmpLineMetrics.blackBoxY = originY - minBlackBoxY;
						tmpLineMetrics.originX = minOriginX;
						tmpLineMetrics.originY = originY;
					}
					// Single-line mode always adds exactly one line entry, even when it holds no
					// glyph.
					lineMetrics.Add(tmpLineMetrics);
					if (carrier)
					{
						// A clone, so zeroing cellY below or flipping metrics later does not
						// change the lineMetrics entry.
						metrics = (Metrics)tmpLineMetrics.Clone();
					}
					else
					{
						// Merges along X: the left edge is the smaller start and the right edge
						// the larger end of the glyph box and the line box.
						float minX = oldMetrics.originX;
						float maxX = oldMetrics.originX + oldMetrics.blackBoxX;
						float min2X = tmpLineMetrics.originX;
						float max2X = tmpLineMetrics.originX + tmpLineMetrics.blackBoxX;

						metrics.originX = (minX < min2X) ? minX : min2X;
						metrics.blackBoxX = ((maxX > max2X) ? maxX : max2X) - metrics.originX;

						// Merges along Y with the higher top and the lower bottom; the min and max
						// variables are reused for each axis.
						minX = oldMetrics.originY - oldMetrics.blackBoxY;
						maxX = oldMetrics.originY;
						min2X = tmpLineMetrics.originY - tmpLineMetrics.blackBoxY;
						max2X = tmpLineMetrics.originY;

						metrics.originY = (maxX > max2X) ? maxX : max2X;
						metrics.blackBoxY = metrics.originY - ((minX < min2X) ? minX : min2X);

						// Merges along Z the same way, with originZ as the front face and
						// blackBoxZ as the depth.
						minX = oldMetrics.originZ - oldMetrics.blackBoxZ;
						maxX = oldMetrics.originZ;
						min2X = tmpLineMetrics.originZ - tmpLineMetrics.blackBoxZ;
						max2X = tmpLineMetrics.originZ;

						metrics.originZ = (maxX < max2X) ? max2X : maxX;
						metrics.blackBoxZ = metrics.originZ - ((minX < min2X) ? minX : min2X);

						// Cell sizes take the larger of the two; cellZ keeps the value from the
						// fresh Metrics.
						metrics.cellX = (oldMetrics.cellX < tmpLineMetrics.cellX) ? tmpLineMetrics.cellX : oldMetrics.cellX;
						metrics.cellY = (oldMetrics.cellY < tmpLineMetrics.cellY) ? tmpLineMetrics.cellY : oldMetrics.cellY;
					}
					// The total height moves into cellHeight and cellY is zeroed, so a parent
					// laying this model out as one child moves only along X and takes its line
					// height from CellHeight.
					cellHeight = metrics.cellY;
					metrics.cellY = 0f;
					#endregion
					break;
				default:
					#region 多行レイアウト
					//基本的な計算

					Metrics tmpLineMetrics2 = new Metrics();//blackBoxX=cellXで計算。最後にoriginXを足す
					int i2 = -1;
					while (true)
					{
						// The walk stops when no ITextModel child is left, which leaves current
						// null.
						i2 = GetNextTextModel(i2, out current);
						if (current == null)
						{
							break;
						}

						// Resets a TextModel child's metrics before they are scaled, as in
						// single-line mode.
						current.LayOut();

						// A break closes the current line and records its metrics.
						if (current.BreakLine)
						{
							// An empty line, with no glyph since the last break, gets top and
							// bottom 0.
							if (originY == Single.MinValue)
							{
								originY = 0f;
							}
							if (minBlackBoxY == Single.MaxValue)
							{
								minBlackBoxY = 0f;
							}
							// An empty line still takes the break model's cell height times
							// lineSpace_1.
							if (tmpLineMetrics2.cellY == 0f)
							{
								tmpLineMetrics2.cellY = current.CellHeight * lineSpace_1;
							}
							tmpLineMetrics2.originY = originY;
							tmpLineMetrics2.blackBoxY = originY - minBlackBoxY;

							// The first line sets the overall top; previous is null only when the
							// very first child is a break.
							if (isFirstLine)
							{
								isFirstLine = false;
								if (previous == null)
								{
									//currentが1文字だけの場合のみ
									metrics.originY = current.CellHeight * lineSpace_1;
									metrics.blackBoxY += current.CellHeight * lineSpace_1;
								}
								else
								{
									metrics.originY = originY;
									metrics.blackBoxY += originY;
								}
							}
							else
							{
								// Each later line adds its full height to the overall box.
								metrics.blackBoxY += tmpLineMetrics2.cellY;
							}
							// cellY sums line heights and cellX keeps the widest line.
							metrics.cellY += tmpLineMetrics2.cellY;
							if (metrics.cellX < tmpLineMetrics2.cellX)
							{
								metrics.cellX = tmpLineMetrics2.cellX;
							}
							// Same ink-end correction as in single-line mode, skipped for an empty
							// line.
							if (!isFirstModelInLine)
							{
								tmpLineMetrics2.blackBoxX += -previous.Metrics.cellX + previous.Metrics.originX
									+ previous.Metrics.blackBoxX;
							}
							if (metrics.blackBoxZ < tmpLineMetrics2.blackBoxZ)
							{
								metrics.blackBoxZ = tmpLineMetrics2.blackBoxZ;
							}

							// One entry per break plus one for the final line below, so
							// lineMetrics.Count is the number of breaks plus one; the second pass
							// relies on this when it reads lineMetrics[k + 1].
							lineMetrics.Add(tmpLineMetrics2);
							tmpLineMetrics2 = new Metrics();

							// Resets the per-line trackers for the next line.
							originY = Single.MinValue;
							minBlackBoxY = Single.MaxValue;
							isFirstModelInLine = true;
						}
						else
						{
							// Only cellX is scaled here; line spacing enters through the line
							// height instead of the child's cellY.
							current.Metrics.cellX *= charSpace_1;

							if (originY < current.Metrics.originY)
							{
								originY = current.Metrics.originY;
							}

							float tmp = current.Metrics.originY - current.Metrics.blackBoxY;
							if (minBlackBoxY > tmp)
							{
								minBlackBoxY = tmp;
							}

							float tmp2 = current.CellHeight * lineSpace_1;
							if (tmpLineMetrics2.cellY < tmp2)
							{
								tmpLineMetrics2.cellY = tmp2;
							}
							tmpLineMetrics2.cellX += current.Metrics.cellX;
							// blackBoxX starts as the sum of advances and is corrected to the ink
							// end when the line closes.
							tmpLineMetrics2.blackBoxX += current.Metrics.cellX;

							if (isFirstModelInLine)
							{
								isFirstModelInLine = false;
								// The line's originX is its first glyph's left bearing, subtracted
								// so blackBoxX starts at the ink.
								tmpLineMetrics2.originX = current.Metrics.originX;
								tmpLineMetrics2.blackBoxX -= current.Metrics.originX;
								if (minbbOriginX > current.Metrics.originX)
								{
									minbbOriginX = current.Metrics.originX;
								}
							}

							if (tmpLineMetrics2.blackBoxZ < current.Metrics.blackBoxZ)
							{
								tmpLineMetrics2.blackBoxZ = current.Metrics.blackBoxZ;
							}
						}

						previous = current;
					}
					// The final line, which has no closing break, is closed the same way.
					if (metrics.cellX < tmpLineMetrics2.cellX)
					{
						metrics.cellX = tmpLineMetrics2.cellX;
					}
					if (originY == Single.MinValue)
					{
						originY = 0f;
					}
					if (minBlackBoxY == Single.MaxValue)
					{
						minBlackBoxY = 0f;
					}
					// With no break at all, the text's top is that single line's top.
					if (isFirstLine)
					{
						metrics.originY = originY;
						metrics.blackBoxY += originY;
					}
					else
					{
						metrics.blackBoxY += tmpLineMetrics2.cellY;
					}
					if (!isFirstModelInLine)
					{
						tmpLineMetrics2.blackBoxX += -previous.Metrics.cellX + previous.Metrics.originX
							+ previous.Metrics.blackBoxX;
					}
					// Text ending in a glyph extends the box down to the last line's lowest
					// bottom; text ending in a break adds a trailing empty line of the break's
					// height.
					if (!previous.BreakLine)
					{
						metrics.blackBoxY -= minBlackBoxY;
					}
					else
					{
						metrics.blackBoxY += previous.CellHeight * lineSpace_1;
					}
					metrics.cellY += tmpLineMetrics2.cellY;
					tmpLineMetrics2.originY = originY;
					tmpLineMetrics2.blackBoxY = originY - minBlackBoxY;
					// The final line entry, so the count matches breaks plus one.
					lineMetrics.Add(tmpLineMetrics2);

					//行と行の y方向の移動量を算出

					float tmpPositionY = 0f;
					float tmpMetricsBlackBoxY = 0f;

					// Each line's step is raised by the previous line's depth below its baseline,
					// blackBoxY - originY.
					if (lineMetrics.Count > 1)
					{
						for (int j = 1; j < lineMetrics.Count; j++)
						{
							float tmp = lineMetrics[j - 1].blackBoxY - lineMetrics[j - 1].originY;
							tmpMetricsBlackBoxY += tmp;
							lineMetrics[j].cellY += tmp;
							tmpPositionY += lineMetrics[j].cellY;
						}
					}
					// The first line starts at the sum of the steps, so the last line's baseline
					// lands on y = 0.
					currentY = tmpPositionY;
					// The top and total height grow by the same shifts.
					metrics.originY += tmpPositionY;
					metrics.cellY += tmpMetricsBlackBoxY;
					metrics.blackBoxY += tmpMetricsBlackBoxY;

					switch (layout)
					{
						case TextLayout.Left:
							#region 左
							// The cursor into lineMetrics follows the line currently being placed.
							Metrics leftLineMetrics = lineMetrics[0];//cellXを使う
							int tmpI = 0;
							// maxOriginX collects the smallest line-start ink X and minbbOriginX
							// the largest line-end ink X; both start at sentinels meaning none
							// seen.
							minOriginX = Single.MaxValue;
							maxOriginX = Single.MaxValue;
							minbbOriginX = Single.MinValue;
							isFirstModelInLine = true;

							int ii = -1;
							while (true)
							{
								ii = GetNextTextModel(ii, out current);
								if (current == null)
								{
									break;
								}

								if (current.BreakLine)
								{
									// The break's advance is minus its line's width, returning the
									// pen to x = 0; its cellY is minus the next line's step,
									// moving down one line.
									current.Metrics.cellX = -leftLineMetrics.cellX;

									if (metrics.cellX < leftLineMetrics.cellX)
									{
										metrics.cellX = leftLineMetrics.cellX;
									}

									current.Metrics.cellY = -lineMetrics[tmpI + 1].cellY;
									if (maxOriginX > minOriginX)
									{
										maxOriginX = minOriginX;
									}

									if (!isFirstModelInLine)
									{
										float tmp = leftLineMetrics.originX + leftLineMetrics.blackBoxX;
										if (minbbOriginX < tmp)
										{
											minbbOriginX = tmp;
										}
									}
									// Moves to the next line; the count invariant keeps this index
									// in range.
									tmpI++;
									leftLineMetrics = lineMetrics[tmpI];
									minOriginX = Single.MaxValue;
									isFirstModelInLine = true;
								}
								else
								{
									if (isFirstModelInLine)
									{
										isFirstModelInLine = false;
										// Left-aligned lines start at x = 0, so the first glyph's
										// left bearing is the line's ink start.
										minOriginX = current.Metrics.originX;
									}
								}

								// The break model itself sits at the end of its line before its
								// negative advance is applied.
								current.LayoutPosition.positionWorld[0] = currentX;
								current.LayoutPosition.positionWorld[1] = currentY;
								current.LayoutPosition.positionWorld[2] = currentZ;
								Matrix.Identify(current.LayoutPosition.rotationMatrixWorld);

								currentX += current.Metrics.cellX;
								currentY += current.Metrics.cellY;
								currentZ += current.Metrics.cellZ;
							}

							// The final line has no break, so its width and ink edges are folded
							// in after the loop.
							if (metrics.cellX < leftLineMetrics.cellX)
							{
								metrics.cellX = leftLineMetrics.cellX;
							}

							if (maxOriginX > minOriginX)
							{
								maxOriginX = minOriginX;
							}

							if (!isFirstModelInLine)
							{
								float tmp = leftLineMetrics.originX + leftLineMetrics.blackBoxX;
								if (minbbOriginX < tmp)
								{
									minbbOriginX = tmp;
								}
							}

							// With no glyphs at all, both X extents fall back to 0.
							if (maxOriginX == Single.MaxValue)
							{
								maxOriginX = 0f;
							}
							metrics.originX = maxOriginX;
							if (minbbOriginX == Single.MinValue)
							{
								minbbOriginX = 0f;
							}
							// The text box runs from the leftmost ink start to the rightmost ink
							// end over all lines.
							metrics.blackBoxX = minbbOriginX - maxOriginX;
							#endregion
							break;
						case TextLayout.Right:
							#region 右
							Metrics rightLineMetrics = lineMetrics[0];//cellXを使う
							int tmpI2 = 0;
							minOriginX = Single.MaxValue;
							maxOriginX = Single.MaxValue;
							minbbOriginX = Single.MinValue;
							isFirstModelInLine = true;

							// Starts the first line so it ends at the widest line's width: with
							// widths 3 and 5 the first line starts at 2.
							currentX = metrics.cellX - lineMetrics[0].cellX;

							int ii2 = -1;
							while (true)
							{
								ii2 = GetNextTextModel(ii2, out current);
								if (current == null)
								{
									break;
								}

								if (current.BreakLine)
								{
									// After a line the pen sits at metrics.cellX; minus the next
									// line's width starts that line so it ends there too, 5 - 5 =
									// 0 in the example.
									current.Metrics.cellX = -lineMetrics[tmpI2 + 1].cellX;
									current.Metrics.cellY = -lineMetrics[tmpI2 + 1].cellY;
									if (maxOriginX > minOriginX)
									{
										maxOriginX = minOriginX;
									}

									if (!isFirstModelInLine)
									{
										// The line's ink end, shifted by where that line started.
										float tmp = metrics.cellX - rightLineMetrics.cellX + rightLineMetrics.originX
											+ rightLineMetrics.blackBoxX;
										if (minbbOriginX < tmp)
										{
											minbbOriginX = tmp;
										}
									}
									tmpI2++;
									rightLineMetrics = lineMetrics[tmpI2];
									minOriginX = Single.MaxValue;
									isFirstModelInLine = true;
								}
								else
								{
									if (isFirstModelInLine)
									{
										isFirstModelInLine = false;
										// currentX is added because right-aligned lines start at
										// differing X positions.
										minOriginX = currentX + current.Metrics.originX;
									}
								}

								current.LayoutPosition.positionWorld[0] = currentX;
								current.LayoutPosition.positionWorld[1] = currentY;
								current.LayoutPosition.positionWorld[2] = currentZ;
								Matrix.Identify(current.LayoutPosition.rotationMatrixWorld);

								currentX += current.Metrics.cellX;
								currentY += current.Metrics.cellY;
								currentZ += current.Metrics.cellZ;

								previous = current;
							}

							if (maxOriginX > minOriginX)
							{
								maxOriginX = minOriginX;
							}

							if (!isFirstModelInLine)
							{
								float tmp = metrics.cellX - rightLineMetrics.cellX + rightLineMetrics.originX
									+ rightLineMetrics.blackBoxX;
								if (minbbOriginX < tmp)
								{
									minbbOriginX = tmp;
								}
							}

							if (maxOriginX == Single.MaxValue)
							{
								maxOriginX = 0f;
							}
							metrics.originX = maxOriginX;
							if (minbbOriginX == Single.MinValue)
							{
								minbbOriginX = 0f;
							}
							metrics.blackBoxX = minbbOriginX - maxOriginX;
							#endregion
							break;
						case TextLayout.Center:
							#region センター
							Metrics centerLineMetrics = lineMetrics[0];//cellXを使う
							int tmpI3 = 0;
							minOriginX = Single.MaxValue;
							maxOriginX = Single.MaxValue;
							minbbOriginX = Single.MinValue;
							isFirstModelInLine = true;

							// Centres the first line: (W - w0) / 2, where W is the widest line's
							// width.
							currentX = metrics.cellX / 2f - lineMetrics[0].cellX / 2f;

							int ii3 = -1;
							while (true)
							{
								ii3 = GetNextTextModel(ii3, out current);
								if (current == null)
								{
									break;
								}

								if (current.BreakLine)
								{
									// Example: W = 6 with widths 4 and 2: the first line starts at
									// 1 and ends at 5, and an advance of -2 - 1 = -3 gives 2 = (6
									// - 2) / 2.
									current.Metrics.cellX = -lineMetrics[tmpI3].cellX / 2f - lineMetrics[tmpI3 + 1].cellX / 2f;
									current.Metrics.cellY = -lineMetrics[tmpI3 + 1].cellY;
									if (maxOriginX > minOriginX)
									{
										maxOriginX = minOriginX;
									}

									if (!isFirstModelInLine)
									{
										// At a break the pen is past the last glyph, so its
										// advance is taken off to find its start, then its ink end
										// is added.
										float tmp = currentX - previous.Metrics.cellX + previous.Metrics.originX
											+ previous.Metrics.blackBoxX;
										if (minbbOriginX < tmp)
										{
											minbbOriginX = tmp;
										}
									}
									tmpI3++;
									centerLineMetrics = lineMetrics[tmpI3];
									minOriginX = Single.MaxValue;
									isFirstModelInLine = true;
								}
								else
								{
									if (isFirstModelInLine)
									{
										isFirstModelInLine = false;
										minOriginX = currentX + current.Metrics.originX;
									}
								}

								current.LayoutPosition.positionWorld[0] = currentX;
								current.LayoutPosition.positionWorld[1] = currentY;
								current.LayoutPosition.positionWorld[2] = currentZ;
								Matrix.Identify(current.LayoutPosition.rotationMatrixWorld);

								currentX += current.Metrics.cellX;
								currentY += current.Metrics.cellY;
								currentZ += current.Metrics.cellZ;

								previous = current;
							}

							if (maxOriginX > minOriginX)
							{
								maxOriginX = minOriginX;
							}

							if (!isFirstModelInLine)
							{
								float tmp = currentX - previous.Metrics.cellX + previous.Metrics.originX + previous.Metrics.blackBoxX;
								if (minbbOriginX < tmp)
								{
									minbbOriginX = tmp;
								}
							}

							if (maxOriginX == Single.MaxValue)
							{
								maxOriginX = 0f;
							}
							metrics.originX = maxOriginX;
							if (minbbOriginX == Single.MinValue)
							{
								minbbOriginX = 0f;
							}
							metrics.blackBoxX = minbbOriginX - maxOriginX;
							#endregion
							break;
					}

					// A non-carrier merges its own glyph box in, as in single-line mode.
					if (!carrier)
					{
						float minX = metrics.originX;
						float maxX = metrics.originX + metrics.blackBoxX;
						float min2X = oldMetrics.originX;
						float max2X = oldMetrics.originX + oldMetrics.blackBoxX;

						if (metrics.originX > oldMetrics.originX)
						{
							metrics.originX = oldMetrics.originX;
						}
						metrics.blackBoxX = ((maxX > max2X) ? maxX : max2X) - metrics.originX;

						minX = metrics.originY - metrics.blackBoxY;
						maxX = metrics.originY;
						min2X = oldMetrics.originY - oldMetrics.blackBoxY;
						max2X = oldMetrics.originY;

						// Y keeps the higher top and the lower bottom of the two boxes.
						if (metrics.originY < oldMetrics.originY)
						{
							metrics.originY = oldMetrics.originY;
						}
						metrics.blackBoxY = metrics.originY - ((minX < min2X) ? minX : min2X);

						minX = metrics.originZ - metrics.blackBoxZ;
						maxX = metrics.originZ;
						min2X = oldMetrics.originZ - oldMetrics.blackBoxZ;
						max2X = oldMetrics.originZ;

						if (metrics.originZ < oldMetrics.originZ)
						{
							metrics.originZ = oldMetrics.originZ;
						}
						metrics.blackBoxZ = metrics.originZ - ((minX < min2X) ? minX : min2X);

						// Cell sizes take the larger of the two in all three axes.
						metrics.cellX = (metrics.cellX < oldMetrics.cellX) ? oldMetrics.cellX : metrics.cellX;
						metrics.cellY = (metrics.cellY < oldMetrics.cellY) ? oldMetrics.cellY : metrics.cellY;
						metrics.cellZ = (metrics.cellZ < oldMetrics.cellZ) ? oldMetrics.cellZ : metrics.cellZ;
					}

					// As in single-line mode, the total height moves into cellHeight and cellY is
					// zeroed for the parent's layout.
					cellHeight = metrics.cellY;
					metrics.cellY = 0f;
					#endregion
					break;
			}

			//縦方向表示
			if (vertical)
			{
				// Offsets by the ink width and turns by -90 degrees about Z; each child's position
				// gets the same transform and its orientation the same turn, so rows become
				// columns.
				float[] matrix = Matrix.GetTranslationMatrix(0f, metrics.blackBoxX, 0f);
				Matrix.Rotate(matrix, -90f, 0f, 0f, 1f);

				// Swaps the X and Y extents of the text box and trades cellX with cellHeight,
				// since cellY is 0 at this point.
				FlipMetrics(metrics, ref cellHeight);

				int num = children.Count;
				if (num > 0)
				{
					int j = -1;
					// The loop ends through the null check; j never passes num because the search
					// returns -1 first.
					while (j < num)
					{
						j = GetNextTextModel(j, out current);
						if (current == null)
						{
							break;
						}
						Matrix.TransformVector(current.LayoutPosition.positionWorld, matrix);
						current.LayoutPosition.RotateOnWorld(-90f, 0f, 0f, 1f);
					}

					for (int k = 0; k < lineMetrics.Count; k++)
					{
						// Each line entry is flipped in place.
						FlipMetrics(lineMetrics[k]);
					}
				}
			}
		}

		/// <summary>
		/// 計量情報を反転させます。
		/// </summary>
		/// <param name="metrics"></param>
		/// <param name="cellHeight"></param>
		private static void FlipMetrics(Metrics metrics, ref float cellHeight)
		{
			// Example: originX 0.1, blackBoxX 2, originY 1, blackBoxY 1.2 become originY 1.9,
			// originX -0.2, blackBoxX 1.2 and blackBoxY 2; cellX takes the old cellHeight and
			// cellHeight the old cellX, and Z is left alone.
			float tmp = metrics.originY;
			metrics.originY = metrics.blackBoxX - metrics.originX;
			metrics.originX = tmp - metrics.blackBoxY;
			tmp = metrics.blackBoxX;
			metrics.blackBoxX = metrics.blackBoxY;
			metrics.blackBoxY = tmp;
			tmp = metrics.cellX;
			metrics.cellX = cellHeight;
			cellHeight = tmp;
		}

		/// <summary>
		/// 計量情報を反転させます。
		/// </summary>
		/// <param name="metrics"></param>
		private static void FlipMetrics(Metrics metrics)
		{
			// Same axis swap as the other overload, except cellX and cellY are swapped with each
			// other instead of going through a separate cell height.
			float tmp = metrics.originY;
			metrics.originY = metrics.blackBoxX - metrics.originX;
			metrics.originX = tmp - metrics.blackBoxY;
			tmp = metrics.blackBoxX;
			metrics.blackBoxX = metrics.blackBoxY;
			metrics.blackBoxY = tmp;
			tmp = metrics.cellX;
			metrics.cellX = metrics.cellY;
			metrics.cellY = tmp;
		}

		/// <summary>
		/// レイアウトを再計算します。
		/// </summary>
		/// <param name="layout">レイアウトの基準。</param>
		/// <param name="vertical">縦方向になるかどうか。</param>
		/// <param name="charSpace">文字間隔。</param>
		/// <param name="lineSpace">行間隔。</param>
		public void LayOut(TextLayout layout, bool vertical, float charSpace, float lineSpace)
		{
			// Stores the new settings, then recomputes everything with them.
			this.layout = layout;
			this.vertical = vertical;
			// Through the properties so the +1 multipliers are refreshed.
			this.CharSpace = charSpace;
			this.LineSpace = lineSpace;
			this.LayOut();
		}


		/// <summary>
		/// currentIndexから始めて最初に見つかったテキスト情報が格納されたオブジェクトを取得します。
		/// </summary>
		/// <param name="models">モデルコレクション。</param>
		/// <param name="currentIndex">検索の開始位置。</param>
		/// <param name="next">発見したテキスト情報。</param>
		/// <returns>発見した場合はそのインデックス。発見できなかった場合は-1。</returns>
		private static int GetNextTextModel(ModelCollection models, int currentIndex, out ITextModel next)
		{
			// Same search as the instance version, over a given collection instead of children.
			next = null;
			int idx = currentIndex + 1;
			if (idx < 0)
			{
				throw new ArgumentException();
			}
			else if (idx >= models.Count)
			{
				return -1;
			}
			else
			{
				while (idx < models.Count)
				{
					if (models[idx] is ITextModel)
					{
						next = (ITextModel)models[idx];
						return idx;
					}
					idx++;
				}
				return -1;
			}
		}

		/// <summary>
		/// 行情報を作成します。
		/// </summary>
		/// <param name="models">モデルコレクション。</param>
		/// <param name="layout">レイアウトの基準。</param>
		/// <param name="vertical">縦方向になるかどうか。</param>
		/// <param name="charSpace">文字間隔。</param>
		/// <param name="lineSpace">行間隔。</param>
		/// <param name="textMetrics">レイアウト結果の計量情報。</param>
		/// <param name="lineMetrics">レイアウト結果の行情報コレクション。</param>
		public static void LayOut(ModelCollection models, TextLayout layout, bool vertical, float charSpace, float lineSpace,
			out Metrics textMetrics, out List<Metrics> lineMetrics)
		{
			// Runs the instance algorithm over any collection: there is no carrier merge, cellY is
			// not moved into a cell height, and the children's Metrics and LayoutPosition are
			// changed in place.
			textMetrics = new Metrics();
			lineMetrics = new List<Metrics>();

			// An empty collection returns fresh metrics and an empty list.
			if (models.Count == 0)
			{
				return;
			}

			// Local multipliers replace the instance fields, so the static method depends on no
			// model state.
			float charSpace_1 = charSpace + 1f;
			float lineSpace_1 = lineSpace + 1f;
			ITextModel current = null, previous = null;
			float originY = Single.MinValue;
			float minBlackBoxY = Single.MaxValue;
			float minOriginX = Single.MaxValue;
			float maxOriginX = Single.MaxValue;
			float minbbOriginX = Single.MinValue;
			bool isFirstLine = true;
			bool isFirstModelInLine = true;
			float currentX = 0f;
			float currentY = 0f;
			float currentZ = 0f;

			switch (layout)
			{
				case TextLayout.SingleLine:
					#region 一行レイアウト
					Metrics tmpLineMetrics = new Metrics();//blackBoxX=cellXで計算。最後にoriginXを足す
					int i = -1;
					while (true)
					{
						i = GetNextTextModel(models, i, out current);
						if (i == -1)
						{
							break;
						}

						// Each child resets itself before its metrics are scaled.
						current.LayOut();

						if (!current.BreakLine)
						{
							if (originY < current.Metrics.originY)
							{
								originY = current.Metrics.originY;
							}

							float tmp = current.Metrics.originY - current.Metrics.blackBoxY;
							if (minBlackBoxY > tmp)
							{
								minBlackBoxY = tmp;
							}

							current.Metrics.cellX *= charSpace_1;
							current.Metrics.cellY *= lineSpace_1;

							if (isFirstModelInLine)
							{
								isFirstModelInLine = false;
								minOriginX = current.Metrics.originX;
								tmpLineMetrics.blackBoxX += current.Metrics.cellX - current.Metrics.originX;
							}
							else
							{
								tmpLineMetrics.blackBoxX += current.Metrics.cellX;
							}
							tmpLineMetrics.cellX += current.Metrics.cellX;
							float tmp2 = current.CellHeight * lineSpace_1;
							if (tmpLineMetrics.cellY < tmp2)
							{
								tmpLineMetrics.cellY = tmp2;
							}

							if (tmpLineMetrics.blackBoxZ < current.Metrics.blackBoxZ)
							{
								tmpLineMetrics.blackBoxZ = current.Metrics.blackBoxZ;
							}

							previous = current;
						}

						current.LayoutPosition.positionWorld[0] = currentX;
						current.LayoutPosition.positionWorld[1] = currentY;
						current.LayoutPosition.positionWorld[2] = currentZ;
						Matrix.Identify(current.LayoutPosition.rotationMatrixWorld);

						currentX += current.Metrics.cellX;
						currentY += current.Metrics.cellY;
						currentZ += current.Metrics.cellZ;
					}
					if (!isFirstModelInLine)
					{
						tmpLineMetrics.blackBoxX += -previous.Metrics.cellX + previous.Metrics.originX
							+ previous.Metrics.blackBoxX;
						tmpLineMetrics.blackBoxY = originY - minBlackBoxY;
						tmpLineMetrics.originX = minOriginX;
						tmpLineMetrics.originY = originY;
					}
					// One line entry in single-line mode.
					lineMetrics.Add(tmpLineMetrics);

					// A clone, so flipping textMetrics later leaves the line entry alone.
					textMetrics = (Metrics)tmpLineMetrics.Clone();
					#endregion
					break;
				default:
					#region 多行レイアウト
					//基本的な計算

					Metrics tmpLineMetrics2 = new Metrics();//blackBoxX=cellXで計算。最後にoriginXを足す
					int i2 = -1;
					while (true)
					{
						// Stops when no ITextModel item is left.
						i2 = GetNextTextModel(models, i2, out current);
						if (current == null)
						{
							break;
						}

						current.LayOut();

						if (current.BreakLine)
						{
							if (originY == Single.MinValue)
							{
								originY = 0f;
							}
							if (minBlackBoxY == Single.MaxValue)
							{
								minBlackBoxY = 0f;
							}
							if (tmpLineMetrics2.cellY == 0f)
							{
								tmpLineMetrics2.cellY = current.CellHeight * lineSpace_1;
							}
							tmpLineMetrics2.originY = originY;
							tmpLineMetrics2.blackBoxY = originY - minBlackBoxY;

							if (isFirstLine)
							{
								isFirstLine = false;
								if (previous == null)
								{
									//currentが1文字だけの場合のみ
									textMetrics.originY = current.CellHeight * lineSpace_1;
									textMetrics.blackBoxY += current.CellHeight * lineSpace_1;
								}
								else
								{
									textMetrics.originY = originY;
									textMetrics.blackBoxY += originY;
								}
							}
							else
							{
								textMetrics.blackBoxY += tmpLineMetrics2.cellY;
							}
							textMetrics.cellY += tmpLineMetrics2.cellY;
							if (textMetrics.cellX < tmpLineMetrics2.cellX)
							{
								textMetrics.cellX = tmpLineMetrics2.cellX;
							}
							if (!isFirstModelInLine)
							{
								tmpLineMetrics2.blackBoxX += -previous.Metrics.cellX + previous.Metrics.originX
									+ previous.Metrics.blackBoxX;
							}
							if (textMetrics.blackBoxZ < tmpLineMetrics2.blackBoxZ)
							{
								textMetrics.blackBoxZ = tmpLineMetrics2.blackBoxZ;
							}

							// One entry per break plus the final line, as the second pass needs.
							lineMetrics.Add(tmpLineMetrics2);
							tmpLineMetrics2 = new Metrics();

							originY = Single.MinValue;
							minBlackBoxY = Single.MaxValue;
							isFirstModelInLine = true;
						}
						else
						{
							current.Metrics.cellX *= charSpace_1;

							if (originY < current.Metrics.originY)
							{
								originY = current.Metrics.originY;
							}

							float tmp = current.Metrics.originY - current.Metrics.blackBoxY;
							if (minBlackBoxY > tmp)
							{
								minBlackBoxY = tmp;
							}

							float tmp2 = current.CellHeight * lineSpace_1;
							if (tmpLineMetrics2.cellY < tmp2)
							{
								tmpLineMetrics2.cellY = tmp2;
							}
							tmpLineMetrics2.cellX += current.Metrics.cellX;
							tmpLineMetrics2.blackBoxX += current.Metrics.cellX;

							if (isFirstModelInLine)
							{
								isFirstModelInLine = false;
								tmpLineMetrics2.originX = current.Metrics.originX;
								tmpLineMetrics2.blackBoxX -= current.Metrics.originX;
								if (minbbOriginX > current.Metrics.originX)
								{
									minbbOriginX = current.Metrics.originX;
								}
							}

							if (tmpLineMetrics2.blackBoxZ < current.Metrics.blackBoxZ)
							{
								tmpLineMetrics2.blackBoxZ = current.Metrics.blackBoxZ;
							}
						}

						previous = current;
					}
					if (textMetrics.cellX < tmpLineMetrics2.cellX)
					{
						textMetrics.cellX = tmpLineMetrics2.cellX;
					}
					if (originY == Single.MinValue)
					{
						originY = 0f;
					}
					if (minBlackBoxY == Single.MaxValue)
					{
						minBlackBoxY = 0f;
					}
					if (isFirstLine)
					{
						textMetrics.originY = originY;
						textMetrics.blackBoxY += originY;
					}
					else
					{
						textMetrics.blackBoxY += tmpLineMetrics2.cellY;
					}
					if (!isFirstModelInLine)
					{
						tmpLineMetrics2.blackBoxX += -previous.Metrics.cellX + previous.Metrics.originX
							+ previous.Metrics.blackBoxX;
					}
					// Text ending in a glyph extends the box down to the last line's lowest
					// bottom; ending in a break adds an empty line's height.
					if (!previous.BreakLine)
					{
						textMetrics.blackBoxY -= minBlackBoxY;
					}
					else
					{
						textMetrics.blackBoxY += previous.CellHeight * lineSpace_1;
					}
					textMetrics.cellY += tmpLineMetrics2.cellY;
					tmpLineMetrics2.originY = originY;
					tmpLineMetrics2.blackBoxY = originY - minBlackBoxY;
					lineMetrics.Add(tmpLineMetrics2);

					//行と行の y方向の移動量を算出

					float tmpPositionY = 0f;
					float tmpMetricsBlackBoxY = 0f;

					if (lineMetrics.Count > 1)
					{
						// Raises each line's step by the previous line's depth below its baseline,
						// as in the instance method.
						for (int j = 1; j < lineMetrics.Count; j++)
						{
							float tmp = lineMetrics[j - 1].blackBoxY - lineMetrics[j - 1].originY;
							tmpMetricsBlackBoxY += tmp;
							lineMetrics[j].cellY += tmp;
							tmpPositionY += lineMetrics[j].cellY;
						}
					}
					// The first line starts at the summed steps so the last baseline lands on y =
					// 0.
					currentY = tmpPositionY;
					textMetrics.originY += tmpPositionY;
					textMetrics.cellY += tmpMetricsBlackBoxY;
					textMetrics.blackBoxY += tmpMetricsBlackBoxY;

					switch (layout)
					{
						case TextLayout.Left:
							#region 左
							Metrics leftLineMetrics = lineMetrics[0];//cellXを使う
							int tmpI = 0;
							minOriginX = Single.MaxValue;
							maxOriginX = Single.MaxValue;
							minbbOriginX = Single.MinValue;
							isFirstModelInLine = true;

							int ii = -1;
							while (true)
							{
								ii = GetNextTextModel(models, ii, out current);
								if (current == null)
								{
									break;
								}

								if (current.BreakLine)
								{
									// The break returns the pen to x = 0 and moves it down by the
									// next line's step.
									current.Metrics.cellX = -leftLineMetrics.cellX;

									if (textMetrics.cellX < leftLineMetrics.cellX)
									{
										textMetrics.cellX = leftLineMetrics.cellX;
									}

									current.Metrics.cellY = -lineMetrics[tmpI + 1].cellY;
									if (maxOriginX > minOriginX)
									{
										maxOriginX = minOriginX;
									}

									if (!isFirstModelInLine)
									{
										float tmp = leftLineMetrics.originX + leftLineMetrics.blackBoxX;
										if (minbbOriginX < tmp)
										{
											minbbOriginX = tmp;
										}
									}
									tmpI++;
									leftLineMetrics = lineMetrics[tmpI];
									minOriginX = Single.MaxValue;
									isFirstModelInLine = true;
								}
								else
								{
									if (isFirstModelInLine)
									{
										isFirstModelInLine = false;
										minOriginX = current.Metrics.originX;
									}
								}

								current.LayoutPosition.positionWorld[0] = currentX;
								current.LayoutPosition.positionWorld[1] = currentY;
								current.LayoutPosition.positionWorld[2] = currentZ;
								Matrix.Identify(current.LayoutPosition.rotationMatrixWorld);

								currentX += current.Metrics.cellX;
								currentY += current.Metrics.cellY;
								currentZ += current.Metrics.cellZ;
							}

							if (textMetrics.cellX < leftLineMetrics.cellX)
							{
								textMetrics.cellX = leftLineMetrics.cellX;
							}

							if (maxOriginX > minOriginX)
							{
								maxOriginX = minOriginX;
							}

							if (!isFirstModelInLine)
							{
								float tmp = leftLineMetrics.originX + leftLineMetrics.blackBoxX;
								if (minbbOriginX < tmp)
								{
									minbbOriginX = tmp;
								}
							}

							if (maxOriginX == Single.MaxValue)
							{
								maxOriginX = 0f;
							}
							textMetrics.originX = maxOriginX;
							if (minbbOriginX == Single.MinValue)
							{
								minbbOriginX = 0f;
							}
							textMetrics.blackBoxX = minbbOriginX - maxOriginX;
							#endregion
							break;
						case TextLayout.Right:
							#region 右
							Metrics rightLineMetrics = lineMetrics[0];//cellXを使う
							int tmpI2 = 0;
							minOriginX = Single.MaxValue;
							maxOriginX = Single.MaxValue;
							minbbOriginX = Single.MinValue;
							isFirstModelInLine = true;

							// The first line ends at the widest line's width.
							currentX = textMetrics.cellX - lineMetrics[0].cellX;

							int ii2 = -1;
							while (true)
							{
								ii2 = GetNextTextModel(models, ii2, out current);
								if (current == null)
								{
									break;
								}

								if (current.BreakLine)
								{
									// Starts the next line so it ends at textMetrics.cellX as
									// well.
									current.Metrics.cellX = -lineMetrics[tmpI2 + 1].cellX;
									current.Metrics.cellY = -lineMetrics[tmpI2 + 1].cellY;
									if (maxOriginX > minOriginX)
									{
										maxOriginX = minOriginX;
									}

									if (!isFirstModelInLine)
									{
										float tmp = textMetrics.cellX - rightLineMetrics.cellX + rightLineMetrics.originX
											+ rightLineMetrics.blackBoxX;
										if (minbbOriginX < tmp)
										{
											minbbOriginX = tmp;
										}
									}
									tmpI2++;
									rightLineMetrics = lineMetrics[tmpI2];
									minOriginX = Single.MaxValue;
									isFirstModelInLine = true;
								}
								else
								{
									if (isFirstModelInLine)
									{
										isFirstModelInLine = false;
										minOriginX = currentX + current.Metrics.originX;
									}
								}

								current.LayoutPosition.positionWorld[0] = currentX;
								current.LayoutPosition.positionWorld[1] = currentY;
								current.LayoutPosition.positionWorld[2] = currentZ;
								Matrix.Identify(current.LayoutPosition.rotationMatrixWorld);

								currentX += current.Metrics.cellX;
								currentY += current.Metrics.cellY;
								currentZ += current.Metrics.cellZ;

								previous = current;
							}

							if (maxOriginX > minOriginX)
							{
								maxOriginX = minOriginX;
							}

							if (!isFirstModelInLine)
							{
								float tmp = textMetrics.cellX - rightLineMetrics.cellX + rightLineMetrics.originX
									+ rightLineMetrics.blackBoxX;
								if (minbbOriginX < tmp)
								{
									minbbOriginX = tmp;
								}
							}

							if (maxOriginX == Single.MaxValue)
							{
								maxOriginX = 0f;
							}
							textMetrics.originX = maxOriginX;
							if (minbbOriginX == Single.MinValue)
							{
								minbbOriginX = 0f;
							}
							textMetrics.blackBoxX = minbbOriginX - maxOriginX;
							#endregion
							break;
						case TextLayout.Center:
							#region センター
							Metrics centerLineMetrics = lineMetrics[0];//cellXを使う
							int tmpI3 = 0;
							minOriginX = Single.MaxValue;
							maxOriginX = Single.MaxValue;
							minbbOriginX = Single.MinValue;
							isFirstModelInLine = true;

							// Centres the first line within the widest line.
							currentX = textMetrics.cellX / 2f - lineMetrics[0].cellX / 2f;

							int ii3 = -1;
							while (true)
							{
								ii3 = GetNextTextModel(models, ii3, out current);
								if (current == null)
								{
									break;
								}

								if (current.BreakLine)
								{
									// Moves the pen from the centred end of one line to the
									// centred start of the next.
									current.Metrics.cellX = -lineMetrics[tmpI3].cellX / 2f - lineMetrics[tmpI3 + 1].cellX / 2f;
									current.Metrics.cellY = -lineMetrics[tmpI3 + 1].cellY;
									if (maxOriginX > minOriginX)
									{
										maxOriginX = minOriginX;
									}

									if (!isFirstModelInLine)
									{
										float tmp = currentX - previous.Metrics.cellX + previous.Metrics.originX
											+ previous.Metrics.blackBoxX;
										if (minbbOriginX < tmp)
										{
											minbbOriginX = tmp;
										}
									}
									tmpI3++;
									centerLineMetrics = lineMetrics[tmpI3];
									minOriginX = Single.MaxValue;
									isFirstModelInLine = true;
								}
								else
								{
									if (isFirstModelInLine)
									{
										isFirstModelInLine = false;
										minOriginX = currentX + current.Metrics.originX;
									}
								}

								current.LayoutPosition.positionWorld[0] = currentX;
								current.LayoutPosition.positionWorld[1] = currentY;
								current.LayoutPosition.positionWorld[2] = currentZ;
								Matrix.Identify(current.LayoutPosition.rotationMatrixWorld);

								currentX += current.Metrics.cellX;
								currentY += current.Metrics.cellY;
								currentZ += current.Metrics.cellZ;

								previous = current;
							}

							if (maxOriginX > minOriginX)
							{
								maxOriginX = minOriginX;
							}

							if (!isFirstModelInLine)
							{
								float tmp = currentX - previous.Metrics.cellX + previous.Metrics.originX + previous.Metrics.blackBoxX;
								if (minbbOriginX < tmp)
								{
									minbbOriginX = tmp;
								}
							}

							if (maxOriginX == Single.MaxValue)
							{
								maxOriginX = 0f;
							}
							textMetrics.originX = maxOriginX;
							if (minbbOriginX == Single.MinValue)
							{
								minbbOriginX = 0f;
							}
							textMetrics.blackBoxX = minbbOriginX - maxOriginX;
							#endregion
							break;
					}
					#endregion
					break;
			}

			//縦方向表示
			if (vertical)
			{
				// Same -90 degree turn about Z as the instance method, after offsetting by the ink
				// width.
				float[] matrix = Matrix.GetTranslationMatrix(0f, textMetrics.blackBoxX, 0f);
				Matrix.Rotate(matrix, -90f, 0f, 0f, 1f);

				// The one-argument overload swaps cellX and cellY, so the total height held in
				// cellY becomes the width.
				FlipMetrics(textMetrics);

				int num = models.Count;
				if (num > 0)
				{
					int j = -1;
					while (j < num)
					{
						j = GetNextTextModel(models, j, out current);
						if (current == null)
						{
							break;
						}
						Matrix.TransformVector(current.LayoutPosition.positionWorld, matrix);
						current.LayoutPosition.RotateOnWorld(-90f, 0f, 0f, 1f);
					}

					for (int k = 0; k < lineMetrics.Count; k++)
					{
						FlipMetrics(lineMetrics[k]);
					}
				}
			}
		}

		/// <summary>
		/// レイアウト計算結果をリセットします。
		/// </summary>
		public void ResetMetrics()
		{
			// Rescales every stored field by size: with size 2 a normalised originY of 0.45
			// becomes 0.9, and a negative size mirrors every value.
			metrics.blackBoxX = originalMetrics.blackBoxX * size;
			metrics.blackBoxY = originalMetrics.blackBoxY * size;
			metrics.blackBoxZ = originalMetrics.blackBoxZ * size;
			metrics.cellX = originalMetrics.cellX * size;
			metrics.cellY = originalMetrics.cellY * size;
			metrics.cellZ = originalMetrics.cellZ * size;
			metrics.originX = originalMetrics.originX * size;
			metrics.originY = originalMetrics.originY * size;
			metrics.originZ = originalMetrics.originZ * size;
		}
		#endregion

		#region プロパティ
		/// <summary>
		/// 改行文字かどうか。
		/// </summary>
		public bool BreakLine { get { return br; } }
		#endregion
	}
}
