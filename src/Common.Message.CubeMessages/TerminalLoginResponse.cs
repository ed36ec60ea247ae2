/*
 * A terminal login reply holding a result code and messages, application and configuration file
 * locations each paired with a hash string, the current time as text, and an array of
 * LoginResponseMerchant entries. The type only carries values; nothing here compares versions or
 * checks hashes. ConfigVer shares its wire name with ConfigVer in TerminalLoginModel.
 */
using Framework.Definitions.Cube;
using System;
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages
{
    [DataContract(Name = "loginModelResponse")]
    public class TerminalLoginResponse : CubeResponseBase
    {
        [DataMember(Name = "Code")]
        public string RespCode { get; set; }
        [DataMember(Name = "Message")]
        public string Message { get; set; }
        [DataMember(Name = "FlashMessage")]
        public string FlashMessage { get; set; }
        /// <summary>
        /// Nullable, so the reply can omit a version id. EmitDefaultValue is not turned off, so a
        /// null still appears on the wire as a nil value.
        /// </summary>
        [DataMember(Name = "AppVerGUID")]
        public Guid? ApplicationVersionGUID { get; set; }
        [DataMember(Name = "AppVerMD5")]
        public string ApplicationVersionMD5 { get; set; }
        [DataMember(Name = "AppVer")]
        public string ApplicationVersion { get; set; }
        [DataMember(Name = "AppUrl")]
        public string ApplicationUrl { get; set; }
        [DataMember(Name = "AppFile")]
        public string ApplicationFile { get; set; }
        [DataMember(Name = "AppFilePort")]
        public string ApplicationFilePort { get; set; }
        [DataMember(Name = "ConfigVer")]
        public string ConfigVer { get; set; }
        [DataMember(Name = "ConfigXmlpath")]
        public string ConfigXmlpath { get; set; }
        [DataMember(Name = "ConfigXmlFile")]
        public string ConfigXmlFile { get; set; }
        [DataMember(Name = "ConfigCompressedpath")]
        public string ConfigCompressedpath { get; set; }
        [DataMember(Name = "ConfigCompressedFile")]
        public string ConfigCompressedFile { get; set; }
        [DataMember(Name = "ConfigVerMD5")]
        public string ConfigVerMD5 { get; set; }
        [DataMember(Name = "ConfigVerCoMD5")]
        public string ConfigVerCompressedMD5 { get; set; }
        /// <summary>
        /// Sent as text, so the receiver must parse it in whatever format the sender used.
        /// </summary>
        [DataMember(Name = "CurrentDateTime")]
        public string CurrentDateTime { get; set; }
        /// <summary>
        /// A null array is still written, as a nil element, so a null array and an empty array stay
        /// distinct on the wire.
        /// </summary>
        [DataMember(Name = "Merchants")]
        public LoginResponseMerchant[] Merchants { get; set; }
    }

    /// <summary>
    /// One merchant entry in which every member is a string, including the flags, BatchStatus and
    /// LastStan.
    /// </summary>
    [DataContract(Name = "LoginResponseMerchant")]
    public class LoginResponseMerchant
    {
        [DataMember(Name = "TID")]
        public string TerminalId { get; set; }
        [DataMember(Name = "MID")]
        public string MerchantId { get; set; }
        [DataMember(Name = "MN")]
        public string MerchantName { get; set; }

        [DataMember(Name = "IsPM")]
        public string IsPM { get; set; }

        [DataMember(Name = "IsWE")]
        public string IsWE { get; set; }

        [DataMember(Name = "IsIC")]
        public string IsIC { get; set; }

        [DataMember(Name = "BatchID")]
        public string BatchID { get; set; }
        [DataMember(Name = "BatchStatus")]
        public string BatchStatus { get; set; }
        [DataMember(Name = "LastSTAN")]
        public string LastStan { get; set; }
    }
}
