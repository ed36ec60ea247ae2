/*
 * Returns one bank together with its configuration, scheme, SMS template parameter, BIN entries
 * and an exceptional-MDR flag. That flag is held as a string rather than a bool.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.PrivoraBill;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.PrivoraBillMessages
{
    [DataContract]
    public class FetchBankRes : PrivoraBillResponseBase
    {
        [DataMember]
        public Bank Bank { get; set; }
        /// <summary>
        /// Web/API layer parameter
        /// </summary>
        [DataMember]        
        public DataTransferFile DataTransferFile { get; set; }
        [DataMember]
        public ConfParameter SMSTemplate { get; set; }
        [DataMember]
        public string mVisaBin { get; set; }
        [DataMember]
        public TahweelScheme BankTahweelScheme { get; set; }
        [DataMember]
        public BankConfiguration BankConfiguration { get; set; }
        [DataMember]
        public string IsMDRExceptional { get; set; }
        /// <summary>
        /// BankOnusBinList is the only collection here; it stays null, not empty, unless the
        /// producer assigns a list.
        /// </summary>
        [DataMember]
        public List<BankOnusBin> BankOnusBinList { get; set; }
    }
}
