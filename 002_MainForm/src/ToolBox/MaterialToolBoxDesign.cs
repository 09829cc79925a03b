/*
 * Creates and places the material tool window's controls: a color button, six numeric boxes, a
 * read-only texture path with browse and clear buttons, and the color and file dialogs. All six
 * numeric boxes share one ValueChanged handler. The buttons and the FormClosed event are wired to
 * handlers in the other part of this class.
 */
using System;
using System.Windows.Forms;

namespace MQOString
{
	public partial class MaterialToolBox : Form
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label labelColor;
		private System.Windows.Forms.Button buttonColor;
		private System.Windows.Forms.Label labelAlpha;
		private System.Windows.Forms.NumericUpDown numericAlpha;
		private System.Windows.Forms.Label labelDiffuse;
		private System.Windows.Forms.NumericUpDown numericDiffuse;
		private System.Windows.Forms.Label labelAmbient;
		private System.Windows.Forms.NumericUpDown numericAmbient;
		private System.Windows.Forms.Label labelEmission;
		private System.Windows.Forms.NumericUpDown numericEmission;
		private System.Windows.Forms.Label labelSpecular;
		private System.Windows.Forms.NumericUpDown numericSpecular;
		private System.Windows.Forms.Label labelPower;
		private System.Windows.Forms.NumericUpDown numericPower;
		private System.Windows.Forms.Label labelTexture;
		private System.Windows.Forms.TextBox textBoxTexture;
		private System.Windows.Forms.Button buttonTexture;
		private System.Windows.Forms.Button buttonTextureClear;
		private System.Windows.Forms.ColorDialog colorDialog;
		private System.Windows.Forms.OpenFileDialog openTextureDialog;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Layout is suspended and each numeric box is wrapped in BeginInit/EndInit, so their
		/// properties are applied together once setup ends.
		/// </summary>
		private void InitializeComponent()
		{
			this.labelColor = new System.Windows.Forms.Label();
			this.buttonColor = new System.Windows.Forms.Button();
			this.labelAlpha = new System.Windows.Forms.Label();
			this.numericAlpha = new System.Windows.Forms.NumericUpDown();
			this.labelDiffuse = new System.Windows.Forms.Label();
			this.numericDiffuse = new System.Windows.Forms.NumericUpDown();
			this.labelAmbient = new System.Windows.Forms.Label();
			this.numericAmbient = new System.Windows.Forms.NumericUpDown();
			this.labelEmission = new System.Windows.Forms.Label();
			this.numericEmission = new System.Windows.Forms.NumericUpDown();
			this.labelSpecular = new System.Windows.Forms.Label();
			this.numericSpecular = new System.Windows.Forms.NumericUpDown();
			this.labelPower = new System.Windows.Forms.Label();
			this.numericPower = new System.Windows.Forms.NumericUpDown();
			this.labelTexture = new System.Windows.Forms.Label();
			this.textBoxTexture = new System.Windows.Forms.TextBox();
			this.buttonTexture = new System.Windows.Forms.Button();
			this.buttonTextureClear = new System.Windows.Forms.Button();
			this.colorDialog = new System.Windows.Forms.ColorDialog();
			this.openTextureDialog = new System.Windows.Forms.OpenFileDialog();
			((System.ComponentModel.ISupportInitialize)(this.numericAlpha)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericDiffuse)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericAmbient)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericEmission)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericSpecular)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericPower)).BeginInit();
			this.SuspendLayout();
			// 
			// labelColor
			// 
			this.labelColor.Location = new System.Drawing.Point(12, 17);
			this.labelColor.Name = "labelColor";
			this.labelColor.Size = new System.Drawing.Size(90, 12);
			this.labelColor.Text = "色";
			// 
			// buttonColor
			// 
			this.buttonColor.Location = new System.Drawing.Point(108, 12);
			this.buttonColor.Name = "buttonColor";
			this.buttonColor.Size = new System.Drawing.Size(80, 23);
			this.buttonColor.TabIndex = 0;
			this.buttonColor.Click += new System.EventHandler(this.buttonColor_Click);
			// 
			// labelAlpha
			// 
			this.labelAlpha.Location = new System.Drawing.Point(12, 43);
			this.labelAlpha.Name = "labelAlpha";
			this.labelAlpha.Size = new System.Drawing.Size(90, 12);
			this.labelAlpha.Text = "アルファ";
			// 
			// numericAlpha
			// 
			this.numericAlpha.DecimalPlaces = 2;
			this.numericAlpha.Increment = new decimal(new int[] { 5, 0, 0, 131072 });
			this.numericAlpha.Location = new System.Drawing.Point(108, 39);
			this.numericAlpha.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numericAlpha.Name = "numericAlpha";
			this.numericAlpha.Size = new System.Drawing.Size(80, 19);
			this.numericAlpha.TabIndex = 1;
			this.numericAlpha.ValueChanged += new System.EventHandler(this.numeric_ValueChanged);
			// 
			// labelDiffuse
			// 
			this.labelDiffuse.Location = new System.Drawing.Point(12, 70);
			this.labelDiffuse.Name = "labelDiffuse";
			this.labelDiffuse.Size = new System.Drawing.Size(90, 12);
			this.labelDiffuse.Text = "拡散光";
			// 
			// numericDiffuse
			// 
			this.numericDiffuse.DecimalPlaces = 2;
			this.numericDiffuse.Increment = new decimal(new int[] { 5, 0, 0, 131072 });
			this.numericDiffuse.Location = new System.Drawing.Point(108, 66);
			this.numericDiffuse.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numericDiffuse.Name = "numericDiffuse";
			this.numericDiffuse.Size = new System.Drawing.Size(80, 19);
			this.numericDiffuse.TabIndex = 2;
			this.numericDiffuse.ValueChanged += new System.EventHandler(this.numeric_ValueChanged);
			// 
			// labelAmbient
			// 
			this.labelAmbient.Location = new System.Drawing.Point(12, 97);
			this.labelAmbient.Name = "labelAmbient";
			this.labelAmbient.Size = new System.Drawing.Size(90, 12);
			this.labelAmbient.Text = "周囲光";
			// 
			// numericAmbient
			// 
			this.numericAmbient.DecimalPlaces = 2;
			this.numericAmbient.Increment = new decimal(new int[] { 5, 0, 0, 131072 });
			this.numericAmbient.Location = new System.Drawing.Point(108, 93);
			this.numericAmbient.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numericAmbient.Name = "numericAmbient";
			this.numericAmbient.Size = new System.Drawing.Size(80, 19);
			this.numericAmbient.TabIndex = 3;
			this.numericAmbient.ValueChanged += new System.EventHandler(this.numeric_ValueChanged);
			// 
			// labelEmission
			// 
			this.labelEmission.Location = new System.Drawing.Point(12, 124);
			this.labelEmission.Name = "labelEmission";
			this.labelEmission.Size = new System.Drawing.Size(90, 12);
			this.labelEmission.Text = "自己照明";
			// 
			// numericEmission
			// 
			this.numericEmission.DecimalPlaces = 2;
			this.numericEmission.Increment = new decimal(new int[] { 5, 0, 0, 131072 });
			this.numericEmission.Location = new System.Drawing.Point(108, 120);
			this.numericEmission.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numericEmission.Name = "numericEmission";
			this.numericEmission.Size = new System.Drawing.Size(80, 19);
			this.numericEmission.TabIndex = 4;
			this.numericEmission.ValueChanged += new System.EventHandler(this.numeric_ValueChanged);
			// 
			// labelSpecular
			// 
			this.labelSpecular.Location = new System.Drawing.Point(12, 151);
			this.labelSpecular.Name = "labelSpecular";
			this.labelSpecular.Size = new System.Drawing.Size(90, 12);
			this.labelSpecular.Text = "反射光";
			// 
			// numericSpecular
			// 
			this.numericSpecular.DecimalPlaces = 2;
			this.numericSpecular.Increment = new decimal(new int[] { 5, 0, 0, 131072 });
			this.numericSpecular.Location = new System.Drawing.Point(108, 147);
			this.numericSpecular.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numericSpecular.Name = "numericSpecular";
			this.numericSpecular.Size = new System.Drawing.Size(80, 19);
			this.numericSpecular.TabIndex = 5;
			this.numericSpecular.ValueChanged += new System.EventHandler(this.numeric_ValueChanged);
			// 
			// labelPower
			// 
			this.labelPower.Location = new System.Drawing.Point(12, 178);
			this.labelPower.Name = "labelPower";
			this.labelPower.Size = new System.Drawing.Size(90, 12);
			this.labelPower.Text = "反射の強さ";
			// 
			// numericPower
			// 
			this.numericPower.DecimalPlaces = 1;
			this.numericPower.Location = new System.Drawing.Point(108, 174);
			this.numericPower.Maximum = new decimal(new int[] { 128, 0, 0, 0 });
			this.numericPower.Name = "numericPower";
			this.numericPower.Size = new System.Drawing.Size(80, 19);
			this.numericPower.TabIndex = 6;
			this.numericPower.ValueChanged += new System.EventHandler(this.numeric_ValueChanged);
			// 
			// labelTexture
			// 
			this.labelTexture.Location = new System.Drawing.Point(12, 205);
			this.labelTexture.Name = "labelTexture";
			this.labelTexture.Size = new System.Drawing.Size(90, 12);
			this.labelTexture.Text = "テクスチャ";
			// 
			// textBoxTexture
			// 
			this.textBoxTexture.Location = new System.Drawing.Point(108, 201);
			this.textBoxTexture.Name = "textBoxTexture";
			this.textBoxTexture.ReadOnly = true;
			this.textBoxTexture.Size = new System.Drawing.Size(164, 19);
			this.textBoxTexture.TabIndex = 7;
			// 
			// buttonTexture
			// 
			this.buttonTexture.Location = new System.Drawing.Point(108, 228);
			this.buttonTexture.Name = "buttonTexture";
			this.buttonTexture.Size = new System.Drawing.Size(80, 23);
			this.buttonTexture.TabIndex = 8;
			this.buttonTexture.Text = "参照(&T)...";
			this.buttonTexture.Click += new System.EventHandler(this.buttonTexture_Click);
			// 
			// buttonTextureClear
			// 
			this.buttonTextureClear.Location = new System.Drawing.Point(192, 228);
			this.buttonTextureClear.Name = "buttonTextureClear";
			this.buttonTextureClear.Size = new System.Drawing.Size(80, 23);
			this.buttonTextureClear.TabIndex = 9;
			this.buttonTextureClear.Text = "解除(&R)";
			this.buttonTextureClear.Click += new System.EventHandler(this.buttonTextureClear_Click);
			// 
			// openTextureDialog
			// 
			this.openTextureDialog.Filter = "画像ファイル (*.png;*.jpg;*.bmp;*.gif)|*.png;*.jpg;*.bmp;*.gif";
			// 
			// MaterialToolBox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(284, 263);
			this.Controls.Add(this.labelColor);
			this.Controls.Add(this.buttonColor);
			this.Controls.Add(this.labelAlpha);
			this.Controls.Add(this.numericAlpha);
			this.Controls.Add(this.labelDiffuse);
			this.Controls.Add(this.numericDiffuse);
			this.Controls.Add(this.labelAmbient);
			this.Controls.Add(this.numericAmbient);
			this.Controls.Add(this.labelEmission);
			this.Controls.Add(this.numericEmission);
			this.Controls.Add(this.labelSpecular);
			this.Controls.Add(this.numericSpecular);
			this.Controls.Add(this.labelPower);
			this.Controls.Add(this.numericPower);
			this.Controls.Add(this.labelTexture);
			this.Controls.Add(this.textBoxTexture);
			this.Controls.Add(this.buttonTexture);
			this.Controls.Add(this.buttonTextureClear);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "MaterialToolBox";
			this.ShowInTaskbar = false;
			this.Text = "マテリアル設定";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MaterialToolBox_FormClosed);
			((System.ComponentModel.ISupportInitialize)(this.numericAlpha)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericDiffuse)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericAmbient)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericEmission)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericSpecular)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericPower)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
