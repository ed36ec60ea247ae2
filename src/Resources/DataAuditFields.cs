namespace Resources
{
    /// <summary>Names of the audit fields, as the portal's global resources DataAuditFields hold them.</summary>
    public static class DataAuditFields
    {
        public static string BankId
        {
            get { return "BankId"; }
        }
    }
}
