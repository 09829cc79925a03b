/*
 * Parameters for glPixelStore: UNPACK entries govern reading client memory into OpenGL, PACK
 * entries writing back out.
 */
using System;
namespace GL
{
    [Flags]
    public enum PixelStoreType : uint {
        UNPACK_SWAP_BYTES = 3312,
        UNPACK_LSB_FIRST = 3313,
        UNPACK_ROW_LENGTH = 3314,
        UNPACK_SKIP_ROWS = 3315,
        UNPACK_SKIP_PIXELS = 3316,
        UNPACK_ALIGNMENT = 3317,
        /// <summary>
        /// PACK codes mirror the UNPACK codes, each 16 higher.
        /// </summary>
        PACK_SWAP_BYTES = 3328,
        PACK_LSB_FIRST = 3329,
        PACK_ROW_LENGTH = 3330,
        PACK_SKIP_ROWS = 3331,
        PACK_SKIP_PIXELS = 3332,
        PACK_ALIGNMENT = 3333,
    }
}
