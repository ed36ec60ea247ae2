/*
 * Request to save the category codes of one group within a bank.
 */
using Framework.Definitions.Transform;
using System;
using System.Collections.Generic;

namespace Common.Message.GroupCategoryCodeMessages
{
    [Serializable]
    public class SaveGroupCodesReq : TransformRequestBase
    {

        public long GroupId { get; set; }

        /// <summary>
        /// Code ids are ints, while the group and bank ids are longs.
        /// </summary>
        public List<int> GroupCodesIds { get; set; }

        public long BankId { get; set; }
    }
}
