/*
 * Response contract on the Cube response base, returning a merchant list with a success flag and a
 * message. Each MerchantDataModel holds an id, a name, a contact phone and optional coordinates.
 */
using Common.Constants;
using Framework.Definitions.Cube;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class FetchAllMerchantRes : CubeResponseBase
    {
        [DataMember]
        public List<MerchantDataModel> Merchants { get; set; }
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public bool Success { get; set; }
    }
    public class MerchantDataModel
    {
        [DataMember]
        public virtual decimal MerchantId { get; set; }
        [DataMember]
        public virtual string MerchantName { get; set; }
        [DataMember]
        public virtual string ContactPersonPhone { get; set; }
        /// <summary>
        /// Lang and Lat are nullable doubles, so a merchant without a location can send null
        /// instead of 0.
        /// </summary>
        [DataMember]
        public virtual double? Lang { get; set; }
        [DataMember]
        public virtual double? Lat { get; set; }
    }
}
