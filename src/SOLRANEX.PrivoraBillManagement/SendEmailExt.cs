/*
 * Sends the request's email body to the single address held in the PrivoraBill email configuration
 * parameter, under a fixed subject, and reports success or failure from the send result.
 */
using System.Net.Mail;
using Common.Constants;
using Common.Exceptions;
using Common.Message.PrivoraBillMessages;
using Framework.Core;
using Framework.Manager;
using Framework.Definitions;

namespace SOLRANEX.PrivoraBillManagement
{
    public class SendEmail : SendEmail<SendEmailReq, SendEmailRes>
    {

    }

    public class SendEmail<T, R> : PrivoraBillOperationBase<T, R>
        where T : SendEmailReq, new()
        where R : SendEmailRes, new()
    {
        #region Protected Methods

        protected override void Execute(T requestParameter, R responseParameter)
        {
            // A blank body is rejected before the configuration is read, and a blank or missing
            // configured recipient is rejected next, so no send is attempted in either case.
            if (string.IsNullOrWhiteSpace(requestParameter.EmailBody))
            {
                throw new SOLRANEXSystemException(MwServerConstants.MessageBodyMissing);
            }

            string emailTo = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.PrivoraBillEmail);

            if (string.IsNullOrWhiteSpace(emailTo))
            {
                throw new SOLRANEXSystemException(MwServerConstants.EmailToMissing);
            }

            // The final true is passed to the inherited SendEmail helper; when that helper returns
            // false, the response gets Fail rather than an exception.
            bool isEmailSend = SendEmail(emailTo, "PrivoraBill - Contact Us", requestParameter.EmailBody, true);

            responseParameter.Success = isEmailSend ? SuccessEnum.Success : SuccessEnum.Fail;
        }

        #endregion
    }
}
