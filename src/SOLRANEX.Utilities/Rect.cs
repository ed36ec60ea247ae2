/*
 * Holds four integer edges, laid out sequentially with 4-byte packing for unmanaged memory.
 */
using System.Runtime.InteropServices;

namespace SOLRANEX.Utilities
{
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct Rect
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }

}
