namespace Common.Constants
{
    /// <summary>How the audit log describes a changed field.</summary>
    public static class AuditDetailsConstants
    {
        /// <summary>{0}: field, {1}: value.</summary>
        public const string MessageForAdd = "{0}: {1}";
        /// <summary>{0}: field, {1}: old value, {2}: new value.</summary>
        public const string DefaultMessage = "{0}: changed from {1} to {2}";
    }
}
