/*
 * Two-level reply: a list of GroupCodes, each pairing a long group id and name with a list of
 * MerchantCategoryCode entries, alongside Success and Message.
 */
#region Dependencies
using System.Collections.Generic;
using System.Runtime.Serialization;
using Framework.Definitions.Cube;

#endregion Dependencies

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class GetBankGroupsCategoryCodesRes : CubeResponseBase
    {
        [DataMember]
        public List<GroupCodes> GroupCodes { get; set; }
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public bool Success { get; set; }
    }

    [DataContract]
    public class GroupCodes
    {
        [DataMember]
        public long GroupId { get; set; }
        [DataMember]
        public string GroupName { get; set; }
        /// <summary>
        /// This fully qualified type comes from DbPropertyLayer, so the shape of that entity
        /// becomes part of this message.
        /// </summary>
        [DataMember]
        public List<Common.DbPropertyLayer.MerchantCategoryCode> CategoryCodes { get; set; }
    }
}
