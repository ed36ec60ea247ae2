using System;

namespace Framework.Core
{
    /// <summary>
    /// An exception that an operation met, kept until the operation saves its communication log, then logged with
    /// the log's id.
    /// </summary>
    public class ExceptionDetails
    {
        public ExceptionDetails(Exception exception)
            : this(exception, null)
        {
        }

        public ExceptionDetails(Exception exception, object data)
        {
            Exception = exception;
            Data = data;
        }

        public Exception Exception { get; private set; }

        /// <summary>What the operation was handling when the exception happened.</summary>
        public object Data { get; private set; }
    }
}
