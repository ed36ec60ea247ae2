/*
 * Reply holding top-merchant results as untyped rows. Each row is an object array whose values are
 * read by position rather than by name.
 */
using Framework.Definitions.Transform;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.TransactionMessages
{
        [DataContract]
        public class GetTopMerchantRes : TransformResponseBase
        {
            #region Properties

            [DataMember]
            public List<Object[]> Data { get; set; }

            #endregion

        }
}
