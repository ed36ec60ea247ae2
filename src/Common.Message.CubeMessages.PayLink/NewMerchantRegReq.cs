/*
 * Request contract for a new-merchant inquiry on the Cube request base. It carries the applicant
 * name, country, mobile number, business name and category, website, note, email, address,
 * coordinates and a local timestamp, plus attached files. Each MerchantFile pairs a file name with
 * its content.
 */
using Framework.Definitions.Cube;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class NewMerchantInquiryReq: CubeRequestBase
    {
        [DataMember]
        public string FullName { get; set; }
        [DataMember]
        public string Country { get; set; }
        [DataMember]
        public string MobileNumber { get; set; }
        [DataMember]
        public string BusinessName { get; set; }
        [DataMember]
        public string BusinessCategory { get; set; }
        [DataMember]
        public string Website { get; set; }
        [DataMember]
        public string Note { get; set; }
        [DataMember]
        public string Email { get; set; }
        [DataMember]
        public string DateTimeLocalTrxn { get; set; }
        [DataMember]
        public string Address { get; set; }
        /// <summary>
        /// Lat and Long are non-nullable decimals, so an absent location arrives as 0 rather than
        /// null.
        /// </summary>
        [DataMember]
        public decimal Lat { get; set; }
        [DataMember]
        public decimal Long { get; set; }
        [DataMember]
        public List<MerchantFile> MerchantFiles { get; set; }
    }

    [DataContract]
    public class MerchantFile
    {
        [DataMember]
        public string FileName { get; set; }
        /// <summary>
        /// FileContent is a string, so binary file data has to be carried in a text encoding.
        /// </summary>
        [DataMember]
        public string FileContent { get; set; }
    }
}
