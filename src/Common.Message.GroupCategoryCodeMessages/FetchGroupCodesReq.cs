/*
 * Request naming a group and its bank by long ids so the group's category codes can be fetched.
 */
using Framework.Definitions.Transform;
using System;

namespace Common.Message.GroupCategoryCodeMessages
{
    [Serializable]
    public class FetchGroupCodesReq : TransformRequestBase
    {
        public long GroupId { get; set; }

        public long BankId { get; set; }
    }
}
