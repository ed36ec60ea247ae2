namespace SOLRANEX.Utilities
{
    public enum ReportType
    {
        Merchant,
        Transaction,
        Both
    };


}
