/*
 * Request that names a bank by its long BankId so that bank's groups can be listed.
 */
using Framework.Definitions.Transform;
using System;

namespace Common.Message.GroupCategoryCodeMessages
{
    [Serializable]
    public class FetchBankGroupsReq : TransformRequestBase
    {
        public long BankId { get; set; }

    }
}
