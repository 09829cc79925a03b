/*
 * Round-trips meshes through Metasequoia files, written by MeshModel.SaveAsMQOFile and read back
 * by the MeshModel file constructor. The tests check vertices, faces, materials, vertex colours,
 * visibility, object rotation and normals, and that a file with the wrong header is refused. Tests
 * with textures run in a GLWindow context, because drawing and writing a texture need one. Each
 * file object comes back as a child of the loaded model, which the tests reach through Children. A
 * last test checks that Mesh.SortPrimitives orders faces by opacity.
 */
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
		// Colour and alpha go in after the name; blue's alpha of 0.5 must survive the round trip,
		// as the Color check below shows.
		Material red = new Material("red", 1, 0, 0, 1);
		Material blue = new Material("blue", 0, 0, 1, 0.5f);
		Mesh mesh = new Mesh();
		mesh.Vertexes.AddRange(new[] { new float[] { 0, 0, 0 }, new float[] { 10, 0, 0 }, new float[] { 10, 10, 0 }, new float[] { 0, 10, 5 } });
		mesh.AddPrimitive(new Primitive(new[] { 0, 1, 2 }, null, red));
		mesh.AddPrimitive(new Primitive(new[] { 0, 2, 3 }, null, blue));
		mesh.Primitives[0].vertexColor = new[] { new float[] { 1, 0, 0, 1 }, new float[] { 0, 1, 0, 1 }, new float[] { 0, 0, 1, 1 } };
		string path = Path.GetTempFileName();

		// The model is built with false as its last argument, and the reloaded child is expected
		// to report Visible false.
		new MeshModel(mesh, "square", GL.ShadingModel.SMOOTH, false).SaveAsMQOFile(path, 1, false);
		// The file holds one object, so Single() yields that object's child model.
		MeshModel loaded = (MeshModel)new MeshModel(path, "loaded", 1, true).Children.Single();

		Assert.Equal(mesh.Vertexes, loaded.mesh.Vertexes);
		Assert.Equal(new[] { "0,1,2 red", "0,2,3 blue" }, loaded.mesh.Primitives.Select(p => string.Join(",", p.vertexIndex) + " " + p.material.name));
		Assert.Equal(new[] { red.Color, blue.Color }, loaded.mesh.Primitives.Select(p => p.material.Color));
		// Only the first face carries vertex colours, one RGBA array per corner, and they must
		// read back equal.
		Assert.Equal(mesh.Primitives[0].vertexColor, loaded.mesh.Primitives[0].vertexColor);
		Assert.False(loaded.Visible);
	}

	[Fact]
	public void AFileThatIsNotMetasequoiaIsRefused()
	{
		string path = Path.GetTempFileName();
		// This header is not the Metasequoia one, so loading must fail.
		File.WriteAllText(path, "String MQObject Builder Document\r\n");

		Exception e = Assert.Throws<Exception>(() => new MeshModel(path, "text", 1, true));
		// The loader's error reaches the caller wrapped in a plain Exception, with the real
		// message on InnerException.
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
			// The image sits in a folder named with a space and parentheses, so the quoted tex
			// path must resolve with them.
			red.Save(Path.Combine(Directory.CreateDirectory(Path.Combine(folder, "images (1)")).FullName, "red.png"));
			// V(3 2 1 0) lists the corners in reverse order, and UV gives one coordinate pair per
			// listed corner.
			File.WriteAllText(Path.Combine(folder, "square.mqo"), "Metasequoia Document\r\nFormat Text Ver 1.0\r\n\r\n"
				+ "Material 1 {\r\n\t\"red\" col(1 1 1 1) dif(1) amb(1) emi(0) spc(0) power(5) tex(\"images (1)/red.png\")\r\n}\r\n"
				+ "Object \"square\" {\r\n\tdepth 0\r\n\tvertex 4 {\r\n\t\t-50 -50 0\r\n\t\t50 -50 0\r\n\t\t50 50 0\r\n\t\t-50 50 0\r\n\t}\r\n"
				+ "\tface 1 {\r\n\t\t4 V(3 2 1 0) M(0) UV(0 0 1 0 1 1 0 1)\r\n\t}\r\n}\r\nEof\r\n");

			// A scale of 0.01 turns the -50 to 50 square into -0.5 to 0.5, the middle half of clip
			// space, so pixel 100,100 falls inside it.
			MeshModel model = new MeshModel(Path.Combine(folder, "square.mqo"), "square", 0.01f, true);
			GL.gl.MatrixMode(GL.MatrixMode.PROJECTION);
			GL.gl.LoadIdentity();
			GL.gl.MatrixMode(GL.MatrixMode.MODELVIEW);
			GL.gl.LoadIdentity();
			model.DrawScene();

			Assert.NotNull(((MeshModel)model.Children[0]).mesh.Materials[0].texture);
			Color middle = Capture.CaptureBufferAsBitmapRGBA(GL.ReadBufferMode.BACK, 0, 0, 200, 200, true).GetPixel(100, 100);
			Assert.True(middle.R > 0);
			// The material colour is white and the texture red, so the middle pixel must show red
			// only.
			Assert.Equal(0, middle.G + middle.B);

			// written out again, the texture comes back whole, at the size it was scaled to
			model.SaveAsMQOFile(Path.Combine(folder, "saved.mqo"), 1, true);
			// The image is written straight into the saved model's folder under its own file name,
			// not under images (1).
			using (Bitmap written = new Bitmap(Path.Combine(folder, "red.png")))
			{
				for (int y = 0; y < written.Height; y++)
					for (int x = 0; x < written.Width; x++)
						Assert.Equal(Color.Red.ToArgb(), written.GetPixel(x, y).ToArgb());
			}
		}
	}

	/// <summary>
	/// Writes a one-material mqo file around the given object blocks in a new temp folder and
	/// returns its path. Each block must end with a newline, since Eof is appended directly.
	/// </summary>
	private static string WriteMqo(string objects)
	{
		string path = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName, "model.mqo");
		File.WriteAllText(path, "Metasequoia Document\r\nFormat Text Ver 1.0\r\n\r\n"
			+ "Material 1 {\r\n\t\"white\" col(1 1 1 1) dif(1) amb(1) emi(0) spc(0) power(5)\r\n}\r\n" + objects + "Eof\r\n");
		return path;
	}

	// The object's rotation is its axes' only: its vertices stand where the file puts them.
	[Fact]
	public void ARotatedObjectsVerticesComeBackUnchangedThroughLoadAndSave()
	{
		string path = WriteMqo("Object \"turned\" {\r\n\tdepth 0\r\n\trotation 30 20 10\r\n\ttranslation 0 0 0\r\n"
			+ "\tvertex 3 {\r\n\t\t100 0 0\r\n\t\t0 100 0\r\n\t\t0 0 100\r\n\t}\r\n\tface 1 {\r\n\t\t3 V(0 1 2) M(0)\r\n\t}\r\n}\r\n");
		string saved = Path.Combine(Path.GetDirectoryName(path), "saved.mqo");

		new MeshModel(path, "model", 1, true).SaveAsMQOFile(saved, 1, false);
		string[] lines = File.ReadAllLines(saved);
		// The saved file is expected to hold one vertex per line after the header, with single
		// spaces between coordinates; the parse here depends on that.
		int vertex = Array.FindIndex(lines, line => line.Trim() == "vertex 3 {");
		float[][] vertices = lines.Skip(vertex + 1).Take(3).Select(line => line.Trim().Split(' ').Select(float.Parse).ToArray()).ToArray();

		// A squared distance below 1e-4 allows about 0.01 units of float drift; the message prints
		// the vertex that failed.
		Assert.All(vertices.Zip(new[] { new float[] { 100, 0, 0 }, new float[] { 0, 100, 0 }, new float[] { 0, 0, 100 } }, (v, w) => new { v, w }),
			p => Assert.True(Vector.GetLength2(Vector.GetTranslated_R(p.v, p.w)) < 1e-4, string.Join(" ", p.v)));
	}

	// A line shares a vertex with the second triangle; neither triangle takes the other's normal there.
	[Fact]
	public void LinesBesideFacesLeaveTheFacesNormalsTheirOwn()
	{
		string path = WriteMqo("Object \"bent\" {\r\n\tdepth 0\r\n\tfacet 59.5\r\n"
			+ "\tvertex 6 {\r\n\t\t0 0 0\r\n\t\t100 0 0\r\n\t\t0 100 0\r\n\t\t200 0 0\r\n\t\t300 0 0\r\n\t\t200 100 100\r\n\t}\r\n"
			+ "\tface 3 {\r\n\t\t3 V(0 1 2) M(0)\r\n\t\t3 V(3 4 5) M(0)\r\n\t\t2 V(3 0) M(0)\r\n\t}\r\n}\r\n");

		Mesh mesh = ((MeshModel)new MeshModel(path, "model", 1, true).Children.Single()).mesh;

		// The two triangles share no vertex with each other, so each triangle's vertex normals
		// must equal its face normal to four places.
		Assert.All(mesh.Primitives.Where(p => p.vertexIndex.Length == 3), p => Assert.All(p.vertexNormal, n =>
		{
			for (int i = 0; i < 3; i++) Assert.Equal(p.faceNormal[i], n[i], 4);
		}));
	}

	// A texture made from an image file is named; one made in memory is written out beside the model
	// when asked, as it stands in the texture, else left out with the material's line still ended.
	[Fact]
	public void TexturesAreWrittenBesideTheModelOrLeftOut()
	{
		using (GLWindow window = new GLWindow())
		{
			// RGB rows of 6 bytes, which a bitmap pads to 8
			Bitmap image = new Bitmap(2, 4);
			for (int y = 0; y < 4; y++)
				for (int x = 0; x < 2; x++)
					image.SetPixel(x, y, Color.FromArgb(200 * x, 60 * y, 100));
			Color corner = image.GetPixel(0, 0);
			// Texture2D is built from the bitmap in RGB format with the name "painted"; the next
			// line checks that this leaves the source bitmap's pixels as they were.
			Material painted = new Material("painted", 1, 1, 1, 1, new Texture2D(image, GL.TexPixelFormat.RGB, "painted", false));
			Assert.Equal(corner, image.GetPixel(0, 0));
			Mesh mesh = new Mesh();
			mesh.Vertexes.AddRange(new[] { new float[] { 0, 0, 0 }, new float[] { 10, 0, 0 }, new float[] { 10, 10, 0 }, new float[] { 0, 10, 0 } });
			mesh.AddPrimitive(new Primitive(new[] { 0, 1, 2 }, null, painted));
			mesh.AddPrimitive(new Primitive(new[] { 0, 2, 3 }, null, new Material("plain", 0, 1, 0, 1)));
			MeshModel model = new MeshModel(mesh, "square", GL.ShadingModel.SMOOTH, true);
			string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

			// With false, no image is written. Reading the file back is what shows the material
			// block is still complete and both names come back in order.
			model.SaveAsMQOFile(Path.Combine(folder, "kept.mqo"), 1, false);
			Mesh kept = ((MeshModel)new MeshModel(Path.Combine(folder, "kept.mqo"), "kept", 1, true).Children.Single()).mesh;
			Assert.Equal(new[] { "painted", "plain" }, kept.Materials.Select(m => m.name));

			// With true, the texture is written as painted.png beside the model. Its pixels are
			// compared one by one, across the rows that the bitmap pads.
			model.SaveAsMQOFile(Path.Combine(folder, "written.mqo"), 1, true);
			using (Bitmap written = new Bitmap(Path.Combine(folder, "painted.png")))
			{
				for (int y = 0; y < 4; y++)
					for (int x = 0; x < 2; x++)
						Assert.Equal(image.GetPixel(x, y).ToArgb(), written.GetPixel(x, y).ToArgb());
			}
		}
	}

	[Fact]
	public void SortPrimitivesPutsThoseWithoutMaterialFirstThenTheMostOpaque()
	{
		// Alphas are 0.25, 1 and 0.5. Faces whose index is a multiple of 4 (15 of the 60) get no
		// material, and the rest cycle through the array by i % 3.
		Material[] materials = { new Material("clear", 1, 1, 1, 0.25f), new Material("solid", 1, 1, 1, 1), new Material("half", 1, 1, 1, 0.5f) };
		Mesh mesh = new Mesh();
		for (int i = 0; i < 60; i++)
			mesh.Primitives.Add(new Primitive(new[] { 0, 1, 2 }, null, i % 4 == 0 ? null : materials[i % 3]));

		mesh.SortPrimitives();

		// A face without material maps to 2, above any alpha. A descending sequence therefore
		// proves material-less faces come first, then alpha 1, 0.5 and 0.25.
		float[] order = mesh.Primitives.Select(p => p.material == null ? 2 : p.material.Color[3]).ToArray();
		Assert.Equal(order.OrderByDescending(a => a), order);
	}
}
