/*
 * Response returning the saved ids as longs, whereas SaveGroupCodesReq sends its code ids as ints.
 */
using Framework.Definitions.Transform;
using System;
using System.Collections.Generic;

namespace Common.Message.GroupCategoryCodeMessages
{
    [Serializable]
    public class SaveGroupCodesRes : TransformResponseBase
    {
        public List<long> Ids { get; set; }
    }
}
