namespace SOLRANEX.TLVParser
{
    /// <summary>EMV data given in the clear as hexadecimal TLV.</summary>
    public class EMVInfoPlainWrapper : EMVInfoWrapper
    {
    }
}
