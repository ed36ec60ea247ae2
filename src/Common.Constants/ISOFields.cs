namespace Common.Constants
{
    /// <summary>ISO 8583:1993 field numbers that Best Money names here (files that also import SOLRANEX.ISOEngine alias its ISOFields).</summary>
    public enum ISOFields
    {
        CardSequenceNr = 23,
        FunctionCode = 24,
        MsgReasonCode = 25,
        DateCapture = 17,
        RetrievalReferenceNr = 37,
        PINData = 52,
        SecurityRelatedControlInfo = 53,
        AdditionalAmounts = 54,
        IntAdditionalData = 55,
        OriginalDataElements = 56
    }
}
