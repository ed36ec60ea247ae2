namespace Common.Constants
{
    /// <summary>The middleware's action codes of a batch status inquiry.</summary>
    public enum ResponesCodeMapper
    {
        SuccessCode = 0,
        BussinessFaultCode = 1
    }
}
