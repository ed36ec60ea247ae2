namespace SOLRANEX.ISOEngine
{
    /// <summary>How a dialect writes its fields.</summary>
    internal enum IsoForm
    {
        /// <summary>Type, bitmap (hexadecimal), lengths and numbers as ASCII text; binary data as its bytes.</summary>
        Ascii,
        /// <summary>Type, numbers and lengths packed two digits to a byte (BCD), bitmap as bytes, text as ASCII.</summary>
        Bcd,
        /// <summary>Every value given as hexadecimal digits and packed two to a byte; lengths count digits.</summary>
        Hex
    }
}
