/*
 * Creates and places the text settings tool window: a rich text box, a font button, a layout list
 * with a vertical-writing check, four numeric boxes and an Apply button. Only the font and apply
 * buttons and the form's Load and FormClosed events get handlers.
 */
using System;
using System.Windows.Forms;

namespace MQOString
{
	public partial class TextToolBox : Form
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.RichTextBox richTextBox;
		private System.Windows.Forms.Button buttonFont;
		private System.Windows.Forms.Label labelLayout;
		private System.Windows.Forms.ComboBox comboBoxLayout;
		private System.Windows.Forms.CheckBox checkBoxVertical;
		private System.Windows.Forms.Label labelCharSpace;
		private System.Windows.Forms.NumericUpDown numericCharSpace;
		private System.Windows.Forms.Label labelLineSpace;
		private System.Windows.Forms.NumericUpDown numericLineSpace;
		private System.Windows.Forms.Label labelExtrusion;
		private System.Windows.Forms.NumericUpDown numericExtrusion;
		private System.Windows.Forms.Label labelCurveSplit;
		private System.Windows.Forms.NumericUpDown numericCurveSplit;
		private System.Windows.Forms.Button buttonApply;
		private System.Windows.Forms.FontDialog fontDialog;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The text box is anchored on all sides and grows with the sizable window, while the other
		/// controls are anchored to the bottom so they stay below it.
		/// </summary>
		private void InitializeComponent()
		{
			this.richTextBox = new System.Windows.Forms.RichTextBox();
			this.buttonFont = new System.Windows.Forms.Button();
			this.labelLayout = new System.Windows.Forms.Label();
			this.comboBoxLayout = new System.Windows.Forms.ComboBox();
			this.checkBoxVertical = new System.Windows.Forms.CheckBox();
			this.labelCharSpace = new System.Windows.Forms.Label();
			this.numericCharSpace = new System.Windows.Forms.NumericUpDown();
			this.labelLineSpace = new System.Windows.Forms.Label();
			this.numericLineSpace = new System.Windows.Forms.NumericUpDown();
			this.labelExtrusion = new System.Windows.Forms.Label();
			this.numericExtrusion = new System.Windows.Forms.NumericUpDown();
			this.labelCurveSplit = new System.Windows.Forms.Label();
			this.numericCurveSplit = new System.Windows.Forms.NumericUpDown();
			this.buttonApply = new System.Windows.Forms.Button();
			this.fontDialog = new System.Windows.Forms.FontDialog();
			((System.ComponentModel.ISupportInitialize)(this.numericCharSpace)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericLineSpace)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericExtrusion)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericCurveSplit)).BeginInit();
			this.SuspendLayout();
			// 
			// richTextBox
			// 
			this.richTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.richTextBox.Location = new System.Drawing.Point(12, 12);
			this.richTextBox.Name = "richTextBox";
			this.richTextBox.Size = new System.Drawing.Size(260, 120);
			this.richTextBox.TabIndex = 0;
			// 
			// buttonFont
			// 
			this.buttonFont.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonFont.Location = new System.Drawing.Point(12, 138);
			this.buttonFont.Name = "buttonFont";
			this.buttonFont.Size = new System.Drawing.Size(100, 23);
			this.buttonFont.TabIndex = 1;
			this.buttonFont.Text = "フォント(&F)...";
			this.buttonFont.Click += new System.EventHandler(this.buttonFont_Click);
			// 
			// labelLayout
			// 
			this.labelLayout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.labelLayout.Location = new System.Drawing.Point(12, 172);
			this.labelLayout.Name = "labelLayout";
			this.labelLayout.Size = new System.Drawing.Size(100, 12);
			this.labelLayout.Text = "レイアウト";
			// 
			// comboBoxLayout
			// 
			this.comboBoxLayout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.comboBoxLayout.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxLayout.Items.AddRange(new object[] {
				"左揃え",
				"中央揃え",
				"右揃え",
				"一行"});
			this.comboBoxLayout.Location = new System.Drawing.Point(118, 168);
			this.comboBoxLayout.Name = "comboBoxLayout";
			this.comboBoxLayout.Size = new System.Drawing.Size(80, 20);
			this.comboBoxLayout.TabIndex = 2;
			// 
			// checkBoxVertical
			// 
			this.checkBoxVertical.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.checkBoxVertical.Location = new System.Drawing.Point(204, 168);
			this.checkBoxVertical.Name = "checkBoxVertical";
			this.checkBoxVertical.Size = new System.Drawing.Size(68, 20);
			this.checkBoxVertical.TabIndex = 3;
			this.checkBoxVertical.Text = "縦書き(&V)";
			// 
			// labelCharSpace
			// 
			this.labelCharSpace.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.labelCharSpace.Location = new System.Drawing.Point(12, 198);
			this.labelCharSpace.Name = "labelCharSpace";
			this.labelCharSpace.Size = new System.Drawing.Size(100, 12);
			this.labelCharSpace.Text = "文字間隔";
			// 
			// numericCharSpace
			// 
			this.numericCharSpace.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.numericCharSpace.DecimalPlaces = 2;
			this.numericCharSpace.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			this.numericCharSpace.Location = new System.Drawing.Point(118, 194);
			this.numericCharSpace.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
			this.numericCharSpace.Minimum = new decimal(new int[] { 10, 0, 0, -2147483648 });
			this.numericCharSpace.Name = "numericCharSpace";
			this.numericCharSpace.Size = new System.Drawing.Size(80, 19);
			this.numericCharSpace.TabIndex = 4;
			// 
			// labelLineSpace
			// 
			this.labelLineSpace.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.labelLineSpace.Location = new System.Drawing.Point(12, 223);
			this.labelLineSpace.Name = "labelLineSpace";
			this.labelLineSpace.Size = new System.Drawing.Size(100, 12);
			this.labelLineSpace.Text = "行間隔";
			// 
			// numericLineSpace
			// 
			this.numericLineSpace.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.numericLineSpace.DecimalPlaces = 2;
			this.numericLineSpace.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			this.numericLineSpace.Location = new System.Drawing.Point(118, 219);
			this.numericLineSpace.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
			this.numericLineSpace.Minimum = new decimal(new int[] { 10, 0, 0, -2147483648 });
			this.numericLineSpace.Name = "numericLineSpace";
			this.numericLineSpace.Size = new System.Drawing.Size(80, 19);
			this.numericLineSpace.TabIndex = 5;
			// 
			// labelExtrusion
			// 
			this.labelExtrusion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.labelExtrusion.Location = new System.Drawing.Point(12, 248);
			this.labelExtrusion.Name = "labelExtrusion";
			this.labelExtrusion.Size = new System.Drawing.Size(100, 12);
			this.labelExtrusion.Text = "厚み";
			// 
			// numericExtrusion
			// 
			this.numericExtrusion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.numericExtrusion.DecimalPlaces = 1;
			this.numericExtrusion.Location = new System.Drawing.Point(118, 244);
			this.numericExtrusion.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
			this.numericExtrusion.Name = "numericExtrusion";
			this.numericExtrusion.Size = new System.Drawing.Size(80, 19);
			this.numericExtrusion.TabIndex = 6;
			// 
			// labelCurveSplit
			// 
			this.labelCurveSplit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.labelCurveSplit.Location = new System.Drawing.Point(12, 273);
			this.labelCurveSplit.Name = "labelCurveSplit";
			this.labelCurveSplit.Size = new System.Drawing.Size(100, 12);
			this.labelCurveSplit.Text = "曲線の分割数";
			// 
			// numericCurveSplit
			// 
			this.numericCurveSplit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.numericCurveSplit.Location = new System.Drawing.Point(118, 269);
			this.numericCurveSplit.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
			this.numericCurveSplit.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numericCurveSplit.Name = "numericCurveSplit";
			this.numericCurveSplit.Size = new System.Drawing.Size(80, 19);
			this.numericCurveSplit.TabIndex = 7;
			this.numericCurveSplit.Value = new decimal(new int[] { 1, 0, 0, 0 });
			// 
			// buttonApply
			// 
			this.buttonApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonApply.Location = new System.Drawing.Point(197, 297);
			this.buttonApply.Name = "buttonApply";
			this.buttonApply.Size = new System.Drawing.Size(75, 23);
			this.buttonApply.TabIndex = 8;
			this.buttonApply.Text = "適用(&A)";
			this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
			// 
			// TextToolBox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(284, 332);
			this.Controls.Add(this.richTextBox);
			this.Controls.Add(this.buttonFont);
			this.Controls.Add(this.labelLayout);
			this.Controls.Add(this.comboBoxLayout);
			this.Controls.Add(this.checkBoxVertical);
			this.Controls.Add(this.labelCharSpace);
			this.Controls.Add(this.numericCharSpace);
			this.Controls.Add(this.labelLineSpace);
			this.Controls.Add(this.numericLineSpace);
			this.Controls.Add(this.labelExtrusion);
			this.Controls.Add(this.numericExtrusion);
			this.Controls.Add(this.labelCurveSplit);
			this.Controls.Add(this.numericCurveSplit);
			this.Controls.Add(this.buttonApply);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "TextToolBox";
			this.ShowInTaskbar = false;
			this.Text = "テキスト設定";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.TextToolBox_FormClosed);
			this.Load += new System.EventHandler(this.TextToolBox_Load);
			((System.ComponentModel.ISupportInitialize)(this.numericCharSpace)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericLineSpace)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericExtrusion)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericCurveSplit)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
