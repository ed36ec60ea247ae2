/*
 * Returns one bank together with its linked records: a data transfer file, an SMS template held as
 * a ConfParameter, a Tahweel scheme, a configuration, host lists, an on-us BIN list, and app and
 * currency settings stored as strings.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.BankMessages
{
    [DataContract]
    public class FetchBankRes : TransformResponseBase
    {
        [DataMember]
        public Bank Bank { get; set; }
        [DataMember]
        public DataTransferFile DataTransferFile { get; set; }
        [DataMember]
        public ConfParameter SMSTemplate { get; set; }
        [DataMember]
        public TahweelScheme BankTahweelScheme { get; set; }

        [DataMember]
        public BankConfiguration BankConfiguration { get; set; }
        /// <summary>
        /// Two separate host lists travel side by side, BankHostList and BankHostAllList, and both
        /// are typed as BankHostVM.
        /// </summary>
        [DataMember]
        public List<BankHostVM> BankHostList { get; set; }
        [DataMember]
        public List<BankHostVM> BankHostAllList { get; set; }
        /// <summary>
        /// Sent here as a string, whereas SaveBankReq sends the same flag as a Boolean.
        /// </summary>
        [DataMember]
        public string IsMDRExceptional { get; set; }
        [DataMember]
        public List<BankOnusBin> BankOnusBinList { get; set; }
        [DataMember]
        public string MerchantAppName { get; set; }
        [DataMember]
        public string DefaultCurrencyCode { get; set; }
        [DataMember]
        public string LinkedAppName { get; set; }
    }
}
