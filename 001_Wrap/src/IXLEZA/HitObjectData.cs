/*
 * Turns the uint records that an OpenGL selection-mode pass writes into a list of HitObjectData.
 * Each entry holds the name-stack depth, the scaled minimum and maximum depth, and the names.
 * Selection.PickModel passes its buffer here after leaving select mode and then chooses among the
 * entries.
 */
using System;
using System.Collections.Generic;

namespace IXLEZA
{
    /// <summary>
    /// ヒットオブジェクトの情報をセレクション バッファーから抽出したり、セレクションバッファーを
    /// 代入してヒットオブジェクトの情報を保持し、利用者に提供したりする構造体です。
    /// </summary>
    public struct HitObjectData
    {
        /// <summary>
        /// 名前スタックの深度を表します。
        /// </summary>
        public int nameStackDepth;

        /// <summary>
        /// ヒットオブジェクトの視点座標系での座標値Zの最大値を表します。
        /// </summary>
        public double zMax;

        /// <summary>
        /// ヒットオブジェクトの視点座標系での座標値Zの最小値を表します。
        /// </summary>
        public double zMin;

        /// <summary>
        /// ヒットオブジェクトが保持するネームスタックを表します。
        /// </summary>
        public int[] names;

        public static List<HitObjectData> ParseSelectionBuffer(uint[] selectionBuffer)
        {
            List<HitObjectData> hitObjectDataList = new List<HitObjectData>();
            int index = 0;
            try
            {
                // Each record is a name count, then zMin, then zMax, then that many names. The
                // loop header has no increment because index is advanced by hand through every
                // field.
                for (index = 0; index < selectionBuffer.Length; )
                {
                    // A zero name count, including the zero-filled tail after the last record,
                    // stops the scan.
                    if (selectionBuffer[index] == 0)
                    {
                        break;
                    }
                    HitObjectData hitData = new HitObjectData();
                    hitData.nameStackDepth = (int)selectionBuffer[index++];
                    // Depth values span the full uint range, so dividing by 0xffffffff maps them
                    // to 0.0 through 1.0. For example, 0x80000000 becomes about 0.5.
                    hitData.zMin = (double)selectionBuffer[index++] / 0xffffffff;
                    hitData.zMax = (double)selectionBuffer[index++] / 0xffffffff;
                    hitData.names = new int[hitData.nameStackDepth];
                    for (int i = 0; i < hitData.nameStackDepth; i++)
                    {
                        hitData.names[i] = (int)selectionBuffer[index++];
                    }
                    hitObjectDataList.Add(hitData);
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                // A record cut off at the end of the buffer leaves index past Length. The records
                // parsed up to that point are then returned instead of an exception.
                if (index < selectionBuffer.Length)
                {
                    throw new Exception("ParseSelectionBuffer failed.", ex);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("ParseSelectionBuffer failed.", ex);
            }
            return hitObjectDataList;
        }
    }
}
