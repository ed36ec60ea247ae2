/*
 * Answers any request with success and does nothing else: it takes the base request and response
 * types, allows anonymous callers and never reads the request, so a call only shows that the
 * service answers.
 */
using Framework.Core;
using Framework.Definitions;
using Framework.Definitions.Transform;

namespace SysPrefrenceModule
{
    public class KeepSystemAlive : KeepSystemAlive<TransformRequestBase, TransformResponseBase>
    {

    }

    public class KeepSystemAlive<T, R> : TransformOperationBase<T, R>
        where T : TransformRequestBase, new()
        where R : TransformResponseBase, new()
    {
        protected override bool IgnoreCheckMaintenanceMode => true;
        public override bool AllowAnonymous
        {
            get
            {
                return true;
            }
        }
        protected override void Execute(T requestParameter, R responseParameter)
        {
            responseParameter.Success = SuccessEnum.Success;
        }
    }

}
