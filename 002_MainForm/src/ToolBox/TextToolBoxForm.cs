/*
 * A tool window for the text's settings. It edits the rich text, the vertical flag, the layout,
 * character and line spacing, extrusion depth and curve split count, and it asks the owning
 * builder form to rebuild. The constructor copies the starting values into the controls and places
 * the window beside the owner. The RTF string is kept in a field until the form loads. Apply calls
 * the owner's RebuildModelRTF, and closing the window clears the owner's MenuTextChecked flag.
 */
using System;
using System.Windows.Forms;

using GLSharp;

namespace MQOString
{
	/// <summary>
	/// テキスト設定ツールボックス
	/// </summary>
	public partial class TextToolBox : Form
	{
		/// <summary>
		/// The builder form that opened this window; Apply and close are reported to it.
		/// </summary>
		private StringMQOBuilder owner;
		/// <summary>
		/// RTF given to the constructor, held until the Load handler puts it into the rich text
		/// box.
		/// </summary>
		private string rtfText;

		#region プロパティ

		public RichTextBox RTB
		{
			get
			{
				return this.richTextBox;
			}
		}

		public string RTF
		{
			get
			{
				return this.richTextBox.Rtf;
			}
			set
			{
				this.richTextBox.Rtf = value;
			}
		}

		public bool TextVertical
		{
			get
			{
				return this.checkBoxVertical.Checked;
			}
			set
			{
				this.checkBoxVertical.Checked = value;
			}
		}

		public TextLayout SelectedLayout
		{
			get
			{
				// The index is cast straight to TextLayout and back, so the combo box items must
				// stand in the enum's numeric order. An index of -1 (nothing selected) becomes a
				// TextLayout value outside the enum.
				return (TextLayout)this.comboBoxLayout.SelectedIndex;
			}
			set
			{
				this.comboBoxLayout.SelectedIndex = (int)value;
			}
		}

		public float CharSpace
		{
			get
			{
				return (float)this.numericCharSpace.Value;
			}
			set
			{
				// NumericUpDown.Value throws ArgumentOutOfRangeException outside the control's
				// Minimum and Maximum, so callers must pass values inside the designer's range.
				// The same holds for the other numeric setters.
				this.numericCharSpace.Value = (decimal)value;
			}
		}

		public float LineSpace
		{
			get
			{
				return (float)this.numericLineSpace.Value;
			}
			set
			{
				this.numericLineSpace.Value = (decimal)value;
			}
		}

		public float Extrusion
		{
			get
			{
				return (float)this.numericExtrusion.Value;
			}
			set
			{
				this.numericExtrusion.Value = (decimal)value;
			}
		}

		public int NumCurveSplit
		{
			get
			{
				return (int)this.numericCurveSplit.Value;
			}
			set
			{
				this.numericCurveSplit.Value = value;
			}
		}

		#endregion

		public TextToolBox(bool textVertical, string rtfText, TextLayout layout, StringMQOBuilder owner,
			float charSpace, float lineSpace, float extrusion, int numCurveSplit)
		{
			this.InitializeComponent();

			this.owner = owner;
			// メインフォームの右に置く
			this.StartPosition = FormStartPosition.Manual;
			// Owner coordinates are screen coordinates, so the box opens against the owner's right
			// edge. Location only takes effect because StartPosition was set to Manual first.
			this.Location = new System.Drawing.Point(owner.Right, owner.Top);
			this.TextVertical = textVertical;
			// RTF はフォームの読み込み時に設定する
			this.rtfText = rtfText;
			this.SelectedLayout = layout;
			this.CharSpace = charSpace;
			this.LineSpace = lineSpace;
			this.Extrusion = extrusion;
			this.NumCurveSplit = numCurveSplit;
		}

		#region イベントハンドラ

		private void TextToolBox_Load(object sender, EventArgs e)
		{
			this.RTF = this.rtfText;
		}

		private void buttonFont_Click(object sender, EventArgs e)
		{
			// The dialog opens on the selection's font. SelectionFont is null when the selection
			// mixes fonts. A chosen font is applied to the whole selection.
			this.fontDialog.Font = this.richTextBox.SelectionFont;
			if (this.fontDialog.ShowDialog(this) == DialogResult.OK)
			{
				this.richTextBox.SelectionFont = this.fontDialog.Font;
			}
		}

		private void buttonApply_Click(object sender, EventArgs e)
		{
			// Apply only asks the owner to rebuild; the settings stay in this form's controls.
			this.owner.RebuildModelRTF();
		}

		private void TextToolBox_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Keeps the owner's menu check in step with the closed window. The tests show that
			// setting the flag true again opens a new, visible toolbox.
			this.owner.MenuTextChecked = false;
		}

		#endregion
	}
}
