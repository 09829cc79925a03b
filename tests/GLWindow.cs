using System;
using System.Drawing;
using System.Windows.Forms;
using GLSharp;

/// <summary>
/// A shown window whose client control has an OpenGL context, made as OpenGLControl makes it.
/// </summary>
public sealed class GLWindow : IDisposable
{
	public readonly Form Form = new Form { ClientSize = new Size(200, 200) };
	public readonly UserControl View = new UserControl { Dock = DockStyle.Fill };
	public readonly RenderingContext Context;

	public GLWindow()
	{
		Form.Controls.Add(View);
		// Shown first so the view has its window and docked size before the context and viewport
		// are set up.
		Form.Show();
		Context = new RenderingContext(View);
		GL.gl.Viewport(0, 0, View.ClientSize.Width, View.ClientSize.Height);
		GL.gl.Clear(GL.ClearBufferMask.COLOR_BUFFER_BIT | GL.ClearBufferMask.DEPTH_BUFFER_BIT);
	}

	/// <summary>Pixels of the back buffer that are not black.</summary>
	public int CountLitPixels()
	{
		// Reads the back buffer, where drawing lands when no buffers are swapped.
		Bitmap image = Capture.CaptureBufferAsBitmapRGBA(GL.ReadBufferMode.BACK, 0, 0, View.ClientSize.Width, View.ClientSize.Height, true);
		int lit = 0;
		for (int y = 0; y < image.Height; y++)
		{
			for (int x = 0; x < image.Width; x++)
			{
				// Compares full ARGB, so a black pixel with another alpha counts as lit.
				if (image.GetPixel(x, y).ToArgb() != Color.Black.ToArgb()) lit++;
			}
		}
		return lit;
	}

	public void Dispose()
	{
		// The context goes before the form that owns its control.
		Context.Dispose();
		Form.Dispose();
	}
}
