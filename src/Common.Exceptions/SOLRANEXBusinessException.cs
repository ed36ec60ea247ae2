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

        /// <summary>A refusal whose message is meant for the user as it stands.</summary>
        public SOLRANEXBusinessException(string message, bool isUserMessage)
            : base(message)
        {
            IsUserMessage = isUserMessage;
        }

        public bool IsUserMessage { get; private set; }

        public SOLRANEXBusinessException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
