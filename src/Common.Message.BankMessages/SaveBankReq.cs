/*
 * Saves a bank and its linked settings in one request: the Bank record, a data transfer file, a
 * Tahweel scheme with a delete flag, a configuration, on-us BINs, enabled hosts and three string
 * settings. It parallels FetchBankRes, but some names differ, such as SchemeInfo against
 * BankTahweelScheme and OnusBinList against BankOnusBinList.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.BankMessages
{
    [DataContract]
    public class SaveBankReq : TransformRequestBase
    {
        [DataMember]
        public Bank Bank { get; set; }
        /// <summary>
        /// A Boolean here, while FetchBankRes returns IsMDRExceptional as a string.
        /// </summary>
        [DataMember]
        public Boolean IsMDRExceptional { get; set; }
        [DataMember]
        public DataTransferFile DataTransferFile { get; set; }

        [DataMember]
        public TahweelScheme SchemeInfo { get; set; }

        [DataMember]
        public virtual bool IsDeleteScheme { get; set; }

        [DataMember]
        public virtual BankConfiguration BankConfiguration { get; set; }

        [DataMember]
        public virtual List<BankOnusBin> OnusBinList { get; set; }

        [DataMember]
        public virtual string MerchantAppName { get; set; }


        [DataMember]
        public virtual string DefaultCurrencyCode { get; set; }


        [DataMember]
        public virtual string LinkedAppName { get; set; }

        [DataMember]
        public virtual List<BankHostVM> BankHostsEnabled { get; set; }
    }
}
