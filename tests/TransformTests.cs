/*
 * Checks that roll, pitch and yaw come back from their rotation matrix, and that a Position turns
 * a vertex as its matrix does.
 */
using GLSharp;
using Xunit;

/// <summary>
/// The rotations that positions, loaded models and saved models rest on.
/// </summary>
public class TransformTests
{
	[Fact]
	public void RollPitchAndYawComeBackFromTheirMatrix()
	{
		float[] angles = Matrix.GetRPYAngleFromRotationMatrix(Matrix.GetRotationMatrixRPY(30, 20, 10));

		Assert.Equal(30, angles[0], 3);
		Assert.Equal(20, angles[1], 3);
		Assert.Equal(10, angles[2], 3);
	}

	[Fact]
	public void APositionTurnsAVertexByItsLocalRotationAsItsMatrixDoes()
	{
		Position position = new Position();
		position.RotateOnLocal(90, 0, 0, 1);
		float[] vertex = { 10, 0, 0 };
		float[] expected = Matrix.GetTransformedVector(vertex, position.GetTransformMatrix());

		// GetTransformed must run before Transform, which the last assertion shows turns vertex in
		// place.
		float[] transformed = position.GetTransformed(vertex);
		position.Transform(vertex);

		// A quarter turn about z takes (10, 0, 0) to (0, ±10, 0), a squared distance of 100 + 100
		// = 200.
		Assert.Equal(200, Vector.GetLength2(Vector.GetTranslated_R(expected, new float[] { 10, 0, 0 })), 2);
		Assert.Equal(0, Vector.GetLength2(Vector.GetTranslated_R(transformed, expected)), 4);
		Assert.Equal(0, Vector.GetLength2(Vector.GetTranslated_R(vertex, expected)), 4);
	}
}
