using System;

namespace Common.Exceptions
{
    /// <summary>
    /// An error that an operation raises on purpose; its message is shown to the caller.
    /// </summary>
    public class SOLRANEXException : Exception
    {
        public SOLRANEXException(string message)
            : base(message)
        {
        }

        public SOLRANEXException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
