namespace GLSharp
{
	/// <summary>
	/// Provides float[3] vector related functions.
	/// </summary>
	public static class Vector
	{
		/// <summary>
		/// Translates the vector by the translation.
		/// </summary>
		/// <param name="vector">Vector.</param>
		/// <param name="translation">Translation.(float[3])</param>
		public static void Translate(float[] vector, float[] translation) {
			// Only the first three entries of translation are read, and vector changes in place.
			Translate(vector, translation[0], translation[1], translation[2]);
		}

		/// <summary>
		/// Translates the vector by x, y and z.
		/// </summary>
		/// <param name="vector">Vector.</param>
		/// <param name="x">X coordinate.</param>
		/// <param name="y">Y coordinate.</param>
		/// <param name="z">Z coordinate.</param>
		public static void Translate(float[] vector, float x, float y, float z) {
			vector[0] += x;
			vector[1] += y;
			vector[2] += z;
		}

		/// <summary>
		/// Translates the vector by the reversed translation.
		/// </summary>
		/// <param name="vector">Vector.</param>
		/// <param name="translation">Translation.(float[3])</param>
		public static void Translate_R(float[] vector, float[] translation) {
			Translate(vector, -translation[0], -translation[1], -translation[2]);
		}

		/// <summary>
		/// Returns the sum of the vectors.
		/// </summary>
		/// <returns>vector1 + vector2.</returns>
		public static float[] GetTranslated(float[] vector1, float[] vector2) {
			// A new array is returned and both inputs are left as they are.
			return new float[] { vector1[0] + vector2[0], vector1[1] + vector2[1], vector1[2] + vector2[2] };
		}

		/// <summary>
		/// Returns the difference of the vectors.
		/// </summary>
		/// <returns>vector1 - vector2.</returns>
		public static float[] GetTranslated_R(float[] vector1, float[] vector2) {
			return new float[] { vector1[0] - vector2[0], vector1[1] - vector2[1], vector1[2] - vector2[2] };
		}

		/// <summary>
		/// Multiplies the vector by the scalar.
		/// </summary>
		/// <param name="vector">Vector.</param>
		/// <param name="scalar">Scalar.</param>
		public static void Multiply(float[] vector, float scalar) {
			// A scalar of -1 flips the direction, which is how the mesh code turns normals around.
			Scale(vector, scalar, scalar, scalar);
		}

		/// <summary>
		/// Scales each component of the vector.
		/// </summary>
		/// <param name="vector">Vector.</param>
		/// <param name="scale">Scale.(float[3])</param>
		public static void Scale(float[] vector, float[] scale) {
			Scale(vector, scale[0], scale[1], scale[2]);
		}

		/// <summary>
		/// Scales each component of the vector.
		/// </summary>
		/// <param name="vector">Vector.</param>
		/// <param name="x">X scale.</param>
		/// <param name="y">Y scale.</param>
		/// <param name="z">Z scale.</param>
		public static void Scale(float[] vector, float x, float y, float z) {
			vector[0] *= x;
			vector[1] *= y;
			vector[2] *= z;
		}

		/// <summary>
		/// Returns the dot product of the vectors.
		/// </summary>
		public static float Dot(float[] vector1, float[] vector2) {
			return vector1[0] * vector2[0] + vector1[1] * vector2[1] + vector1[2] * vector2[2];
		}

		/// <summary>
		/// Returns the squared length of the vector.
		/// </summary>
		public static float GetLength2(float[] vector) {
			// The squared length needs no square root. For (3,4,0) it is 25.
			return Dot(vector, vector);
		}

		/// <summary>
		/// Normalizes the vector. A zero vector stays as it is.
		/// </summary>
		public static void Normalize(float[] vector) {
			float l = (float)System.Math.Sqrt(GetLength2(vector));
			// Dividing by a zero length would give infinite and NaN components.
			if(l == 0) return;
			Multiply(vector, 1 / l);
		}

		/// <summary>
		/// Returns the unit normal of the triangle whose corners come counter-clockwise.
		/// </summary>
		public static float[] GetVerticalVector(float[] v1, float[] v2, float[] v3) {
			// For (0,0,0), (1,0,0), (0,1,0) the result is (0,0,1).
			return GetNormalizedCross(GetTranslated_R(v2, v1), GetTranslated_R(v3, v1));
		}

		/// <summary>
		/// Returns the unit normal of the quad whose corners come counter-clockwise.
		/// </summary>
		public static float[] GetVerticalVector(float[] v1, float[] v2, float[] v3, float[] v4) {
			// This is the cross product of the diagonals v3 - v1 and v4 - v2, so a non-planar quad
			// still gets one direction. For the unit square from (0,0,0) counter-clockwise,
			// (1,1,0) × (-1,1,0) = (0,0,2), which normalizes to (0,0,1).
			return GetNormalizedCross(GetTranslated_R(v3, v1), GetTranslated_R(v4, v2));
		}

		internal static float[] GetNormalizedCross(float[] a, float[] b) {
			float[] cross = new float[] {
				a[1] * b[2] - a[2] * b[1],
				a[2] * b[0] - a[0] * b[2],
				a[0] * b[1] - a[1] * b[0]
			};
			Normalize(cross);
			return cross;
		}

		/// <summary>
		/// Returns the average of the vectors.
		/// </summary>
		public static float[] GetAverage(params float[][] vectors) {
			// With no vectors the sum is multiplied by 1/0 and every component comes out NaN.
			float[] average = new float[3];
			for(int i = 0; i < vectors.Length; i++) Translate(average, vectors[i]);
			Multiply(average, 1f / vectors.Length);
			return average;
		}

		/// <summary>
		/// Rotates the vector by degree around the axis (right-handed).
		/// </summary>
		/// <param name="vector">Vector.</param>
		/// <param name="axis">Axis of rotation.(float[3])</param>
		/// <param name="degree">Degree of rotation.</param>
		public static void Rotate(float[] vector, float[] axis, float degree) {
			Matrix.TransformVector(vector, Matrix.GetRotationMatrix(degree, axis[0], axis[1], axis[2]));
		}
	}
}
