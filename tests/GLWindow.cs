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
		Form.Show();
		Context = new RenderingContext(View);
		GL.gl.Viewport(0, 0, View.ClientSize.Width, View.ClientSize.Height);
		GL.gl.Clear(GL.ClearBufferMask.COLOR_BUFFER_BIT | GL.ClearBufferMask.DEPTH_BUFFER_BIT);
	}

	/// <summary>Pixels of the back buffer that are not black.</summary>
	public int CountLitPixels()
	{
		int width = View.ClientSize.Width, height = View.ClientSize.Height, lit = 0;
		byte[] pixels = new byte[width * height * 4];
		GL.gl.ReadBuffer(GL.ReadBufferMode.BACK);
		GL.gl.ReadPixels(0, 0, width, height, GL.PixelFormat.RGBA, GL.PixelType.UNSIGNED_BYTE, pixels);
		for (int i = 0; i < pixels.Length; i += 4)
		{
			if (pixels[i] + pixels[i + 1] + pixels[i + 2] > 0) lit++;
		}
		return lit;
	}

	public void Dispose()
	{
		Context.Dispose();
		Form.Dispose();
	}
}
