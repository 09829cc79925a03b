/*
 * Hosts an OpenGL scene inside a WinForms control. The constructor creates the rendering context,
 * camera and one directional light, sets fixed GL state and the projection, and wires the mouse
 * handlers. Every paint, resize and mouse action funnels into Draw, which clears the buffers,
 * applies the light and camera, renders each non-null model and then the optional text model, and
 * swaps buffers. The mouse handlers change the camera or the light direction from the pointer
 * movement and raise drawCenterMark around a Draw, so the center axis cross shows during
 * interaction.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;


using GLSharp;

using IXLEZA;


namespace MQOString
{
	public class OpenGLControl : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region コンポーネント デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// OpenGLControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "OpenGLControl";
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// ウィンドウのクリアカラー
		/// </summary>
		private float[] clearColor=new float[4];
		/// <summary>
		/// The getter hands out a copy. The setter copies only the first four elements, so a
		/// shorter array throws. It makes the context current before calling GL so the clear color
		/// lands in this control's context.
		/// </summary>
		public float[] ClearColor{
			
			get{
				return (float[])clearColor.Clone();
			}
			set{
				clearColor=new float[]{value[0],value[1],value[2],value[3]};
				context.MakeCurrent();
				GL.gl.ClearColor(clearColor[0], clearColor[1], clearColor[2], clearColor[3] );
			}
		}

		public ModelCollection models=new ModelCollection();


		/// <summary>
		/// OpenGLの描画コンテキストを取得または設定します
		/// </summary>
		public GLSharp.RenderingContext context;



		/// <summary>
		/// OpenGLカメラを取得または設定します
		/// </summary>
		public GLSharp.Camera cam;

		public Light light0;
		
		
		public TextModel outlineFontModel=null;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public OpenGLControl ()
		{
			InitializeComponent();
			
			this.MouseDown += new MouseEventHandler(this.OpenGLControl_MouseDown);
			this.MouseMove += new MouseEventHandler(this.OpenGLControl_MouseMove);
			this.MouseUp += new MouseEventHandler(this.OpenGLControl_MouseUp);
			this.MouseWheel += new MouseEventHandler(this.OpenGLControl_MouseWheel);
			// The context must exist and be current before InitGL and SetProjection issue GL
			// calls. The camera must be built before light0, which takes its position.
			// camDefaultCenter and camDefaultUp are already filled here because field initializers
			// run before the constructor body.
			context=new GLSharp.RenderingContext(this);
			context.MakeCurrent();
			cam = new GLSharp.Camera(new float[]{-50f, 50f, 300f}, this.camDefaultCenter, this.camDefaultUp);
			cam.zFar = 10000;
			light0 = new GLSharp.Light(GL.LightName.LIGHT0, LightType.DirectionalLight, 0, 0, 5, 0, 0, -1);
			light0.position = cam.position;
			InitGL();
			SetProjection();
        }

		public float[] camDefaultPos={0f,0f,300f};
		public float[] camDefaultCenter=new float[]{0f,0f,0f};
		public float[] camDefaultUp=new float[]{0,1,0f};

		/// <summary>
		/// Pointer location from the previous mouse event, used to compute drag deltas.
		/// </summary>
		Point lastPos=new Point();
		/// <summary>
		/// Horizontal drags turn the light around the Y axis and vertical drags around the X axis.
		/// </summary>
		private float[] lightRotAxisV={0,1,0};
		private float[] lightRotAxisH={1,0,0};
		///<summary>
		/// OpenGLのGL初期化
		/// </summary>
		private void InitGL ()
		{
			// clearColor is still all zeros unless ClearColor was assigned.
			GL.gl.ClearColor(clearColor[0],clearColor[1],clearColor[2],clearColor[3]);
			GL.gl.Enable(GL.EnableCapability.DEPTH_TEST);
			GL.gl.DepthFunc(GL.DepthFunction.LEQUAL);
			GL.gl.Enable(GL.EnableCapability.BLEND);
			GL.gl.BlendFunc(GL.BlendingFactorSrc.SRC_ALPHA,GL.BlendingFactorDest.ONE_MINUS_SRC_ALPHA);
			GL.gl.LightModelLocalViewer = true;
			GL.gl.LightModelTwoSide = true;
		}
		/// <summary>
		/// 透視投影の設定を行います
		/// </summary>
		/// <remarks>
		/// このメソッドは、コントロールのリサイズを行うと自動的に呼び出されます
		/// 設定は、カメラクラスのFOVY、zNear、zFarのメンバー変数から取得します
		/// </remarks>
		public void SetProjection ()
		{
			// The guard covers resize events that arrive before the constructor has assigned the
			// context.
			if(context==null) return;
			GL.gl.MatrixMode(GL.MatrixMode.PROJECTION);
			GL.gl.LoadIdentity();
			GL.gl.Viewport(0,0,this.ClientRectangle.Width,this.ClientRectangle.Height);
			cam.SetAspect(this.ClientSize);
			cam.ApplyProjection();
		}


		/// <summary>
		/// Set only around Draw calls during mouse interaction, so the center cross is not drawn on
		/// ordinary repaints.
		/// </summary>
		private bool drawCenterMark=false;
		/// <summary>
		/// 登録されたシーンの描画と画面のクリアを行います。
		/// </summary>
		public void Draw ()
		{
			if(context==null) return;
			context.MakeCurrent();
			GL.gl.Clear((GL.ClearBufferMask.COLOR_BUFFER_BIT|GL.ClearBufferMask.DEPTH_BUFFER_BIT));
			GL.gl.MatrixMode(GL.MatrixMode.MODELVIEW);
			GL.gl.LoadIdentity();
			light0.ON();
			cam.ApplyCameraPosition();
			if(drawCenterMark) DrawCamCenter();
			for(int i=0;i<models.Count;i++)
			{
				if(models[i]!=null)
					models[i].DrawScene();
			}
			if(outlineFontModel!=null) outlineFontModel.DrawScene();
			GL.gl.Flush();
			context.SwapBuffers();
		}

		/// <summary>
		/// Windowsのペイントイベントです
		/// </summary>
		protected override void OnPaint (System.Windows.Forms.PaintEventArgs e)
		{
			Draw();

		}
		/// <summary>
		/// Skipping the default background erase stops WinForms filling the area before OnPaint,
		/// since Draw clears with GL itself.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// base.OnPaintBackground is not called intentionally.
		}

		
		///<summary>
		/// Windowsのリサイズイベントです
		/// </summary>
		protected override void OnResize (System.EventArgs e)
		{
			SetProjection();
			Draw();
		}

		private void OpenGLControl_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(!this.Enabled) return;
			if(e.Button==MouseButtons.None) return ;
			
			float dx=e.X-lastPos.X;
			// Reversed so an upward drag gives a positive dy.
			float dy=lastPos.Y-e.Y;
			switch(e.Button)
			{
				case MouseButtons.Left:
					{
						float distance=cam.GetDistanceFromCenter();
						// Panning scales with camera distance. At distance 300, dx=10 gives a
						// translation of -6 units.
						cam.TranslateWithCenterOnView(-distance*0.002f*dx,-distance*0.002f*dy,0);
						drawCenterMark=true;
						Draw();
						drawCenterMark=false;
					}
					break;
				case MouseButtons.Right:
					// Equality means Shift alone. Shift combined with another modifier falls
					// through to camera rotation.
					if(Control.ModifierKeys==Keys.Shift){
						if(dx!=0)
							Vector.Rotate(light0.direction,lightRotAxisV,dx);
						if(dy!=0)
							Vector.Rotate(light0.direction,lightRotAxisH,-dy);
					}
					else{
						if(dx!=0)
							cam.RotateOnViewH(-dx);
						if(dy!=0)
							cam.RotateOnViewV(dy);
					}
					drawCenterMark=true;
					Draw();
					drawCenterMark=false;
					break;
				case MouseButtons.Middle:
					// A drag of dy=20 gives a factor of 0.9, and dy=-20 gives 1.1.
					cam.Zoom(1f-dy*0.005f);
					drawCenterMark=true;
					Draw();
					drawCenterMark=false;
					break;
				case MouseButtons.Left|MouseButtons.Right:
					{
						float distance=cam.GetDistanceFromCenter();
						// With both buttons held, horizontal drag pans sideways and vertical drag
						// moves along the view depth axis.
						cam.TranslateWithCenterOnView(-distance*0.002f*dx,0,distance*-0.002f*dy);
						drawCenterMark=true;
						Draw();
						drawCenterMark=false;
					}

					break;
			}
			// Updated for every button combination, including ones no case handles.
			lastPos=e.Location;
		}

		private Material defR=Material.GetRedDefaultMaterial();
		private Material defG=Material.GetGreenDefaultMaterial();
		private Material defB=Material.GetBlueDefaultMaterial();
		/// <summary>
		/// カメラの固視点マークを描きます
		/// </summary>
		private void DrawCamCenter ()
		{
			// The matrix and attribute pushes restore lighting and line state afterwards. The two
			// PushAttrib calls pair with the two PopAttrib calls.
			GL.gl.PushMatrix();
			GL.gl.PushAttrib(GL.AttribMask.LIGHTING_BIT);
			GL.gl.PushAttrib(GL.AttribMask.LINE_BIT);
			GL.gl.LightingEnabled=false;
			GL.gl.LineWidth(1);
			// Draws a cross of half-length 25 at the camera center: red along X, green along Y,
			// blue along Z.
			GL.gl.Translate(cam.center);
			defR.ApplyMaterials();
			GL.gl.Begin(GL.BeginMode.LINES);
			GL.gl.Vertex3(-25,0,0);
			GL.gl.Vertex3(25,0,0);
			GL.gl.End();
			defG.ApplyMaterials();
			GL.gl.Begin(GL.BeginMode.LINES);
			GL.gl.Vertex3(0,-25,0);
			GL.gl.Vertex3(0,25,0);
			GL.gl.End();
			defB.ApplyMaterials();
			GL.gl.Begin(GL.BeginMode.LINES);
			GL.gl.Vertex3(0,0,-25);
			GL.gl.Vertex3(0,0,25);
			GL.gl.End();
			GL.gl.PopAttrib();
			GL.gl.PopAttrib();
			GL.gl.PopMatrix();
		}
		private void OpenGLControl_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(!this.Enabled) return;
			
			lastPos=e.Location;
			drawCenterMark=true;
			Draw();
		}

		private void OpenGLControl_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(!this.Enabled) return;
			// Control.MouseButtons reflects all buttons still held, so the marker stays while any
			// other button remains down.
			if(Control.MouseButtons==MouseButtons.None) drawCenterMark=false;
			Draw();
		}


		private void OpenGLControl_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// A Delta of 120 gives -0.12 and a zoom factor of 0.88, while -120 gives 1.12.
			float percent = e.Delta * -0.001f;
			cam.Zoom(1+percent);
			drawCenterMark=true;
			Draw();
			drawCenterMark=false;
		}

		public Bitmap CaptureBackBuffer(bool disableAlpha)
		{
			context.MakeCurrent();
			// Reads the whole client area from the back buffer. disableAlpha is passed through to
			// the capture.
			return GLSharp.Capture.CaptureBufferAsBitmapRGBA(GL.ReadBufferMode.BACK,0,0,this.ClientSize.Width,this.ClientSize.Height,disableAlpha);
		}
		
		
		
		
	}
}
