using Common.Message.mVisaMessages;

namespace SOLRANEX.mVisaManagement
{
    /// <summary>A P2M payment that the mVisa switch sends (0200), answered 0210.</summary>
    public class P2MService : P2MService<P2MmVisaReq, P2MmVisaRes>
    {
    }
}
