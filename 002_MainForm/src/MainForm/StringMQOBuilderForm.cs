/*
 * Runs the main window. At start-up it places the camera and light, loads a document from the
 * command line or the init file, opens the text and material tool windows, and builds the 3D text
 * model. The settings live in the form's fields, and the tool windows edit them: GetValuesFrom*
 * copy an open tool window into the fields, SetValuesTo* copy the fields back, and RebuildModelRTF
 * pulls from the tool windows and then turns the RTF into one model child per character. The menu
 * handlers save and load documents through FileIO, export MQO files, capture the view as an image
 * and toggle view options.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

using GLSharp;
using IXLEZA;

namespace MQOString
{
	public partial class StringMQOBuilder : Form
	{
		#region フィールド

		/// ツールボックス
		private TextToolBox ttb;
		private MaterialToolBox mtb;

		/// RichTextBox
		private RichTextBox rtb = new RichTextBox();

		/// 必要情報
		// 必須（テキストモデル生成時に使用するパラメータ）
		private float baseCharSize = 50;
		/// <summary>
		/// Together with baseCharSize this maps a font size to a model size: 50 × fontSize / 12, so
		/// 12 pt gives 50 and 15 pt gives 62.5.
		/// </summary>
		private float defaultFontSize = 12;
		/// <summary>
		/// The document text as RTF. It is the copy that is saved and rebuilt from, and it is
		/// refreshed from the text tool window whenever that window is open.
		/// </summary>
		private string rtfText = "";

		// オプション（テキストモデル生成時に使用するパラメータ）
		private Material material = new Material("material", Color.MediumBlue, 0.8f);
		/// <summary>
		/// Extrusion and numCurveSplit are passed unchanged to TextModel.AddText for every
		/// character.
		/// </summary>
		private float extrusion = 50;
		private int numCurveSplit = 4;

		// オプション
		private bool showWireFrame;

		// テキストモデルレイアウトオプション
		private TextLayout layout;
		public bool textVertical;
		private float charSpace;
		private float lineSpace;

		#endregion

		#region プロパティ

		/// <summary>
		/// Setting this raises CheckedChanged when the value changes, so it opens or closes the
		/// text tool window as a side effect.
		/// </summary>
		public bool MenuTextChecked
		{
			get
			{
				return this.menuItem_Text.Checked;
			}
			set
			{
				this.menuItem_Text.Checked = value;
			}
		}

		/// <summary>
		/// The material item reacts to Click, not CheckedChanged, so setting this only changes the
		/// check mark and does not open or close the tool window.
		/// </summary>
		public bool MenuMaterialChecked
		{
			get
			{
				return this.menuItem_Material.Checked;
			}
			set
			{
				this.menuItem_Material.Checked = value;
			}
		}

		#endregion

		/// <summary>
		/// The form is shown before any load, so RebuildModelRTF, which reads
		/// modelView.context.HDC, runs once the window and its view exist.
		/// </summary>
		public StringMQOBuilder(string[] args)
		{
			this.InitializeComponent();

			// カメラ位置調整
			this.modelView.cam.TranslateWithCenterOnView(-10, 0, 0);

			// 光源の初期位置
			this.modelView.light0.direction = new float[] { -0.1f, 0.1f, -1.0f };

			this.Show();

			bool isLoaded = false;

			// コマンドライン引数でファイルが渡された場合
			if (args != null && args.Length > 0)
			{
				// ファイルを結合
				string buf = args[0];
				// Rejoins a path that was split on spaces, stopping as soon as the joined text
				// names an existing file. For example, args "My" and "Doc.smbd" give "My
				// Doc.smbd".
				for (int i = 1; i < args.Length; ++i)
				{
					if (File.Exists(buf))
					{
						break;
					}
					buf = buf + " " + args[i];
				}

				// The extension comparison is case-sensitive, so only ".smbd" qualifies. When
				// arguments are given, the init file is not tried even if the argument is
				// rejected.
				if (File.Exists(buf) && Path.GetExtension(buf) == ".smbd")
				{
					try
					{
						StringMQOBuilder.FileIO.Load(this, buf);
						// The tool windows do not exist yet, so GetValuesFromTextToolBox returns
						// early and the rebuild uses the values just loaded into the fields.
						this.RebuildModelRTF();
						isLoaded = true;
					}
					catch (Exception e)
					{
						MessageBox.Show(this, @"ファイルの読み込みに失敗しました。" + "\r\n" + e.Message, "String MQObject Builder");
					}
				}
			}
			// 初期化ファイルが存在する場合（コマンドライン引数でファイルが渡されていない場合）
			else if (File.Exists(StringMQOBuilder.InitFileName))
			{
				try
				{
					StringMQOBuilder.FileIO.Load(this, InitFileName);
					this.RebuildModelRTF();
					isLoaded = true;
				}
				catch (Exception e)
				{
					MessageBox.Show(this, @"初期設定ファイルの読み込みに失敗しました。" + "\r\n" + e.Message, "String MQObject Builder");
				}
			}

			// ToolBox 生成
			this.ttb = new TextToolBox(
				this.textVertical,
				this.rtfText,
				this.layout,
				this,
				this.charSpace,
				this.lineSpace,
				this.extrusion,
				this.numCurveSplit);
			// The tool windows are created after loading so that they open with the loaded values.
			// Being owned forms, they stay above the main window and close with it.
			this.AddOwnedForm(this.ttb);
			this.ttb.Show();

			this.mtb = new MaterialToolBox(this.material, this);
			this.AddOwnedForm(this.mtb);
			this.mtb.Show();

			// どのファイルも読み込まれなかった場合はデフォルトRTF設定
			if (!isLoaded)
			{
				// RichTextBox stores each line break as one character, so index 0 is S, 8 is M and
				// 14 is B. Those three get 15 pt bold, and "QO" at index 9 stays 12 pt.
				// RebuildModelRTF then reads this text back through the tool window.
				this.ttb.RTB.Font = new Font("Times", 12, FontStyle.Regular);
				this.ttb.RTB.Text = "String\r\n MQO\r\n  Builder";
				this.ttb.RTB.Select(0, 1);
				this.ttb.RTB.SelectionFont = new Font("Times", 15, FontStyle.Bold);
				this.ttb.RTB.Select(8, 1);
				this.ttb.RTB.SelectionFont = new Font("Times", 15, FontStyle.Bold);
				this.ttb.RTB.Select(9, 2);
				this.ttb.RTB.SelectionFont = new Font("Times", 12, FontStyle.Regular);
				this.ttb.RTB.Select(14, 1);
				this.ttb.RTB.SelectionFont = new Font("Times", 15, FontStyle.Bold);
				this.ttb.RTB.DeselectAll();
				this.RebuildModelRTF();
			}

			// フォーカスをメインフォームへ
			this.Focus();
		}

		#region イベントハンドラ

		/// <summary>
		/// A closed tool window reports Created as false and cannot be shown again, so a new one is
		/// built from the fields. Values are copied into the fields before closing, so closing
		/// loses no edits.
		/// </summary>
		private void menuItem_Text_CheckedChanged(object sender, EventArgs e)
		{
			if (this.menuItem_Text.Checked)
			{
				if (!this.ttb.Created)
				{
					this.RemoveOwnedForm(this.ttb);
					this.ttb = new TextToolBox(
						this.textVertical,
						this.rtfText,
						this.layout,
						this,
						this.charSpace,
						this.lineSpace,
						this.extrusion,
						this.numCurveSplit);
					this.AddOwnedForm(this.ttb);
				}
				this.ttb.Show();

				return;
			}

			this.GetValuesFromTextToolBox();
			this.ttb.Close();
		}

		/// <summary>
		/// Follows the same reopen and close pattern as the text tool window, rebuilding a closed
		/// window from the form's material.
		/// </summary>
		private void menuItem_Material_Click(object sender, EventArgs e)
		{
			if (this.menuItem_Material.Checked)
			{
				if (!this.mtb.Created)
				{
					this.RemoveOwnedForm(this.mtb);
					this.mtb = new MaterialToolBox(this.material, this);
					this.AddOwnedForm(this.mtb);
				}

				this.mtb.Show();
				return;
			}

			this.GetValuesFromMaterialToolBox();
			this.mtb.Close();
		}

		private void menuItemSaveMQO_Click(object sender, EventArgs e)
		{
			if (this.saveMQODialog.ShowDialog() == DialogResult.OK)
			{
				// Nothing is exported when no model has been built yet. Export errors are shown
				// rather than thrown.
				if (this.modelView.outlineFontModel != null)
				{
					try
					{
						this.modelView.outlineFontModel.SaveAsMQOFile(saveMQODialog.FileName, 1, false);
					}
					catch (Exception ex)
					{
						MessageBox.Show(this, ex.Message);
					}
				}
			}
		}

		private void menuItemCapture_Click(object sender, EventArgs e)
		{
			// The name is cleared so that the dialog opens empty each time.
			this.saveImageDialog.FileName = "";
			if (this.saveImageDialog.ShowDialog() == DialogResult.OK)
			{
				try
				{
					ImageFormat saveFormat = ImageFormat.Png;
					bool delAlphaValues = true;
					// FilterIndex is 1-based in the filter's order: PNG, JPG, BMP, GIF. Only PNG
					// offers to keep alpha; the other formats are always captured with alpha
					// removed.
					switch (this.saveImageDialog.FilterIndex)
					{
						case 1:
							if (MessageBox.Show(this, "アルファ値を有効にしますか？\r\n有効にすると、背景が透明になり、オブジェクトも半透明に描かれます。", "PNG画像オプション", MessageBoxButtons.YesNo) == DialogResult.Yes)
							{
								delAlphaValues = false;
							}
							saveFormat = ImageFormat.Png;
							break;
						case 2:
							saveFormat = ImageFormat.Jpeg;
							break;
						case 3:
							saveFormat = ImageFormat.Bmp;
							break;
						case 4:
							saveFormat = ImageFormat.Gif;
							break;
					}
					using (Bitmap image = this.modelView.CaptureBackBuffer(delAlphaValues))
					{
						image.Save(this.saveImageDialog.FileName, saveFormat);
					}
				}
				catch (Exception ex)
				{
					MessageBox.Show(this, ex.Message);
				}
			}
		}

		private void menuItemBackColor_Click(object sender, EventArgs e)
		{
			float[] bgColor = this.modelView.ClearColor;
			// Each 0–1 component is scaled to 0–255 and truncated, so 0.5 becomes 127. On OK the
			// dialog's bytes are divided back, so 127 becomes about 0.498. The view is redrawn
			// even if the dialog is cancelled.
			this.backColorDialog.Color = Color.FromArgb((int)(bgColor[3] * 255f), (int)(bgColor[0] * 255f), (int)(bgColor[1] * 255f), (int)(bgColor[2] * 255f));

			if (this.backColorDialog.ShowDialog() == DialogResult.OK)
			{
				bgColor[0] = this.backColorDialog.Color.R / 255f;
				bgColor[1] = this.backColorDialog.Color.G / 255f;
				bgColor[2] = this.backColorDialog.Color.B / 255f;
				bgColor[3] = this.backColorDialog.Color.A / 255f;

				this.modelView.ClearColor = bgColor;
			}

			this.modelView.Draw();
		}

		private void menuItemQuit_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void menuItemResetView_Click(object sender, EventArgs e)
		{
			// カメラ位置
			this.modelView.cam.LookAt(this.modelView.camDefaultPos, this.modelView.camDefaultCenter, this.modelView.camDefaultUp);

			// ライト位置
			this.modelView.light0.direction[0] = 0f;
			this.modelView.light0.direction[1] = 0f;
			this.modelView.light0.direction[2] = -1f;

			this.modelView.Draw();
		}

		private void menuItemWireFrame_Click(object sender, EventArgs e)
		{
			// With CheckOnClick the item toggles its check before Click fires, so this reads the
			// new state. The value is stored so that RebuildModelRTF applies it to later models.
			this.showWireFrame = this.menuItemWireFrame.Checked;

			if (this.modelView.outlineFontModel != null)
			{
				this.modelView.outlineFontModel.SetShowWireFrameWithChildren(this.showWireFrame);
			}

			this.modelView.Draw();
		}

		private void menuItemSave_Click(object sender, EventArgs e)
		{
			if (this.saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				try
				{
					StringMQOBuilder.FileIO.Save(this, this.saveFileDialog.FileName);
				}
				catch (Exception ex)
				{
					MessageBox.Show(this, @"ファイルの書き込みに失敗しました。" + "\r\n" + ex.Message, "エラー");
				}
			}
		}

		private void menuItemLoad_Click(object sender, EventArgs e)
		{
			if (this.openFileDialog.ShowDialog() == DialogResult.OK)
			{
				try
				{
					// The loaded fields are pushed into any open tool windows first. Without this,
					// RebuildModelRTF would read the old tool-window values back over the loaded
					// ones.
					StringMQOBuilder.FileIO.Load(this, openFileDialog.FileName);
					this.SetValuesToToolBoxes();
					this.RebuildModelRTF();
				}
				catch (FileNotFoundException ex)
				{
					MessageBox.Show(this, "指定されたファイルが見つかりません。 ： " + ex.FileName, "エラー");
				}
				catch (Exception ex)
				{
					MessageBox.Show(this, @"ファイルの読み込みに失敗しました。" + "\r\n" + ex.Message, "エラー");
				}
			}
		}

		#endregion

		#region メソッド

		/// <summary>
		/// Reads the tool windows first, so while the text tool window is open its values override
		/// the fields. The RTF is then parsed by the hidden RichTextBox, and each character becomes
		/// a child of a new TextModel that replaces the previous one. Characters are sized by font
		/// size, laid out, stripped of line breaks and spaces, and the model is centred and
		/// redrawn.
		/// </summary>
		public void RebuildModelRTF()
		{
			#region ツールボックスから設定値を更新
			this.GetValuesFromToolBoxes();
			#endregion

			#region textModelを再生成
			// RichTextBox にrtf をセット
			this.rtb.Rtf = rtfText;

			this.modelView.outlineFontModel = new TextModel(modelView.context.HDC, layout, textVertical, charSpace, lineSpace, new Position(), "");
			int rtbLen = this.rtb.TextLength;
			// Each character is selected on its own to read its font. A 15 pt character is built
			// at 50 × 15 / 12 = 62.5.
			for (int i = 0; i < rtbLen; ++i)
			{
				// 選択文字列を１文字に変更
				this.rtb.Select(i, 1);

				// フォントの情報を取得
				Font font = this.rtb.SelectionFont;

				// テキストモデルを作る
				this.modelView.outlineFontModel.AddText(this.rtb.SelectedText, font, this.baseCharSize * font.Size / this.defaultFontSize, this.extrusion, this.numCurveSplit, this.material);
			}

			// 改行を取得するためにレイアウト実行
			this.modelView.outlineFontModel.LayOut();

			// 配置確定後、改行部分を削除
			for (int i = 0; i < this.modelView.outlineFontModel.Children.Count; ++i)
			{
				TextModel temp = (TextModel)this.modelView.outlineFontModel.Children[i];
				if (temp.BreakLine || temp.Character == ' ')
				{
					this.modelView.outlineFontModel.RemoveChild(this.modelView.outlineFontModel.Children[i]);
					// Removing a child shifts the later children down by one, so i is stepped back
					// to examine the new child at the same index.
					--i;
				}
			}

			// The wire-frame flag is applied again because the model was just recreated.
			this.modelView.outlineFontModel.SetOptionsWithChildren(true, GL.ShadingModel.SMOOTH, false);
			this.modelView.outlineFontModel.SetShowWireFrameWithChildren(this.showWireFrame);

			this.AdjustModelPos(this.modelView.outlineFontModel);

			this.modelView.Draw();
			#endregion
		}

		public void RefreshModelView()
		{
			this.modelView.Draw();
		}

		/// <summary>
		/// ディスプレイリストを再生成
		/// </summary>
		public void ReGenModelDisplayList()
		{
			// Nothing happens until a model has been built.
			if (this.modelView.outlineFontModel != null)
			{
				this.modelView.outlineFontModel.ReGenListWithChildren();
			}
		}

		/// <summary>
		/// モデルを画面中央に配置
		/// </summary>
		/// <param name="txtMdl"></param>
		private void AdjustModelPos(TextModel txtMdl)
		{
			// モデルの重心をめいっぱい原点上に描画されるように再配置
			txtMdl.position.TranslateOnWorld(
				-txtMdl.Metrics.blackBoxX / 2,
				-txtMdl.Metrics.blackBoxY / 2,
				txtMdl.Metrics.blackBoxZ / 2
			);
		}

		/// <summary>
		/// 各ツールボックスから設定を適用する。
		/// </summary>
		private void GetValuesFromTextToolBox()
		{
			// A closed or never-created window leaves the fields as they are, so they keep the
			// values copied in when it was closed.
			if (this.ttb == null || !this.ttb.Created)
			{
				return;
			}

			this.textVertical = this.ttb.TextVertical;
			this.layout = this.ttb.SelectedLayout;
			this.charSpace = this.ttb.CharSpace;
			this.lineSpace = this.ttb.LineSpace;
			this.extrusion = this.ttb.Extrusion;
			this.numCurveSplit = this.ttb.NumCurveSplit;
			this.rtfText = this.ttb.RTF;
		}

		private void SetValuesToTextToolBox()
		{
			// すでに閉じてあるなら操作しなくていい
			if (this.ttb == null || !this.ttb.Created)
			{
				return;
			}

			ttb.TextVertical = this.textVertical;
			ttb.SelectedLayout = this.layout;
			ttb.CharSpace = this.charSpace;
			ttb.LineSpace = this.lineSpace;
			ttb.Extrusion = this.extrusion;
			ttb.NumCurveSplit = this.numCurveSplit;
			ttb.RTF = this.rtfText;
		}

		private void GetValuesFromMaterialToolBox()
		{
			// すでに閉じてあるなら操作しなくていい
			if (this.mtb == null || !this.mtb.Created)
			{
				return;
			}
		}

		private void SetValuesToMaterialToolBox()
		{
			// すでに閉じてあるなら操作しなくていい
			if (this.mtb == null || !this.mtb.Created)
			{
				return;
			}

			// The tool window is given the form's material object.
			mtb.Material = this.material;
		}

		private void GetValuesFromToolBoxes()
		{
			this.GetValuesFromTextToolBox();
			this.GetValuesFromMaterialToolBox();
		}

		private void SetValuesToToolBoxes()
		{
			this.SetValuesToTextToolBox();
			this.SetValuesToMaterialToolBox();
		}

		#endregion
		#region ヘルプメニュー

		private void menuItemVersion_Click(object sender, EventArgs e)
		{
			MessageBox.Show("作成 : 2006 - 2007 pelbefen\r\n\r\nVersion : " + Application.ProductVersion, "String MQObject Builder");
		}

		private void menuItemHelp_Click(object sender, EventArgs e)
		{
			string path = Path.Combine(Application.StartupPath, StringMQOBuilder.HelpFileName);
			// Opens the file with its shell association. If the file is missing, the command does
			// nothing.
			if (File.Exists(path))
			{
				try
				{
					System.Diagnostics.Process.Start(path);
				}
				catch (Exception ex)
				{
					MessageBox.Show(this, ex.Message);
				}
			}
		}

		#endregion
	}
}
