/*
 * Advice and reversal requests each wrap an ISO message held as an ExternalResponseBase, and their
 * replies return a raw response byte buffer. The advice and reversal types have the same shape and
 * differ only by name.
 */
using Common.Message.IntegrationMessages;
using Framework.Definitions.Transform;

namespace Common.Message.mVisaMessages
{
    public class P2MAdviceReq : TransformRequestBase
    {
        public ExternalResponseBase IsoMessage { get; set; }
    }

    public class P2MReversalmVisaReq : TransformRequestBase
    {
        public ExternalResponseBase IsoMessage { get; set; }
    }
    public class P2MAdviceRes : TransformResponseBase
    {
        public byte[] ResponseMessageBuffer { get; set; }
    }

    public class P2MReversalmVisaRes : TransformResponseBase
    {
        public byte[] ResponseMessageBuffer { get; set; }
    }
}
