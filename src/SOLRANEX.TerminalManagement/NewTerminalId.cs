using Common.Message.TerminalMessages;
using Framework.Core;
using Framework.Definitions;
using Framework.Manager;
using SOLRANEX.DBHelper;

namespace SOLRANEX.TerminalManagement
{
    public class NewTerminalId : NewTerminalId<NewTerminalIdReq, NewTerminalIdRes>
    {
    }

    /// <summary>The next free terminal id: one above the highest in use or booked by another save; it is booked.</summary>
    public class NewTerminalId<T, R> : TransformOperationBase<T, R>
        where T : NewTerminalIdReq, new()
        where R : NewTerminalIdRes, new()
    {
        protected override void Execute(T requestParameter, R responseParameter)
        {
            responseParameter.Maxvalue = CacheManager.Instance.BookTerminalId(TerminalDBHelper.GetMaxTerminalId());
            responseParameter.Success = SuccessEnum.Success;
        }
    }
}
