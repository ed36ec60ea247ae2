namespace Common.Constants
{
    /// <summary>The middleware's action code of an invoice notification that the platform answered wrongly.</summary>
    public enum ActionsCodes
    {
        Success = 0,
        InvalidResponse = 3
    }
}
