// Stands in for Gma.QrCodeNet.Encoding.QrCode: an encoded QR code.
namespace Gma.QrCodeNet.Encoding
{
    public class QrCode
    {
        public QrCode(BitMatrix matrix)
        {
            Matrix = matrix;
        }

        public BitMatrix Matrix { get; }
    }
}
