using System;
using System.IO;
using System.Linq;
using GLSharp;
using IXLEZA;
using Xunit;

public class MeshModelTests
{
	[Fact]
	public void SavedMqoReadsBackWithItsVerticesFacesAndMaterials()
	{
		Material red = new Material("red", 1, 0, 0, 1);
		Material blue = new Material("blue", 0, 0, 1, 0.5f);
		Mesh mesh = new Mesh();
		mesh.Vertexes.AddRange(new[] { new float[] { 0, 0, 0 }, new float[] { 10, 0, 0 }, new float[] { 10, 10, 0 }, new float[] { 0, 10, 5 } });
		mesh.AddPrimitive(new Primitive(new[] { 0, 1, 2 }, null, red));
		mesh.AddPrimitive(new Primitive(new[] { 0, 2, 3 }, null, blue));
		string path = Path.GetTempFileName();

		new MeshModel(mesh, "square", GL.ShadingModel.SMOOTH, true).SaveAsMQOFile(path, 1, false);
		MeshModel loaded = (MeshModel)new MeshModel(path, "loaded", 1, true).Children.Single();

		Assert.Equal(mesh.Vertexes, loaded.mesh.Vertexes);
		Assert.Equal(new[] { "0,1,2 red", "0,2,3 blue" }, loaded.mesh.Primitives.Select(p => string.Join(",", p.vertexIndex) + " " + p.material.name));
		Assert.Equal(new[] { red.Color, blue.Color }, loaded.mesh.Primitives.Select(p => p.material.Color));
	}

	[Fact]
	public void AFileThatIsNotMetasequoiaIsRefused()
	{
		string path = Path.GetTempFileName();
		File.WriteAllText(path, "String MQObject Builder Document\r\n");

		Exception e = Assert.Throws<Exception>(() => new MeshModel(path, "text", 1, true));
		Assert.Equal("This file is not mqo file.", e.InnerException.Message);
	}
}
