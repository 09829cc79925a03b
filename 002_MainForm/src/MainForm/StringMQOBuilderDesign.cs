/*
 * Builds the main window: a menu bar with File, View and Help menus whose commands are wired to
 * handlers in the form's other partial files, and an OpenGL view that fills the rest of the client
 * area. The form is also made an MDI container.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using GLSharp;
using IXLEZA;

namespace MQOString
{
	public partial class StringMQOBuilder : Form
	{
		/// <summary>
		/// Relative name, so the constructor looks for it in the current working directory when no
		/// file is given on the command line.
		/// </summary>
		private const string InitFileName = "SMB.init";
		/// <summary>
		/// Combined with the application's startup folder rather than the working directory when
		/// the help command opens it.
		/// </summary>
		private const string HelpFileName = "ReadMe.txt";

		private System.ComponentModel.IContainer components = null;
		private OpenGLControl modelView;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem menuItemIndexFile;
		private System.Windows.Forms.ToolStripMenuItem menuItemSaveMQO;
		private System.Windows.Forms.ToolStripMenuItem menuItemIndexWindow;
		private System.Windows.Forms.ToolStripMenuItem menuItem_Text;
		private System.Windows.Forms.ToolStripMenuItem menuItem_Material;
		private System.Windows.Forms.SaveFileDialog saveMQODialog;
		private System.Windows.Forms.ToolStripMenuItem menuItemQuit;
		private System.Windows.Forms.ToolStripMenuItem menuItemResetView;
		private System.Windows.Forms.ToolStripMenuItem menuItemCapture;
		private System.Windows.Forms.SaveFileDialog saveImageDialog;
		private System.Windows.Forms.ToolStripMenuItem menuItemBackColor;
		private System.Windows.Forms.ColorDialog backColorDialog;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem menuItemWireFrame;
		private System.Windows.Forms.ToolStripMenuItem menuItemSave;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem menuItemLoad;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.SaveFileDialog saveFileDialog;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripMenuItem menuItemIndexHelp;
		private System.Windows.Forms.ToolStripMenuItem menuItemHelp;
		private System.Windows.Forms.ToolStripMenuItem menuItemVersion;

		/// <summary>
		/// The component container is disposed only on explicit disposal, not from the finalizer,
		/// and only if it was created; the base form then releases its child controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Layout is suspended while items are configured and resumed once at the end. The view is
		/// added before the menu strip, so the strip docks to the top 24 pixels and the filled view
		/// takes the rest.
		/// </summary>
		private void InitializeComponent()
		{
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.menuItemIndexFile = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemSaveMQO = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemCapture = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemSave = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemLoad = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemQuit = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemIndexWindow = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Text = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Material = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemResetView = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemBackColor = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemWireFrame = new System.Windows.Forms.ToolStripMenuItem();
			this.saveMQODialog = new System.Windows.Forms.SaveFileDialog();
			this.saveImageDialog = new System.Windows.Forms.SaveFileDialog();
			this.backColorDialog = new System.Windows.Forms.ColorDialog();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.menuItemIndexHelp = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemHelp = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemVersion = new System.Windows.Forms.ToolStripMenuItem();
			this.modelView = new OpenGLControl();
			this.menuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.menuItemIndexFile,
				this.menuItemIndexWindow,
				this.menuItemIndexHelp});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(792, 24);
			this.menuStrip1.TabIndex = 1;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// menuItemIndexFile
			// 
			this.menuItemIndexFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.menuItemIndexFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.menuItemSaveMQO,
				this.menuItemCapture,
				this.toolStripSeparator3,
				this.menuItemSave,
				this.menuItemLoad,
				this.toolStripSeparator2,
				this.menuItemQuit});
			this.menuItemIndexFile.Name = "menuItemIndexFile";
			this.menuItemIndexFile.Size = new System.Drawing.Size(66, 20);
			this.menuItemIndexFile.Text = "ファイル(&F)";
			// 
			// menuItemSaveMQO
			// 
			this.menuItemSaveMQO.Name = "menuItemSaveMQO";
			this.menuItemSaveMQO.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
			this.menuItemSaveMQO.Size = new System.Drawing.Size(267, 22);
			this.menuItemSaveMQO.Text = "MQOファイルとして保存(&O)";
			this.menuItemSaveMQO.Click += new System.EventHandler(this.menuItemSaveMQO_Click);
			// 
			// menuItemCapture
			// 
			this.menuItemCapture.Name = "menuItemCapture";
			this.menuItemCapture.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.I)));
			this.menuItemCapture.Size = new System.Drawing.Size(267, 22);
			this.menuItemCapture.Text = "表示中の画面を画像として保存(&I)";
			this.menuItemCapture.Click += new System.EventHandler(this.menuItemCapture_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(264, 6);
			// 
			// menuItemSave
			// 
			this.menuItemSave.Name = "menuItemSave";
			this.menuItemSave.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
			this.menuItemSave.Size = new System.Drawing.Size(267, 22);
			this.menuItemSave.Text = "作業状態を保存(&S)";
			this.menuItemSave.Click += new System.EventHandler(this.menuItemSave_Click);
			// 
			// menuItemLoad
			// 
			this.menuItemLoad.Name = "menuItemLoad";
			this.menuItemLoad.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.L)));
			this.menuItemLoad.Size = new System.Drawing.Size(267, 22);
			this.menuItemLoad.Text = "作業状態を読み込む(&L)";
			this.menuItemLoad.Click += new System.EventHandler(this.menuItemLoad_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(264, 6);
			// 
			// menuItemQuit
			// 
			this.menuItemQuit.Name = "menuItemQuit";
			this.menuItemQuit.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Q)));
			this.menuItemQuit.Size = new System.Drawing.Size(267, 22);
			this.menuItemQuit.Text = "終了(&Q)";
			this.menuItemQuit.Click += new System.EventHandler(this.menuItemQuit_Click);
			// 
			// menuItemIndexWindow
			// 
			this.menuItemIndexWindow.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.menuItem_Text,
				this.menuItem_Material,
				this.toolStripSeparator1,
				this.menuItemResetView,
				this.menuItemBackColor,
				this.menuItemWireFrame});
			this.menuItemIndexWindow.Name = "menuItemIndexWindow";
			this.menuItemIndexWindow.Size = new System.Drawing.Size(57, 20);
			this.menuItemIndexWindow.Text = "表示(&V)";
			// 
			// menuItem_Text
			// 
			this.menuItem_Text.Checked = true;
			this.menuItem_Text.CheckOnClick = true;
			this.menuItem_Text.CheckState = System.Windows.Forms.CheckState.Checked;
			this.menuItem_Text.Name = "menuItem_Text";
			this.menuItem_Text.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T)));
			this.menuItem_Text.Size = new System.Drawing.Size(255, 22);
			this.menuItem_Text.Text = "テキスト設定(&T)";
			this.menuItem_Text.CheckedChanged += new System.EventHandler(this.menuItem_Text_CheckedChanged);
			// 
			// menuItem_Material
			// 
			this.menuItem_Material.Checked = true;
			this.menuItem_Material.CheckOnClick = true;
			this.menuItem_Material.CheckState = System.Windows.Forms.CheckState.Checked;
			this.menuItem_Material.Name = "menuItem_Material";
			this.menuItem_Material.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.M)));
			this.menuItem_Material.Size = new System.Drawing.Size(255, 22);
			this.menuItem_Material.Text = "マテリアル設定(&M)";
			this.menuItem_Material.Click += new System.EventHandler(this.menuItem_Material_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(252, 6);
			// 
			// menuItemResetView
			// 
			this.menuItemResetView.Name = "menuItemResetView";
			this.menuItemResetView.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
			this.menuItemResetView.Size = new System.Drawing.Size(255, 22);
			this.menuItemResetView.Text = "視点と光源の位置をリセット(&R)";
			this.menuItemResetView.Click += new System.EventHandler(this.menuItemResetView_Click);
			// 
			// menuItemBackColor
			// 
			this.menuItemBackColor.Name = "menuItemBackColor";
			this.menuItemBackColor.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.B)));
			this.menuItemBackColor.Size = new System.Drawing.Size(255, 22);
			this.menuItemBackColor.Text = "背景色の設定(&B)";
			this.menuItemBackColor.Click += new System.EventHandler(this.menuItemBackColor_Click);
			// 
			// menuItemWireFrame
			// 
			this.menuItemWireFrame.CheckOnClick = true;
			this.menuItemWireFrame.Name = "menuItemWireFrame";
			this.menuItemWireFrame.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.W)));
			this.menuItemWireFrame.Size = new System.Drawing.Size(255, 22);
			this.menuItemWireFrame.Text = "ワイヤーフレーム (&W)";
			this.menuItemWireFrame.Click += new System.EventHandler(this.menuItemWireFrame_Click);
			// 
			// saveMQODialog
			// 
			this.saveMQODialog.Filter = "Metasequoia Object(*.mqo)|*.mqo|ALL|*.*";
			// 
			// saveImageDialog
			// 
			this.saveImageDialog.Filter = "PNG(*.png)|*.png|JPG(*.jpg)|*.jpg|BMP(*.bmp)|*.bmp|GIF(*.gif)|*.gif";
			this.saveImageDialog.Title = "表示中の画面を画像として保存";
			// 
			// openFileDialog
			// 
			this.openFileDialog.Filter = "String MQObject Builder Document (*.smbd)|*.smbd";
			// 
			// saveFileDialog
			// 
			this.saveFileDialog.DefaultExt = "smb";
			this.saveFileDialog.Filter = "String MQObject Builder Document (.smbd)|*.smbd";
			// 
			// menuItemIndexHelp
			// 
			this.menuItemIndexHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.menuItemHelp,
				this.menuItemVersion});
			this.menuItemIndexHelp.Name = "menuItemIndexHelp";
			this.menuItemIndexHelp.Size = new System.Drawing.Size(62, 20);
			this.menuItemIndexHelp.Text = "ヘルプ(&H)";
			// 
			// menuItemHelp
			// 
			this.menuItemHelp.Name = "menuItemHelp";
			this.menuItemHelp.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.H)));
			this.menuItemHelp.Size = new System.Drawing.Size(169, 22);
			this.menuItemHelp.Text = "ヘルプ(&H)";
			this.menuItemHelp.Click += new System.EventHandler(this.menuItemHelp_Click);
			// 
			// menuItemVersion
			// 
			this.menuItemVersion.Name = "menuItemVersion";
			this.menuItemVersion.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
			this.menuItemVersion.Size = new System.Drawing.Size(169, 22);
			this.menuItemVersion.Text = "バージョン(&V)";
			this.menuItemVersion.Click += new System.EventHandler(this.menuItemVersion_Click);
			// 
			// modelView
			// 
			this.modelView.ClearColor = new float[] { 0f, 0f, 0f, 0f };
			this.modelView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.modelView.Location = new System.Drawing.Point(0, 24);
			this.modelView.Name = "modelView";
			this.modelView.Size = new System.Drawing.Size(792, 542);
			this.modelView.TabIndex = 0;
			// 
			// StringMQOBuilder
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(792, 566);
			this.Controls.Add(this.modelView);
			this.Controls.Add(this.menuStrip1);
			this.IsMdiContainer = true;
			this.MainMenuStrip = this.menuStrip1;
			this.MinimumSize = new System.Drawing.Size(50, 50);
			this.Name = "StringMQOBuilder";
			this.Text = "String MQObject Builder";
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
