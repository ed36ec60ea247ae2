/*
 * Small request/response pairs for a bank's account ids, checking a wallet mobile number, getting
 * a new merchant id by bank, and the GetBraroNiaCodeRes result that GetAllBraroNiaCodeRes also
 * lists. Each message derives from TransformRequestBase or TransformResponseBase, and only
 * [DataMember] properties are serialized.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;
using Common.DbPropertyLayer;
using Framework.Definitions;

namespace Common.Message.MerchantMessages
{
    [DataContract]
    public class mVisaAccountReq : TransformRequestBase
    {
        [DataMember()]
        public long BankId { get; set; }
    }

    [DataContract]
    public class mVisaAccountRes : TransformResponseBase
    {
        [DataMember()]
        public string AccountId { get; set; }

        [DataMember()]
        public string MerchantAccountId { get; set; }

        /// <summary>
        /// A plain bool, so an omitted value deserializes as false and cannot be told apart from an
        /// explicit false.
        /// </summary>
        [DataMember()]
        public bool BankNotmVisaBin { get; set; }

    }



    [DataContract]
    public class CheckWalletNumberReq : TransformRequestBase
    {
        [DataMember()]
        public string MobileNumber { get; set; }
    }

    /// <summary>
    /// Adds no members, so the outcome travels only in what TransformResponseBase defines.
    /// </summary>
    [DataContract]
    public class CheckWalletNumberRes : TransformResponseBase
    {
        
    }


    [DataContract]
    public class GetNewMerchantIdReq : TransformRequestBase
    {
        [DataMember()]
        public long BankId { get; set; }
    }

    [DataContract]
    public class GetNewMerchantIdRes : TransformResponseBase
    {
        /// <summary>
        /// Returned as a decimal, the same type the MDR requests use for MerchantId, whereas
        /// GetBraroNiaCodeRes carries MerchantId as a string.
        /// </summary>
        [DataMember()]
        public decimal MerchantId { get; set; }

    }

    [DataContract]
    public class GetBraroNiaCodeReq : TransformRequestBase
    {
        [DataMember()]
        public int MerchantRefId { get; set; }
        /// <summary>
        /// WalletAccountId and MerchantBranckId are nullable and may be omitted; MerchantRefId and
        /// TerminalNodeId are plain ints that default to zero when absent.
        /// </summary>
        [DataMember()]
        public long? WalletAccountId { get; set; }
        [DataMember()]
        public long? MerchantBranckId { get; set; }
        [DataMember()]
        public string mVisaAccountId { get; set; }
        [DataMember()]
        public int TerminalNodeId { get; set; }
    }

    [DataContract]
    public class GetBraroNiaCodeRes : TransformResponseBase
    {
        [DataMember()]
        public string ISOQR { get; set; }

        [DataMember()]
        public string MerchantId { get; set; }

        [DataMember()]
        public string MerchantName { get; set; }

        [DataMember()]
        public string TahweelMerchantId { get; set; }

        [DataMember()]
        public string mVisaMerchantId { get; set; }

        [DataMember()]
        public string BankLogo { get; set; }
        [DataMember()]
        public string BankLogoFormat { get; set; }
        [DataMember()]
        public long  BankId { get; set; }

        /// <summary>
        /// Height and width are plain ints and stay zero when the sender does not set them.
        /// </summary>
        [DataMember()]
        public int  CodeTagQRHeight { get; set; }

        [DataMember()]
        public int CodeTagQRWidth { get; set; }
    }
}
