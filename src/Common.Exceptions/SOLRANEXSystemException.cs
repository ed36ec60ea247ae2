using System;

namespace Common.Exceptions
{
    /// <summary>
    /// A request that cannot be processed: missing or invalid data, or a failed step.
    /// </summary>
    public class SOLRANEXSystemException : SOLRANEXException
    {
        public SOLRANEXSystemException(string message)
            : base(message)
        {
        }

        public SOLRANEXSystemException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
