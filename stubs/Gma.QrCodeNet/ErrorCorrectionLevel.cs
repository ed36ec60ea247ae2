// Stands in for Gma.QrCodeNet.Encoding.ErrorCorrectionLevel: the error correction levels of a QR code.
namespace Gma.QrCodeNet.Encoding
{
    public enum ErrorCorrectionLevel
    {
        L,
        M,
        Q,
        H
    }
}
