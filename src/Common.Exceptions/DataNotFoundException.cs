namespace Common.Exceptions
{
    /// <summary>
    /// The record a request names does not exist: the request is refused as a business error.
    /// </summary>
    public class DataNotFoundException : SOLRANEXBusinessException
    {
        public DataNotFoundException(string message)
            : base(message)
        {
        }
    }
}
