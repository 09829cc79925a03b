using System;
using WGL;

namespace GLSharp
{
    /// <summary>
    /// ビットマップフォントの文字やテキストの情報を格納するクラスです。
    /// </summary>
    public class Metrics : ICloneable
    {
        /// <summary>
        /// 矩形の横幅 (gmBlackBoxX) を取得します。
        /// </summary>
        public float blackBoxX;

        /// <summary>
        /// 矩形の高さ (gmBlackBoxY) を取得します。
        /// </summary>
        public float blackBoxY;

        /// <summary>
        /// 矩形の厚さ (gmBlackBoxZ) を取得します。
        /// </summary>
        public float blackBoxZ;

        /// <summary>
        /// X座標 (gmptGlyphOrigin.x) を取得します。
        /// </summary>
        public float originX;

        /// <summary>
        /// Y座標 (gmptGlyphOrigin.y) を取得します。
        /// </summary>
        public float originY;

        /// <summary>
        /// Z座標 (gmptGlyphOrigin.z) を取得します。
        /// </summary>
        public float originZ;

        /// <summary>
        /// X座標の増分 (gmCellIncX) を取得します。
        /// </summary>
        public float cellX;

        /// <summary>
        /// Y座標の増分 (gmCellIncY) を取得します。
        /// </summary>
        public float cellY;

        /// <summary>
        /// Z座標の増分 (gmCellIncZ) を取得します。
        /// </summary>
        public float cellZ;

        /// <summary>
        /// GLSharp.Metricsクラスのインスタンスを初期化します。
        /// </summary>
        public Metrics()
        {
        }

        /// <summary>
        /// WGL.GlyphMetricsFloat構造体から、GLSharp.Metricsクラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="gmf">初期化に使用するWGL.GlyphMetricsFloat構造体</param>
        public Metrics(GlyphMetricsFloat gmf)
        {
            // Only the X and Y members are copied from gmf here; blackBoxZ, originZ and cellZ keep
            // their default of 0.
            blackBoxX = gmf.blackBoxX;
            blackBoxY = gmf.blackBoxY;
            cellX = gmf.cellIncX;
            cellY = gmf.cellIncY;
            originX = gmf.glyphOrigin.x;
            originY = gmf.glyphOrigin.y;
        }

        /// <summary>
        /// プロパティに格納されているデータを全て0にします。
        /// </summary>
        public void Reset()
        {
            // After this call the instance holds the same all-zero values as one made by the
            // parameterless constructor.
            this.blackBoxX = 0;
            this.blackBoxY = 0;
            this.blackBoxZ = 0;
            this.originX = 0;
            this.originY = 0;
            this.originZ = 0;
            this.cellX = 0;
            this.cellY = 0;
            this.cellZ = 0;
        }

        /// <summary>
        /// このインスタンスの情報を複製した新しいオブジェクトを生成します。
        /// </summary>
        /// <returns>このインスタンスの情報を複製した新しいオブジェクト</returns>
        public object Clone()
        {
            // Every field is a float, so this shallow copy shares no state: changing the clone
            // never affects this instance, and it is returned as object, so callers must cast it
            // to Metrics.
            return this.MemberwiseClone();
        }
    }
}
