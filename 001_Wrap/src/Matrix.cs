namespace GLSharp
{
	/// <summary>
	/// Provides float[16] matrix related functions.
	/// </summary>
	public static class Matrix
	{
		/// <summary>
		/// Degrees-to-radians factor (π / 180). Example: 90 * rpd ≈ 1.5708.
		/// </summary>
		public static float rpd = 0.017453292f;
		/// <summary>
		/// Radians-to-degrees factor (180 / π), the inverse of rpd.
		/// </summary>
		public static float dpr = 57.29578f;
		
		/// <summary>
		/// Returns the identity matrix.
		/// </summary>
		/// <returns>Identity matrix.</returns>
        public static float[] IdentityMatrix { get { return new float[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 }; } }

		/// <summary>
		/// Identifies the matrix.
		/// </summary>
		/// <param name="matrix">Float matrix.</param>
		public static void Identify(float[] matrix) {
			// Works in place, so the caller's array reference stays valid.
			for(int i = 0; i < 16; i++) matrix[i] = 0;
			matrix[0] = matrix[5] = matrix[10] = matrix[15] = 1;
		}
		
		/// <summary>
		/// Multiply the specified mat1 and mat2.
		/// </summary>
		/// <param name="mat1">Mat1.</param>
		/// <param name="mat2">Mat2.</param>
		public static void Multiply(float[] mat1, float[] mat2) {
            // Clones mat1 because its entries are overwritten while the old values are still being
            // read. The result is mat1 = mat1 × mat2, with column-major layout where mat[col * 4 +
            // row] holds an entry.
            float[] tmp = (float[])mat1.Clone();
            for (int i = 0; i < 4; i++) {
                for (int r = 0; r < 4; r++) {
                    // Entry (row i, column r) is the dot product of row i of the old mat1 (tmp[i],
                    // tmp[i+4], tmp[i+8], tmp[i+12]) with column r of mat2.
                    mat1[r * 4 + i] = tmp[i] * mat2[r * 4];
                    mat1[r * 4 + i] += tmp[i + 4] * mat2[1 + r * 4];
                    mat1[r * 4 + i] += tmp[i + 8] * mat2[2 + r * 4];
                    mat1[r * 4 + i] += tmp[i + 12] * mat2[3 + r * 4];
                }
            }
		}
		
		/// <summary>
		/// Gets the multiplied matrix (Multiples mat1 and mat2).
		/// </summary>
		/// <returns>The multiplied.</returns>
		/// <param name="mat1">Mat1.</param>
		/// <param name="mat2">Mat2.</param>
		public static float[] GetMultiplied(float[] mat1, float[] mat2) {
            // The clone only supplies a 16-element buffer. Every entry is overwritten below, and
            // mat1 is never modified.
            float[] tmp = (float[])mat1.Clone();
			for(int i = 0; i < 4; i++) {
				for(int r = 0; r < 4; r++) {
					tmp[r * 4 + i] = mat1[i] * mat2[r * 4];
					tmp[r * 4 + i] += mat1[i + 4] * mat2[1 + r * 4];
					tmp[r * 4 + i] += mat1[i + 8] * mat2[2 + r * 4];
					tmp[r * 4 + i] += mat1[i + 12] * mat2[3 + r * 4];
				}
			}
			return tmp;
		}
		
		/// <summary>
		/// Returns the transform matrix to translate in 3 dimensions.
		/// </summary>
		/// <returns>Transform matrix.</returns>
		/// <param name="x">X coordinate.</param>
		/// <param name="y">Y coordinate.</param>
		/// <param name="z">Z coordinate.</param>
		public static float[] GetTranslationMatrix(float x, float y, float z) {
            float[] trans = IdentityMatrix;
			trans[12] = x;
			trans[13] = y;
			trans[14] = z;
			return trans;
		}
		
		/// <summary>
		/// Returns the transform matrix to translate in 3 dimensions.
		/// </summary>
		/// <returns>Transform matrix.</returns>
		/// <param name="translation">Translation.(float[3])</param>
		public static float[] GetTranslationMatrix(float[] translation) {
            float[] trans = IdentityMatrix;
			trans[12] = translation[0];
			trans[13] = translation[1];
			trans[14] = translation[2];
			return trans;
		}
		
		/// <summary>
		/// Translate the matrix specified by x, y and z.
		/// </summary>
		/// <param name="mat">Matrix.</param>
		/// <param name="x">X coordinate.</param>
		/// <param name="y">Y coordinate.</param>
		/// <param name="z">Z coordinate.</param>
		public static void Translate(float[] mat, float x, float y, float z) {
            float[] trans = IdentityMatrix;
			trans[12] = x;
			trans[13] = y;
			trans[14] = z;
            // Clone before writing, because mat[12..15] are both read and written in the loop.
            float[] tmp = (float[])mat.Clone();
			for(int i = 0; i < 4; i++) {
				for(int r = 3; r < 4; r++) {
					// Only column 3 is recomputed, because multiplying by a translation leaves the
					// first three columns unchanged. Example: identity translated by (1, 2, 3)
					// gives mat[12..14] = 1, 2, 3.
					mat[r * 4 + i] = tmp[i] * trans[r * 4];
					mat[r * 4 + i] += tmp[i + 4] * trans[1 + r * 4];
					mat[r * 4 + i] += tmp[i + 8] * trans[2 + r * 4];
					// trans[15] is 1, so this term is added without a multiply.
					mat[r * 4 + i] += tmp[i + 12];
				}
			}
		}
		
		/// <summary>
		/// Translate the matrix specified by translation.
		/// </summary>
		/// <param name="mat">Matrix.</param>
		/// <param name="translation">Translation.(float[3])</param>
		public static void Translate(float[] mat, float[] translation) {
			float[] trans = IdentityMatrix;
			trans[12] = translation[0];
			trans[13] = translation[1];
			trans[14] = translation[2];
            float[] tmp = (float[])mat.Clone();
			for(int i = 0; i < 4; i++) {
				for(int r = 3; r < 4; r++) {
					mat[r * 4 + i] = tmp[i] * trans[r * 4];
					mat[r * 4 + i] += tmp[i + 4] * trans[1 + r * 4];
					mat[r * 4 + i] += tmp[i + 8] * trans[2 + r * 4];
					mat[r * 4 + i] += tmp[i + 12];
				}
			}
		}
		
		/// <summary>
		/// Returns the transform matrix to rotate with degree and normalized vector(x y z).
		/// </summary>
		/// <returns>The rotation matrix.</returns>
		/// <param name="degree">Degree of rotation.</param>
		/// <param name="x">The x coordinate.</param>
		/// <param name="y">The y coordinate.</param>
		/// <param name="z">The z coordinate.</param>
		public static float[] GetRotationMatrix(float degree, float x, float y, float z) {
            float[] rot = IdentityMatrix;
            float cr, sr, t;
			
			cr = (float)System.Math.Cos(System.Math.PI / 180.0 * degree);
			sr = (float)System.Math.Sin(System.Math.PI / 180.0 * degree);
			t = 1 - cr;
			
			// The axis is normalized here, so callers may pass any non-zero length. Example: (0,
			// 0, 5) becomes (0, 0, 1).
			float l = (float)System.Math.Sqrt(x * x + y * y + z * z);
			x /= l;
			y /= l;
			z /= l;
			
			// This check stays ahead of any use of x, y and z. A zero-length axis makes the
			// divisions above produce NaN, and returning the identity here discards them.
			if(l == 0) return rot;
			
			// Axis-angle (Rodrigues) terms are written column-major into the upper 3×3 block.
			// Entries 3, 7, 11, 12, 13, 14 and 15 keep their identity values.
			rot[0] = x * x * t + cr;
			rot[4] = x * y * t - z * sr;
			rot[8] = x * z * t + y * sr;
			rot[1] = y * x * t + z * sr;
			rot[5] = y * y * t + cr;
			rot[9] = y * z * t - x * sr;
			rot[2] = x * z * t - y * sr;
			rot[6] = y * z * t + x * sr;
			rot[10] = z * z * t + cr;
			
			return rot;
		}
		
		/// <summary>
		/// Rotates the matrix with degree and normalized vector(x y z).
		/// </summary>
		/// <param name="degree">Degree of rotation.</param>
		/// <param name="x">The x coordinate.</param>
		/// <param name="y">The y coordinate.</param>
		/// <param name="z">The z coordinate.</param>
		public static void Rotate(float[] mat, float degree, float x, float y, float z) {
            float[] rot = GetRotationMatrix(degree, x, y, z);
            float[] tmp = (float[])mat.Clone();
			for(int i = 0;i < 4;i ++) {
				for(int r = 0;r < 4; r ++) {
					// The fourth term is omitted because rot[3], rot[7] and rot[11] are 0. For r =
					// 3 the sum is 0 and is replaced on the next write.
					mat[r * 4 + i] = tmp[i] * rot[r * 4];
					mat[r * 4 + i] += tmp[i + 4] * rot[1 + r * 4];
					mat[r * 4 + i] += tmp[i + 8] * rot[2 + r * 4];
				}
				// Restores column 3 from the old matrix, since rot[15] = 1 and rot[12..14] = 0.
				// This keeps the translation and w column as they were.
				mat[12 + i] = tmp[i + 12];
			}
		}

		/// <summary>
		/// Gets the transform matrix specified by RPY angle.
		/// </summary>
		/// <returns>Transform matrix.</returns>
		/// <param name="roll">Roll.</param>
		/// <param name="pitch">Pitch.</param>
		/// <param name="yaw">Yaw.</param>
		public static float[] GetRotationMatrixRPY(float roll, float pitch, float yaw) {
            float[] transform = new float[16];
			
			roll *= rpd;
			pitch *= rpd;
			yaw *= rpd;
			
			float cp = (float)System.Math.Cos(pitch);
			float sp = (float)System.Math.Sin(pitch);
			
			float cy = (float)System.Math.Cos(yaw);
			float sy = (float)System.Math.Sin(yaw);
			
			float cr = (float)System.Math.Cos(roll);
			float sr = (float)System.Math.Sin(roll);
			
			// The entries equal Rz(roll) · Ry(pitch) · Rx(yaw) in column-major order. Translation
			// entries stay 0 from the new array, and only [15] is set to 1.
			transform[0] = cr * cp;
			transform[1] = sr * cp;
			transform[2] = -sp;
			transform[4] = -sr * cy + cr * sp * sy;
			transform[5] = cr * cy + sr * sp * sy;
			transform[6] = cp * sy;
			transform[8] = sr * sy + cr * sp * cy;
			transform[9] = -cr * sy + sr * sp * cy;
			transform[10] = cp * cy;
			transform[15] = 1;
			
			return transform;
		}
		
		/// <summary>
		/// Gets the transform matrix specified by HPB angle. The Common Airplane Cordinate System is XYZ = North East Down.
		/// </summary>
		/// <returns>Transform matrix.</returns>
		/// <param name="head">Head.</param>
		/// <param name="pitch">Pitch.</param>
		/// <param name="bank">Bank.</param>
		public static float[] GetRotationMatrixHPB(float head, float pitch, float bank) {
            float[] transform = new float[16];
			
			head *= rpd;
			pitch *= rpd;
			bank *= rpd;
			
			float ch = (float)System.Math.Cos(head);
			float sh = (float)System.Math.Sin(head);
			
			float cp = (float)System.Math.Cos(pitch);
			float sp = (float)System.Math.Sin(pitch);
			
			float cb = (float)System.Math.Cos(bank);
			float sb = (float)System.Math.Sin(bank);
			
			// The entries equal Ry(head) · Rx(pitch) · Rz(bank) in column-major order. With the
			// NED axes this matches the summary above.
			transform[0] = ch * cb + sh * sp * sb;
			transform[1] = cp * sb;
			transform[2] = -sh * cb + ch * sp * sb;
			transform[4] = -ch * sb + sh * sp * cb;
			transform[5] = cp * cb;
			transform[6] = sh * sb + ch * sp * cb;
			transform[8] = sh * cp;
			transform[9] = -sp;
			transform[10] = ch * cp;
			transform[15] = 1;
			
			return transform;
		}
		
		/// <summary>
		/// Returns the HPB angle from the rotation float[16] matrix. The Common Airplane Cordinate System is XYZ = North East Down.
		/// </summary>
		/// <returns>HPB angle.</returns>
		/// <param name="rotation">Rotation matrix.</param>
		public static float[] GetHPBAngleFromRotationMatrix(float[] rotation) {
			float[] angle = new float[3];
			
			// Asin limits pitch to [-90°, 90°], so cp is never negative. That lets the atan2 calls
			// below divide out cp without flipping signs.
			angle[1] = -(float)System.Math.Asin(rotation[9]);
			
			float cp = (float)System.Math.Cos(angle[1]);
			
			// With pitch at exactly ±90°, head and bank act about the same axis and only their
			// combination is recoverable. Head is therefore fixed at 0.
			if(cp == 0) {
				angle[2] = (float)System.Math.Atan2(rotation[4], rotation[0]);
				angle[0] = 0;
				angle[0] *= dpr;
				angle[1] *= dpr;
				angle[2] *= dpr;
			} else {
				angle[2] = (float)System.Math.Atan2(rotation[1], rotation[5]);
				// Asin alone only gives head in [-90°, 90°]. rotation[10] = cos(head) * cp, so a
				// negative value moves head to the other half. Example: head 120° gives asin =
				// 60°, then 180 - 60 = 120.
				angle[0] = (float)System.Math.Asin(rotation[8] / cp);
				angle[0] *= dpr;
				angle[1] *= dpr;
				angle[2] *= dpr;
				if(rotation[10] < 0) angle[0] = 180 - angle[0];
			}
			// Returned in degrees as [head, pitch, bank].
			return angle;
		}
		
		/// <summary>
		/// Returns the RPY angle from the rotation float[16] matrix. The Common Airplane Cordinate System is XYZ = North East Down.
		/// </summary>
		/// <returns>RPY angle.</returns>
		/// <param name="rotation">Rotation matrix.</param>
		public static float[] GetRPYAngleFromRotationMatrix(float[] rotation) {
			float[] angle = new float[3];
			
			// rotation[2] = -sin(pitch) for a matrix built by GetRotationMatrixRPY.
			angle[1] = -(float)System.Math.Asin(rotation[2]);
			
			float cp = (float)System.Math.Cos(angle[1]);
			
			// Gimbal case: yaw is fixed at 0 and the combined rotation is put into roll.
			if(cp == 0) {
				angle[0] = (float)System.Math.Atan2(-rotation[4], rotation[5]);
				angle[2] = 0;
				angle[0] *= dpr;
				angle[1] *= dpr;
				angle[2] *= dpr;
			} else {
				// atan2(cp·sy, cp·cy) gives yaw over the full range. cp > 0 here, so it cancels
				// out.
				angle[2] = (float)System.Math.Atan2(rotation[6], rotation[10]);
				angle[0] = (float)System.Math.Atan2(rotation[1], rotation[0]);
				angle[0] *= dpr;
				angle[1] *= dpr;
				angle[2] *= dpr;
			}
			// Returned in degrees as [roll, pitch, yaw].
			return angle;
		}
		
		/// <summary>
		/// Gets the scaling matrix, with the scaling of x, y and z.
		/// </summary>
		/// <returns>Scaling matrix.</returns>
		/// <param name="x">X.</param>
		/// <param name="y">Y.</param>
		/// <param name="z">The z coordinate.</param>
		public static float[] GetScalingMatrix(float x, float y, float z) {
            float[] scale = IdentityMatrix;
			scale[0] = x;
			scale[5] = y;
			scale[10] = z;
			return scale;
		}
		
		/// <summary>
		/// Gets the scaling matrix, with the scaling x, y and z specified by scale.(float[3])
		/// </summary>
		/// <returns>Scaling matrix.</returns>
		/// <param name="scale">Scale.</param>
		public static float[] GetScalingMatrix(float[] scale) {
            float[] scalemat = IdentityMatrix;
			scalemat[0] = scale[0];
			scalemat[5] = scale[1];
			scalemat[10] = scale[2];
			return scalemat;
		}
		
		/// <summary>
		/// Scale the specified matrix, x, y and z.
		/// </summary>
		/// <param name="matrix">matrix.</param>
		/// <param name="x">The x coordinate.</param>
		/// <param name="y">The y coordinate.</param>
		/// <param name="z">The z coordinate.</param>
		public static void Scale(float[] matrix, float x, float y, float z) {
			// Scaling columns 0–2 equals mat × S. The translation column 12–15 is left unchanged.
			matrix[0] *= x;
			matrix[1] *= x;
			matrix[2] *= x;
			matrix[3] *= x;
			
			matrix[4] *= y;
			matrix[5] *= y;
			matrix[6] *= y;
			matrix[7] *= y;
			
			matrix[8] *= z;
			matrix[9] *= z;
			matrix[10] *= z;
			matrix[11] *= z;
			
		}
		
		/// <summary>
		/// Scale the specified matrix and scale.(float[3])
		/// </summary>
		/// <param name="matrix">matrix.</param>
		/// <param name="scale">scale.</param>
		public static void Scale(float[] matrix, float[] scale) {
			matrix[0] *= scale[0];
			matrix[1] *= scale[0];
			matrix[2] *= scale[0];
			matrix[3] *= scale[0];
			
			matrix[4] *= scale[1];
			matrix[5] *= scale[1];
			matrix[6] *= scale[1];
			matrix[7] *= scale[1];
			
			matrix[8] *= scale[2];
			matrix[9] *= scale[2];
			matrix[10] *= scale[2];
			matrix[11] *= scale[2];
		}

        /// <summary>
        /// Transform the vector with the matrix.
        /// </summary>
        /// <param name="vector"></param>
        /// <param name="matrix"></param>
		public static void TransformVector(float[] vector, float[] matrix) {
			// Copy first, because vector[0] is overwritten before it is needed for vector[1] and
			// vector[2].
			float[] nv = new float[]{vector[0], vector[1],vector[2]};
			// The vector is treated as a point with w = 1, so the translation is added. Row 3 of
			// the matrix is not used, so there is no perspective divide.
			vector[0] = nv[0] * matrix[0] + nv[1] * matrix[4] + nv[2] * matrix[8] + matrix[12];
			vector[1] = nv[0] * matrix[1] + nv[1] * matrix[5] + nv[2] * matrix[9] + matrix[13];
			vector[2] = nv[0] * matrix[2] + nv[1] * matrix[6] + nv[2] * matrix[10] + matrix[14];
		}
		
		/// <summary>
		/// Returns the vector transformed by the matrix.
		/// </summary>
		/// <returns>The transformed vector.</returns>
		/// <param name="vector">Vector.</param>
		/// <param name="matrix">Matrix.</param>
		public static float[] GetTransformedVector(float[] vector, float[] matrix) {
			// The initial values are all overwritten. The result is always a new float[3], and
			// vector is left unchanged.
			float[] v = new float[]{vector[0], vector[1],vector[2]};
			v[0] = vector[0] * matrix[0] + vector[1] * matrix[4] + vector[2] * matrix[8] + matrix[12];
			v[1] = vector[0] * matrix[1] + vector[1] * matrix[5] + vector[2] * matrix[9] + matrix[13];
			v[2] = vector[0] * matrix[2] + vector[1] * matrix[6] + vector[2] * matrix[10] + matrix[14];
			return v;
		}

        /// <summary>
        /// Converts a float matrix to a double matrix.
        /// </summary>
        /// <param name="matrix"></param>
        /// <returns></returns>
        public static double[] ToDouble(float[] matrix) {
			// Output is always 16 long. A longer input throws IndexOutOfRangeException, and a
			// shorter one leaves the remaining entries 0.
			double[] ret = new double[16];
			for(int i = 0; i < matrix.Length; i++) {
				ret[i] = matrix[i];
			}
			return ret;
		}

        /// <summary>
        /// Converts a double matrix to a float matrix.
        /// </summary>
        /// <param name="matrix"></param>
        /// <returns></returns>
		public static float[] ToFloat(double[] matrix) {
			// Output is always 16 long. A longer input throws IndexOutOfRangeException, and a
			// shorter one leaves the remaining entries 0. Values are narrowed to float precision.
			float[] ret = new float[16];
			for(int i = 0; i < matrix.Length; i++) {
				ret[i] = (float)matrix[i];
			}
			return ret;
		}
		
		/// <summary>
		/// Gets the determinant of the matrix.
		/// </summary>
		/// <returns>Determinant of the matrix.</returns>
		/// <param name="m">Matrix.</param>
		public static float Determinant(float[] m) {
            float dtr = 0;
            // Full 24-term permutation expansion. The determinant is the same under transposition,
            // so row- or column-major storage gives the same value.
            dtr += m[0] * m[5] * m[10] * m[15];
            dtr += m[0] * m[9] * m[14] * m[7];
            dtr += m[0] * m[13] * m[6] * m[11];
            dtr += m[4] * m[1] * m[14] * m[11];
            dtr += m[4] * m[9] * m[2] * m[15];
            dtr += m[4] * m[13] * m[10] * m[3];
            dtr += m[8] * m[1] * m[6] * m[15];
            dtr += m[8] * m[5] * m[14] * m[3];
            dtr += m[8] * m[13] * m[2] * m[7];
            dtr += m[12] * m[1] * m[10] * m[7];
            dtr += m[12] * m[5] * m[2] * m[11];
            dtr += m[12] * m[9] * m[6] * m[3];
            dtr -= m[0] * m[5] * m[14] * m[11];
            dtr -= m[0] * m[9] * m[6] * m[15];
            dtr -= m[0] * m[13] * m[10] * m[7];
            dtr -= m[4] * m[1] * m[10] * m[15];
            dtr -= m[4] * m[9] * m[14] * m[3];
            dtr -= m[4] * m[13] * m[2] * m[11];
            dtr -= m[8] * m[1] * m[14] * m[7];
            dtr -= m[8] * m[5] * m[2] * m[15];
            dtr -= m[8] * m[13] * m[6] * m[3];
            dtr -= m[12] * m[1] * m[6] * m[11];
            dtr -= m[12] * m[5] * m[10] * m[3];
            dtr -= m[12] * m[9] * m[2] * m[7];
			
			return dtr;
		}
		
		/// <summary>
		/// Gets the inverse matrix.
		/// </summary>
		/// <returns>The inverse.</returns>
		/// <param name="m">Matrix.</param>
		public static float[] GetInverse(float[] m) {
			float det = Determinant(m);
			// Only an exactly zero determinant returns null, so callers must check for null. A
			// nearly singular matrix still returns very large values.
			if(det == 0) return null;
			
			float[] inv = new float[16];
			// Each entry is a cofactor placed in transposed position, forming the adjugate. The
			// loop below divides every entry by det.
			inv[0] = (m[5] * m[10] * m[15] + m[9] * m[14] * m[7] + m[13] * m[6] * m[11]
	           - m[5] * m[14] * m[11] - m[9] * m[6] * m[15] - m[13] * m[10] * m[7]);
			inv[4] = (m[4] * m[14] * m[11] + m[8] * m[6] * m[15] + m[12] * m[10] * m[7]
	           - m[4] * m[10] * m[15] - m[8] * m[14] * m[7] - m[12] * m[6] * m[11]);
			inv[8] = (m[4] * m[9] * m[15] + m[8] * m[13] * m[7] + m[12] * m[5] * m[11]
	           - m[4] * m[13] * m[11] - m[8] * m[5] * m[15] - m[12] * m[9] * m[7]);
			inv[12] = (m[4] * m[13] * m[10] + m[8] * m[5] * m[14] + m[12] * m[9] * m[6]
	           - m[4] * m[9] * m[14] - m[8] * m[13] * m[6] - m[12] * m[5] * m[10]);
			inv[1] = (m[1] * m[14] * m[11] + m[9] * m[2] * m[15] + m[13] * m[10] * m[3]
	           - m[1] * m[10] * m[15] - m[9] * m[14] * m[3] - m[13] * m[2] * m[11]);
			inv[5] = (m[0] * m[10] * m[15] + m[8] * m[14] * m[3] + m[12] * m[2] * m[11]
	           - m[0] * m[14] * m[11] - m[8] * m[2] * m[15] - m[12] * m[10] * m[3]);
			inv[9] = (m[0] * m[13] * m[11] + m[8] * m[1] * m[15] + m[12] * m[9] * m[3]
	           - m[0] * m[9] * m[15] - m[8] * m[13] * m[3] - m[12] * m[1] * m[11]);
			inv[13] = (m[0] * m[9] * m[14] + m[8] * m[13] * m[2] + m[12] * m[1] * m[10]
	           - m[0] * m[13] * m[10] - m[8] * m[1] * m[14] - m[12] * m[9] * m[2]);
			inv[2] = (m[1] * m[6] * m[15] + m[5] * m[14] * m[3] + m[13] * m[2] * m[7]
	           - m[1] * m[14] * m[7] - m[5] * m[2] * m[15] - m[13] * m[6] * m[3]);
			inv[6] = (m[0] * m[14] * m[7] + m[4] * m[2] * m[15] + m[12] * m[6] * m[3]
	           - m[0] * m[6] * m[15] - m[4] * m[14] * m[3] - m[12] * m[2] * m[7]);
			inv[10] = (m[0] * m[5] * m[15] + m[4] * m[13] * m[3] + m[12] * m[1] * m[7]
	           - m[0] * m[13] * m[7] - m[4] * m[1] * m[15] - m[12] * m[5] * m[3]);
			inv[14] = (m[0] * m[13] * m[6] + m[4] * m[1] * m[14] + m[12] * m[5] * m[2]
	           - m[0] * m[5] * m[14] - m[4] * m[13] * m[2] - m[12] * m[1] * m[6]);
			inv[3] = (m[1] * m[10] * m[7] + m[5] * m[2] * m[11] + m[9] * m[6] * m[3]
	           - m[1] * m[6] * m[11] - m[5] * m[10] * m[3] - m[9] * m[2] * m[7]);
			inv[7] = (m[0] * m[6] * m[11] + m[4] * m[10] * m[3] + m[8] * m[2] * m[7]
	           - m[0] * m[10] * m[7] - m[4] * m[2] * m[11] - m[8] * m[6] * m[3]);
			inv[11] = (m[0] * m[9] * m[7] + m[4] * m[1] * m[11] + m[8] * m[5] * m[3]
	           - m[0] * m[5] * m[11] - m[4] * m[9] * m[3] - m[8] * m[1] * m[7]);
			inv[15] = (m[0] * m[5] * m[10] + m[4] * m[9] * m[2] + m[8] * m[1] * m[6]
	           - m[0] * m[9] * m[6] - m[4] * m[1] * m[10] - m[8] * m[5] * m[2]);

			for(int i = 0; i < inv.Length; i++) inv[i] /= det;
			return inv;
		}
	}
}
