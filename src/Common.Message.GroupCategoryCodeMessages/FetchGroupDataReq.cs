/*
 * Request naming a bank and a group by long ids so the group's details can be fetched.
 */
using Framework.Definitions.Transform;
using System;

namespace Common.Message.GroupCategoryCodeMessages
{
    [Serializable]
    public class FetchGroupDataReq : TransformRequestBase
    {
        public long BankId { get; set; }

        public long GroupId { get; set; }


    }
}
