/*
 * Data-contract request for a password reset. Its fields are the same as those of
 * GetMoMoPayMerchantInfoReq: Guid Id, auth_req_id, MobileNumber, FBToken, CallBackURL and HostId.
 */
using Framework.Definitions;
using System;
using System.Runtime.Serialization;

namespace Common.Message.MoMoPayManagement
{
    [DataContract]
    public class GetMoMoPayResetPasswordReq : RequestBase
    {

        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public string auth_req_id { get; set; }

        [DataMember]
        public string MobileNumber { get; set; }

        [DataMember]
        public string FBToken { get; set; }

        [DataMember]
        public string CallBackURL { get; set; }

        [DataMember]
        public int HostId { get; set; }
    }
}
