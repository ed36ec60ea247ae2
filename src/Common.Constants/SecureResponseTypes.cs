namespace Common.Constants
{
    /// <summary>Whether a terminal's request succeeded, as the action code of its answer says.</summary>
    public enum SecureResponseTypes
    {
        SecureResponseSuccessNO = 0,
        SecureResponseSuccessYes = 1
    }
}
