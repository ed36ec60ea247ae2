namespace Common.Constants
{
    /// <summary>The middleware's action code of an invoice payments search that met a system error.</summary>
    public enum ActionCode
    {
        Success = 0,
        SystemError = 96
    }
}
