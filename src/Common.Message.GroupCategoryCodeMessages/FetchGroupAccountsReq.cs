/*
 * Request that names one group by its long GroupId so its account settings can be fetched.
 */
using Framework.Definitions.Transform;
using System;

namespace Common.Message.GroupCategoryCodeMessages
{
    [Serializable]
    public class FetchGroupAccountsReq : TransformRequestBase
    {
        public long GroupId { get; set; }

    }
}
