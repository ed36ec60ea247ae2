using Common.Message.HostMessages;
using Framework.Core;
using SOLRANEX.DBHelper;

namespace SOLRANEX.HostManagement
{
    /// <summary>
    /// This is a SOLRANEX implementation class for Get New Host Id
    /// </summary>
    public class GetNewHostId : GetNewHostId<GetNewHostIdReq, GetNewHostIdRes> { }

    /// <summary>
    /// This is a SOLRANEX implementation class for Get New Host Id
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="R"></typeparam>
    public class GetNewHostId<T, R> : TransformOperationBase<T, R>
        where T : GetNewHostIdReq, new()
        where R : GetNewHostIdRes, new()
    {
        protected override void Execute(T requestParameter, R responseParameter)
        {
            // This only returns an id from the helper. Nothing here stores a host, and Success is
            // left unset.
            responseParameter.HostId = HostsDBHelper.GetAvailableHostId();
        }
    }
}
