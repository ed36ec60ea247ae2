// Stands in for Gma.QrCodeNet.Encoding.QrEncoder: encodes a text with QRCoder and keeps its modules without the quiet zone.
using QRCoder;

namespace Gma.QrCodeNet.Encoding
{
    public class QrEncoder
    {
        private const int QRCoderQuietZone = 4;
        private readonly ErrorCorrectionLevel level;

        public QrEncoder(ErrorCorrectionLevel level)
        {
            this.level = level;
        }

        public bool TryEncode(string content, out QrCode qrCode)
        {
            qrCode = null;
            if (string.IsNullOrEmpty(content))
                return false;
            try
            {
                using (var generator = new QRCodeGenerator())
                using (QRCodeData data = generator.CreateQrCode(content, (QRCodeGenerator.ECCLevel)(int)level))
                {
                    int size = data.ModuleMatrix.Count - 2 * QRCoderQuietZone;
                    var modules = new bool[size, size];
                    for (int row = 0; row < size; row++)
                        for (int column = 0; column < size; column++)
                            modules[row, column] = data.ModuleMatrix[row + QRCoderQuietZone][column + QRCoderQuietZone];
                    qrCode = new QrCode(new BitMatrix(modules));
                    return true;
                }
            }
            catch (QRCoder.Exceptions.DataTooLongException)
            {
                return false;
            }
        }
    }
}
