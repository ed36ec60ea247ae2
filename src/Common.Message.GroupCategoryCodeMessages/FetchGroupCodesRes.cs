/*
 * Response with two lists of MerchantCategoryCode: the merchant codes and the codes tied to the
 * bank's group.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System;
using System.Collections.Generic;

namespace Common.Message.GroupCategoryCodeMessages
{
    [Serializable]
    public class FetchGroupCodesRes : TransformResponseBase
    {
        public List<MerchantCategoryCode> MerchantCategoryCodes { get; set; }
        /// <summary>
        /// Both lists stay null unless a handler assigns them.
        /// </summary>
        public List<MerchantCategoryCode> BankGroupCategoryCodes { get; set; }

    }
}
