/*
 * Puts two 40-unit squares, centred at x -40 and x 40, before a camera at z 200. It checks that
 * Selection.PickModel returns the square under a window point, or null where neither square is.
 */
using System;
using GLSharp;
using IXLEZA;
using Xunit;

public class SelectionTests
{
	private static MeshModel Square(string name, float x)
	{
		Mesh mesh = new Mesh();
		mesh.Vertexes.AddRange(new[] { new float[] { x - 20, -20, 0 }, new float[] { x + 20, -20, 0 }, new float[] { x + 20, 20, 0 }, new float[] { x - 20, 20, 0 } });
		mesh.AddPrimitive(new Primitive(new[] { 0, 1, 2, 3 }, null, Material.GetWhiteDefaultMaterial()));
		mesh.GenNormals();
		return new MeshModel(mesh, name, GL.ShadingModel.FLAT, true);
	}

	[Fact]
	public void PickModelReturnsTheModelUnderThePointAndNullElsewhere()
	{
		using (GLWindow window = new GLWindow())
		{
			Camera camera = new Camera(new float[] { 0, 0, 200 }, new float[] { 0, 0, 0 }, new float[] { 0, 1, 0 });
			camera.SetAspect(window.View.ClientSize);
			Model[] models = { Square("left", -40), Square("right", 40) };
			// The viewport is read after GLWindow sized it to the 200 by 200 client area.
			int[] viewport = GL.gl.CurrentViewport;
			// PickModel applies the camera to the model-view matrix, which the caller resets, as a draw does.
			Func<double, double, Model> pick = (x, y) =>
			{
				GL.gl.MatrixMode(GL.MatrixMode.MODELVIEW);
				GL.gl.LoadIdentity();
				return Selection.PickModel(models, x, y, 3, 3, camera, viewport, false);
			};

			// Points at x 60 and 140 of the 200-pixel view fall on the left and right squares,
			// picked through a 3 by 3 region. y 190 lies outside both squares, which span y -20 to
			// 20 near the middle of the view.
			Assert.Same(models[0], pick(60, 100));
			Assert.Same(models[1], pick(140, 100));
			Assert.Null(pick(100, 190));
		}
	}
}
