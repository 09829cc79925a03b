/*
 * Edits the owner's current Material object in place and asks the owner to rebuild and redraw the
 * model after each change. The Material setter copies the values into the controls while a flag is
 * raised, so the ValueChanged events those assignments fire do not write half-loaded values back.
 * The color, numeric, texture and clear actions each update the material and then call
 * RefreshModel. Closing the window clears the owner's menu check.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using GLSharp;

namespace MQOString
{
	/// <summary>
	/// マテリアル設定ツールボックス（メインフォームのマテリアルを直接編集します）
	/// </summary>
	public partial class MaterialToolBox : Form
	{
		private StringMQOBuilder owner;
		private Material material;

		/// マテリアルの値をコントロールに表示している間は編集しない
		private bool showingMaterial;

		#region プロパティ

		public Material Material
		{
			get
			{
				return this.material;
			}
			set
			{
				this.material = value;

				this.showingMaterial = true;
				// Color components are read as 0..1 and scaled by 255 with truncation, so 0.5
				// becomes 127; a component above 1 makes FromArgb throw.
				this.buttonColor.BackColor = Color.FromArgb((int)(value.Color[0] * 255f), (int)(value.Color[1] * 255f), (int)(value.Color[2] * 255f));
				// NumericUpDown throws if a value is outside its range, and the designer sets a
				// maximum of 1 here and 128 for the power.
				this.numericAlpha.Value = (decimal)value.Alpha;
				this.numericDiffuse.Value = (decimal)value.DiffuseRate;
				this.numericAmbient.Value = (decimal)value.AmbientRate;
				this.numericEmission.Value = (decimal)value.EmissionRate;
				this.numericSpecular.Value = (decimal)value.SpecularRate;
				this.numericPower.Value = (decimal)value.shininess;
				this.textBoxTexture.Text = (value.texture != null) ? value.texture.ImageFilePath : "";
				this.showingMaterial = false;
			}
		}

		#endregion

		public MaterialToolBox(Material material, StringMQOBuilder owner)
		{
			this.InitializeComponent();

			this.owner = owner;
			// メインフォームの右、テキスト設定の下に置く
			this.StartPosition = FormStartPosition.Manual;
			this.Location = new Point(owner.Right, owner.Top);
			// If the owner has more than one TextToolBox, the last one in OwnedForms sets the top.
			foreach (Form form in owner.OwnedForms)
			{
				if (form is TextToolBox)
				{
					this.Top = form.Bottom;
				}
			}
			// This runs after InitializeComponent because the setter writes into controls that
			// must already exist.
			this.Material = material;
		}

		#region イベントハンドラ

		private void buttonColor_Click(object sender, EventArgs e)
		{
			this.colorDialog.Color = this.buttonColor.BackColor;
			if (this.colorDialog.ShowDialog(this) == DialogResult.OK)
			{
				this.ApplyColor(this.colorDialog.Color);
			}
		}

		private void numeric_ValueChanged(object sender, EventArgs e)
		{
			// Each control assignment in the Material setter raises this event, so it is ignored
			// while that setter runs.
			if (this.showingMaterial)
			{
				return;
			}

			// All six values are read back whichever control changed, so any edit rewrites the
			// whole set.
			this.material.Alpha = (float)this.numericAlpha.Value;
			this.material.DiffuseRate = (float)this.numericDiffuse.Value;
			this.material.AmbientRate = (float)this.numericAmbient.Value;
			this.material.EmissionRate = (float)this.numericEmission.Value;
			this.material.SpecularRate = (float)this.numericSpecular.Value;
			this.material.shininess = (float)this.numericPower.Value;
			this.RefreshModel();
		}

		private void buttonTexture_Click(object sender, EventArgs e)
		{
			if (this.openTextureDialog.ShowDialog(this) == DialogResult.OK)
			{
				this.ApplyTexture(this.openTextureDialog.FileName);
			}
		}

		private void buttonTextureClear_Click(object sender, EventArgs e)
		{
			this.material.texture = null;
			this.textBoxTexture.Text = "";
			this.RefreshModel();
		}

		private void MaterialToolBox_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Keeps the owner's menu check in step with this window after it closes.
			this.owner.MenuMaterialChecked = false;
		}

		#endregion

		#region メソッド

		private void ApplyColor(Color color)
		{
			this.buttonColor.BackColor = color;
			// The fourth element comes from the current Alpha, so choosing a color leaves
			// transparency as it was.
			this.material.Color = new float[] { color.R / 255f, color.G / 255f, color.B / 255f, this.material.Alpha };
			this.RefreshModel();
		}

		/// <summary>
		/// テクスチャ画像を読み込みます（ビューのレンダリングコンテキストで作成します）
		/// </summary>
		private void ApplyTexture(string filePath)
		{
			try
			{
				// The texture is created under the context that is current, so the view's context
				// is made current first. If loading throws, the message is shown and the material
				// keeps its old texture.
				RenderingContext.CurrentContext.MakeCurrent();
				this.material.texture = new Texture2D(filePath, true);
				this.textBoxTexture.Text = filePath;
				this.RefreshModel();
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, "String MQObject Builder");
			}
		}

		/// <summary>
		/// 変更をメインフォームのモデルに反映して再描画
		/// </summary>
		private void RefreshModel()
		{
			// The display list is rebuilt before the view refresh so that the redraw uses the
			// edited material.
			this.owner.ReGenModelDisplayList();
			this.owner.RefreshModelView();
		}

		#endregion
	}
}
