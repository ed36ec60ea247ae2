using System;

namespace Common.Exceptions
{
    /// <summary>
    /// A call that the caller is not allowed to make.
    /// </summary>
    public class SOLRANEXNotAuthorizedException : SOLRANEXException
    {
        public SOLRANEXNotAuthorizedException(string message)
            : base(message)
        {
        }

        public SOLRANEXNotAuthorizedException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
