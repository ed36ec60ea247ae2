/*
 * Response returning the long Id of the saved account record.
 */
using Framework.Definitions.Transform;
using System;

namespace Common.Message.GroupCategoryCodeMessages
{
    [Serializable]
    public class SaveGroupAccountsRes : TransformResponseBase
    {
        public long Id { get; set; }
    }
}
