/*
 * Response listing a bank's groups as GroupCategoryCode entities. The list stays null unless a
 * handler assigns one.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System;
using System.Collections.Generic;

namespace Common.Message.GroupCategoryCodeMessages
{
    [Serializable]
    public class FetchBankGroupsRes : TransformResponseBase
    {
        public List<GroupCategoryCode> BankGroups { get; set; }

    }
}
