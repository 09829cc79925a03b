/*
 * Checks Camera against plain geometry. Orbiting keeps the eye's distance from the centre and
 * leaves up a unit vector square to the view. Zoom scales that distance by its factor, and panning
 * moves eye and centre together along the view's right.
 */
using System;
using GLSharp;
using Xunit;

public class CameraTests
{
	/// <summary>
	/// Length of the vector GetTranslated_R returns for a and b, used here as the distance between
	/// two points.
	/// </summary>
	private static float Distance(float[] a, float[] b)
	{
		return (float)Math.Sqrt(Vector.GetLength2(Vector.GetTranslated_R(a, b)));
	}

	[Fact]
	public void OrbitKeepsTheDistanceAndTurnsUpSquareToTheView()
	{
		Camera cam = new Camera(new float[] { -50, 50, 300 }, new float[] { 10, 0, 0 }, new float[] { 0, 1, 0 });
		float distance = cam.GetDistanceFromCenter();

		cam.RotateOnViewH(30);
		cam.RotateOnViewV(-40);

		Assert.Equal(distance, Distance(cam.position, cam.center), 3);
		// A zero dot product between up and the vector from centre to eye means up stays square to
		// the view after both turns.
		Assert.Equal(0, Vector.Dot(cam.up, Vector.GetTranslated_R(cam.position, cam.center)), 3);
		Assert.Equal(1, Vector.GetLength2(cam.up), 5);
		Assert.Equal(new float[] { 10, 0, 0 }, cam.center);
	}

	[Fact]
	public void ZoomScalesTheDistanceAndPanMovesEyeAndCenterToTheRight()
	{
		Camera cam = new Camera(new float[] { 0, 0, 300 }, new float[] { 0, 0, 0 }, new float[] { 0, 1, 0 });

		// A factor of 0.5 on an eye 300 from the centre leaves it at 150 on the same line.
		cam.Zoom(0.5f);
		Assert.Equal(new float[] { 0, 0, 150 }, cam.position);

		cam.TranslateWithCenterOnView(20, 0, 0);
		Assert.Equal(new float[] { 20, 0, 150 }, cam.position);
		Assert.Equal(new float[] { 20, 0, 0 }, cam.center);

		// Looking along -x after a quarter turn, the view's right is -z.
		cam.RotateOnViewH(90);
		cam.TranslateWithCenterOnView(5, 0, 0);
		Assert.Equal(0, Distance(cam.center, new float[] { 20, 0, -5 }), 4);
	}
}
