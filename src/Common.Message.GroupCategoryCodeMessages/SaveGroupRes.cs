/*
 * Response returning the saved group's long Id.
 */
using Framework.Definitions.Transform;
using System;

namespace Common.Message.GroupCategoryCodeMessages
{
    [Serializable]
    public class SaveGroupRes : TransformResponseBase
    {
        public long Id { get; set; }
    }
}
