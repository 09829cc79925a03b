using System;
using System.Drawing;
using System.IO;
using System.Linq;
using GLSharp;
using IXLEZA;
using Xunit;

public class MeshModelTests
{
	[Fact]
	public void SavedMqoReadsBackWithItsVerticesFacesMaterialsAndVisibility()
	{
		Material red = new Material("red", 1, 0, 0, 1);
		Material blue = new Material("blue", 0, 0, 1, 0.5f);
		Mesh mesh = new Mesh();
		mesh.Vertexes.AddRange(new[] { new float[] { 0, 0, 0 }, new float[] { 10, 0, 0 }, new float[] { 10, 10, 0 }, new float[] { 0, 10, 5 } });
		mesh.AddPrimitive(new Primitive(new[] { 0, 1, 2 }, null, red));
		mesh.AddPrimitive(new Primitive(new[] { 0, 2, 3 }, null, blue));
		string path = Path.GetTempFileName();

		new MeshModel(mesh, "square", GL.ShadingModel.SMOOTH, false).SaveAsMQOFile(path, 1, false);
		MeshModel loaded = (MeshModel)new MeshModel(path, "loaded", 1, true).Children.Single();

		Assert.Equal(mesh.Vertexes, loaded.mesh.Vertexes);
		Assert.Equal(new[] { "0,1,2 red", "0,2,3 blue" }, loaded.mesh.Primitives.Select(p => string.Join(",", p.vertexIndex) + " " + p.material.name));
		Assert.Equal(new[] { red.Color, blue.Color }, loaded.mesh.Primitives.Select(p => p.material.Color));
		Assert.False(loaded.Visible);
	}

	[Fact]
	public void AFileThatIsNotMetasequoiaIsRefused()
	{
		string path = Path.GetTempFileName();
		File.WriteAllText(path, "String MQObject Builder Document\r\n");

		Exception e = Assert.Throws<Exception>(() => new MeshModel(path, "text", 1, true));
		Assert.Equal("This file is not mqo file.", e.InnerException.Message);
	}

	[Fact]
	public void ALoadedMqoDrawsWithItsTexture()
	{
		using (GLWindow window = new GLWindow())
		{
			string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
			Bitmap red = new Bitmap(30, 20);
			using (Graphics g = Graphics.FromImage(red)) g.Clear(Color.Red);
			red.Save(Path.Combine(folder, "red.png"));
			File.WriteAllText(Path.Combine(folder, "square.mqo"), "Metasequoia Document\r\nFormat Text Ver 1.0\r\n\r\n"
				+ "Material 1 {\r\n\t\"red\" col(1 1 1 1) dif(1) amb(1) emi(0) spc(0) power(5) tex(\"red.png\")\r\n}\r\n"
				+ "Object \"square\" {\r\n\tdepth 0\r\n\tvertex 4 {\r\n\t\t-50 -50 0\r\n\t\t50 -50 0\r\n\t\t50 50 0\r\n\t\t-50 50 0\r\n\t}\r\n"
				+ "\tface 1 {\r\n\t\t4 V(3 2 1 0) M(0) UV(0 0 1 0 1 1 0 1)\r\n\t}\r\n}\r\nEof\r\n");

			MeshModel model = new MeshModel(Path.Combine(folder, "square.mqo"), "square", 0.01f, true);
			GL.gl.MatrixMode(GL.MatrixMode.PROJECTION);
			GL.gl.LoadIdentity();
			GL.gl.MatrixMode(GL.MatrixMode.MODELVIEW);
			GL.gl.LoadIdentity();
			model.DrawScene();

			Assert.NotNull(((MeshModel)model.Children[0]).mesh.Materials[0].texture);
			Color middle = Capture.CaptureBufferAsBitmapRGBA(GL.ReadBufferMode.BACK, 0, 0, 200, 200, true).GetPixel(100, 100);
			Assert.True(middle.R > 0);
			Assert.Equal(0, middle.G + middle.B);
		}
	}
}
