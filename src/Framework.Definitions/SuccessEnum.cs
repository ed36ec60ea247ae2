/*
 * Enums for SMS provider type, SMS submit status and operation outcome.
 */
using System;

namespace Framework.Definitions
{
    public enum SMSAPIType
    {
        None = 0,
        TWILIO = 1,
        VODAFONE = 2,
        IVAS = 3,
        UPG = 4,
        SmartSMSGateway = 5,
        ALSARIA = 6,
        NPGSMS = 7,
        MOMOPaySMS = 8,
        UPGSMS = 9,
        Smspoh = 10,
    }

    public enum SMSAPIStatus
    {
        /// <summary>
        /// FAILED_TO_SUBMIT is 0, so default(SMSAPIStatus) reads as a failure.
        /// </summary>
        FAILED_TO_SUBMIT = 0,
        SUBMITTED = 1
    }

    /// <summary>
    /// The later names are aliases for earlier values, so True equals Success (0) and Fail equals
    /// BusinessError (1); Enum.ToString on a shared value may return any one of its names.
    /// </summary>
    public enum SuccessEnum
    {
        Success = 0,
        BusinessError = 1,
        SystemException = 2,
        SystemError = 3,
        NotAuthorized = 4,
        PartiallySucceeded = 5,
        Successful = Success,
        SUCCESS = Success,
        success = Success,
        NoError = Success,
        Yes = Success,
        True = Success,
        Failure = BusinessError,
        Fail = BusinessError,
        No = BusinessError,
        Error = SystemError
    }
}
