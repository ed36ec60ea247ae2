using System;

namespace Common.Exceptions
{
    /// <summary>
    /// A broken business rule: the request is refused as it stands.
    /// </summary>
    public class SOLRANEXBusinessException : SOLRANEXException
    {
        public SOLRANEXBusinessException(string message)
            : base(message)
        {
        }

        public SOLRANEXBusinessException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
