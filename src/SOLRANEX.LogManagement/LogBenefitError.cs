/*
 * Saves one benefit error record built from the request's Id, PaymentId and Error, then sets the
 * success flag. Nothing is validated here, and the flag is the only response data.
 */
using Common.Message.CommnuicationLogMessages;
using Common.Message.IntegrationMessages.Benefit;
using Framework.Core;
using SOLRANEX.DBHelper;

namespace SOLRANEX.LogManagement
{
    public class LogBenefitError : LogBenefitError<BenefitErrorReq, BenefitErrorRes> { }

    public class LogBenefitError<T, R> : TransformOperationBase<T, R>
        where T : BenefitErrorReq, new()
        where R : BenefitErrorRes, new()
    {
        /// <summary>
        /// Both overrides return true, which opts this operation out of the anonymous-access and
        /// maintenance-mode checks that the base class reads through these flags.
        /// </summary>
        public override bool AllowAnonymous { get { return true; } }
        protected override bool IgnoreCheckMaintenanceMode => true;

        protected override void Execute(T requestParameter, R responseParameter)
        {
            BenefitErrorDBHelper.SaveBenefitError(new Common.DbPropertyLayer.BenefitError()
            {
                Id = requestParameter.Id,
                PaymentId = requestParameter.PaymentId,
                Error = requestParameter.Error
            });

            responseParameter.Success = Framework.Definitions.SuccessEnum.True;
        }
    }
}
