using Common.Message.mVisaMessages;

namespace SOLRANEX.mVisaManagement
{
    /// <summary>The mVisa switch's reversal of a P2M payment (0420), answered 0430.</summary>
    public class P2MReversalService : P2MReversalBase<P2MReversalmVisaReq, P2MReversalmVisaRes>
    {
        /// <summary>
        /// Message type of the reply; the 0420 reversal is answered with 0430.
        /// </summary>
        protected override string MessageTypeID
        {
            get { return "0430"; }
        }

        protected override string ServiceName
        {
            get { return "mVisaP2MReversal"; }
        }
    }
}
