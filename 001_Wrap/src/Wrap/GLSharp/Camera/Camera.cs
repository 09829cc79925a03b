/*
 * Holds a perspective projection and a look-at view, and moves the view by editing the position,
 * center and up arrays in place. ApplyProjection and ApplyCameraPosition multiply the current GL
 * matrix, so the caller picks the matrix mode and loads identity first. Each move or rotate call
 * first rebuilds the view frame from the current arrays through GetViewAxes, then shifts or
 * rotates the position about the center.
 */
using System.Drawing;

namespace GLSharp
{
    /// <summary>
    /// 透視投影と視点（位置・固視点・上方向）を保持するカメラです。
    /// 視点を動かすメソッドは position、center、up の配列をその場で書き換えます。
    /// </summary>
    public class Camera
    {
        /// <summary>
        /// カメラの位置です。
        /// </summary>
        public float[] position;

        /// <summary>
        /// カメラの固視点（回転中心）です。
        /// </summary>
        public float[] center;

        /// <summary>
        /// カメラの上方向です。
        /// </summary>
        public float[] up;

        /// <summary>
        /// 縦方向の視野角（度）です。
        /// </summary>
        public float fovy = 45f;

        /// <summary>
        /// 前方クリップ面までの距離です。
        /// </summary>
        public float zNear = 1f;

        /// <summary>
        /// 後方クリップ面までの距離です。
        /// </summary>
        public float zFar = 1000f;

        /// <summary>
        /// Holds width divided by height, and stays 1 until SetAspect runs.
        /// </summary>
        private float aspect = 1f;

        /// <summary>
        /// 位置、固視点、上方向を gluLookAt と同じ形で指定してカメラを作成します。
        /// </summary>
        public Camera(float[] position, float[] center, float[] up)
        {
            // The clones keep the camera from sharing the caller's arrays, so later in-place moves
            // leave those arrays unchanged.
            this.position = (float[])position.Clone();
            this.center = (float[])center.Clone();
            this.up = (float[])up.Clone();
        }

        /// <summary>
        /// クライアント領域の大きさから投影の縦横比を設定します。
        /// </summary>
        public void SetAspect(Size clientSize)
        {
            // A zero height is treated as 1, so the ratio becomes the width instead of infinity;
            // for example, 800x600 gives 1.333.
            aspect = (float)clientSize.Width / (clientSize.Height == 0 ? 1 : clientSize.Height);
        }

        /// <summary>
        /// 現在の行列に透視投影を掛けます。
        /// </summary>
        public void ApplyProjection()
        {
            GLU.glu.Perspective(fovy, aspect, zNear, zFar);
        }

        /// <summary>
        /// 現在の行列（モデルビュー）に視点変換を掛けます。
        /// </summary>
        public void ApplyCameraPosition()
        {
            GLU.glu.LookAt(position[0], position[1], position[2], center[0], center[1], center[2], up[0], up[1], up[2]);
        }

        /// <summary>
        /// 位置から固視点までの距離を返します。
        /// </summary>
        public float GetDistanceFromCenter()
        {
            // Takes the square root of the squared length of the offset between position and
            // center.
            return (float)System.Math.Sqrt(Vector.GetLength2(Vector.GetTranslated_R(position, center)));
        }

        /// <summary>
        /// 位置と固視点を視点の軸（x:右、y:上、z:固視点から視点の方向）に沿って一緒に移動します。
        /// </summary>
        public void TranslateWithCenterOnView(float dx, float dy, float dz)
        {
            float[] x, y, z;
            GetViewAxes(out x, out y, out z);
            for (int i = 0; i < 3; i++)
            {
                // Each axis is weighted by its delta, and both points move by the same amount, so
                // the view direction and distance stay the same.
                float move = x[i] * dx + y[i] * dy + z[i] * dz;
                position[i] += move;
                center[i] += move;
            }
        }

        /// <summary>
        /// 視点の上方向の軸を中心に、位置を固視点の周りで回転します。
        /// </summary>
        public void RotateOnViewH(float degree)
        {
            float[] x, y, z;
            GetViewAxes(out x, out y, out z);
            // Passing y as both the axis and viewUp leaves it unrotated, so up is reset to the up
            // axis made perpendicular to the view.
            RotateAroundCenter(y, y, degree);
        }

        /// <summary>
        /// 視点の右方向の軸を中心に、位置と上方向を固視点の周りで回転します。
        /// </summary>
        public void RotateOnViewV(float degree)
        {
            float[] x, y, z;
            GetViewAxes(out x, out y, out z);
            // Passing y as viewUp tilts the up vector together with the offset, so it stays
            // perpendicular to the new view direction.
            RotateAroundCenter(x, y, degree);
        }

        /// <summary>
        /// 固視点から位置までの距離を factor 倍にします。
        /// </summary>
        public void Zoom(float factor)
        {
            for (int i = 0; i < 3; i++)
            {
                // Scales the offset from the center; for example, with center 0, position 10 and
                // factor 0.5, the new position is 5.
                position[i] = center[i] + (position[i] - center[i]) * factor;
            }
        }

        /// <summary>
        /// 位置、固視点、上方向を設定します。
        /// </summary>
        public void LookAt(float[] position, float[] center, float[] up)
        {
            // Copies into the arrays made by the constructor, so a source longer than the array it
            // is copied into makes CopyTo throw.
            position.CopyTo(this.position, 0);
            center.CopyTo(this.center, 0);
            up.CopyTo(this.up, 0);
        }

        /// <summary>
        /// Builds the view frame: z points from the center toward the position, x is up × z and y
        /// is z × x. This gives three unit axes at right angles, with y as up made perpendicular to
        /// z.
        /// </summary>
        private void GetViewAxes(out float[] x, out float[] y, out float[] z)
        {
            z = Vector.GetTranslated_R(position, center);
            Vector.Normalize(z);
            x = Vector.GetNormalizedCross(up, z);
            y = Vector.GetNormalizedCross(z, x);
        }

        /// <summary>
        /// Rotates the offset and viewUp by degree about the axis, then writes center plus offset
        /// to position and viewUp to up. This keeps the distance to the center unchanged.
        /// </summary>
        private void RotateAroundCenter(float[] axis, float[] viewUp, float degree)
        {
            float[] offset = Vector.GetTranslated_R(position, center);
            Vector.Rotate(offset, axis, degree);
            Vector.Rotate(viewUp, axis, degree);
            for (int i = 0; i < 3; i++)
            {
                position[i] = center[i] + offset[i];
                up[i] = viewUp[i];
            }
        }
    }
}
