using Common.Message.mVisaMessages;

namespace SOLRANEX.mVisaManagement
{
    /// <summary>
    /// The mVisa switch's advice that a P2M payment did not complete (0220), answered 0230: recorded, and the payment
    /// reversed where it was stored (else when it comes).
    /// </summary>
    public class P2MAdviceService : P2MReversalBase<P2MReversalmVisaReq, P2MReversalmVisaRes>
    {
        /// <summary>
        /// 0230 is the reply type this service returns for the switch's 0220 advice.
        /// </summary>
        protected override string MessageTypeID
        {
            get { return "0230"; }
        }

        protected override string ServiceName
        {
            get { return "mVisaP2MAdvice"; }
        }
    }
}
