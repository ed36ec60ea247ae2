namespace Common.Constants.EbsConstants
{
    /// <summary>EBS sub-fields of the additional data fields, by their data id.</summary>
    public enum EbsSubFields
    {
        _010_DESTINATION_ACCOUNT = 10,
        _011_VENDOR_INSTITUTION = 11,
        _012_PERSONAL_PAYMENT_INFO = 12,
        _029_ADDITIONAL_TEXTUAL_DATA = 29,
        _062_CARD_TRANSFER = 62,
        _070_NEW_PIN = 70,
        _090_TRANSACTION_SUB_CODE = 90
    }
}
