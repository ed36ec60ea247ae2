// Stands in for Gma.QrCodeNet.Encoding.BitMatrix: the dark (true) and light modules of a QR code, without quiet zone.
namespace Gma.QrCodeNet.Encoding
{
    public class BitMatrix
    {
        public BitMatrix(bool[,] modules)
        {
            InternalArray = modules;
        }

        public bool[,] InternalArray { get; }

        public int Width => InternalArray.GetLength(0);

        /// <summary>
        /// Only reads here; Gma.QrCodeNet's BitMatrix indexer also sets a module.
        /// </summary>
        public bool this[int i, int j] => InternalArray[i, j];
    }
}
