/*
 * Holds one row of a bulk merchant upload. Almost every field is a string, so flags, amounts,
 * limits and ids arrive as raw text and must be parsed before any numeric or boolean use.
 * ValidationMessage and InsertionMessage carry outcome text, RecordStatus the row state, and
 * BulkMerchantMasterId ties the row to its file header. The MDR columns repeat one Flat, Value,
 * MIN and MAX group for each channel and card type.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class BulkMerchantDetails
    {
        public virtual long Id { get; set; }
        /// <summary>
        /// Matches the long Id of BulkMerchantMaster, which it links to.
        /// </summary>
        public virtual long BulkMerchantMasterId { get; set; }
        public virtual string MerchantName { get; set; }
        public virtual string MCC { get; set; }
        public virtual string CountryId { get; set; }
        public virtual string CityId { get; set; }
        public virtual string Address { get; set; }     
        public virtual string ContactPersonMobile { get; set; }
        public virtual string BankAccNumber { get; set; }        
        /// <summary>
        /// Limit amounts and counts are text, so a blank cell stays null or empty rather than zero.
        /// Parse them with a fixed culture, because "1,000" reads as a thousand under one culture
        /// and as one under another.
        /// </summary>
        public virtual string MinTxnAmnt { get; set; }       
        public virtual string MaxTxnAmnt { get; set; }       
        public virtual string DailyLimitAmnt { get; set; }      
        public virtual string MonthlyLimitAmnt { get; set; }       
        public virtual string DailyMaxTxnCount { get; set; }        
        /// <summary>
        /// Yes/no fields such as IsTahweel are strings too, and this class does not fix which
        /// spellings count as true.
        /// </summary>
        public virtual string IsTahweel { get; set; }   
        public virtual string IsTahweelSuspend { get; set; }       
        public virtual string TahweelMobile { get; set; }       
        public virtual string TahweelIdentType { get; set; }        
        public virtual string TahweelIdentNumber { get; set; }     
        public virtual string TahweelNationalId { get; set; }
        public virtual string TahweelIssuancePlaceOfficeId { get; set; }       
        public virtual string IsMiGS { get; set; }       
        public virtual string MiGSMerchantId { get; set; }        
        public virtual string MiGSUser { get; set; }       
        public virtual string MiGSPassword { get; set; }      
        public virtual string MiGSAccessCode { get; set; }       
        public virtual string MiGSSecretHashKey { get; set; }       
        public virtual string MiGSIsAuthCapture { get; set; }      
        public virtual string IsMPGS { get; set; }       
        public virtual string MPGSUsername { get; set; }       
        public virtual string MPGSPassword { get; set; }       
        public virtual string MPGSURL { get; set; }       
        public virtual string MPGSMerchantName { get; set; }        
        public virtual string MPGSIsAuthCapture { get; set; }   
        public virtual string MPGSIsAuthCaptureSingleMessage { get; set; }       
        public virtual string IsmVisa { get; set; }       
        public virtual string IsmVisaSuspend { get; set; }      
        public virtual string IsInvoiceCloud { get; set; }       
        public virtual string IsPaylink { get; set; }     

        public virtual string IsMeeza { get; set; }   
        public virtual string IsMeezaSingleMessage { get; set; }     

        public virtual string IsEnforce3DS { get; set; }       
        /// <summary>
        /// SVAMaxBalanceLimit is text like the other limits and needs the same parsing.
        /// </summary>
        public virtual string SVAMaxBalanceLimit { get; set; }       
        public virtual string FullName { get; set; }       
        public virtual string PortalLoginUsername { get; set; }       
        public virtual string UserEmail { get; set; }     
        public virtual string NotificationMethod { get; set; }       
        public virtual string ValidationMessage { get; set; }        
        public virtual string InsertionMessage { get; set; }       
        public virtual string TahweelRegisteration { get; set; }       
        /// <summary>
        /// RecordStatus is a non-nullable int, so a new row reads 0 until it is set.
        /// </summary>
        public virtual int RecordStatus { get; set; }       
        /// <summary>
        /// CreateDate and UpdateDate are nullable, so a row that has not been stamped holds null.
        /// </summary>
        public virtual DateTime? CreateDate { get; set; }       
        public virtual DateTime? UpdateDate { get; set; }       
        public virtual string IsPreAuthMeeza { get; set; }       
        public virtual string AcquirerId { get; set; }        
        public virtual string ParentMerchantId { get; set; }

        /// <summary>
        /// Eight groups of four text columns follow (Flat, Value, MIN, MAX), covering
        /// VisaMasterCard and Domestic for WebTerminal, MiniPos and Pos, then two DigitalQR groups,
        /// which makes thirty-two MDR fields in all.
        /// </summary>
        public virtual string WebTerminalVisaMasterCardMDRFlat { get; set; }        
        public virtual string WebTerminalVisaMasterCardMDRValue { get; set; }
        public virtual string WebTerminalVisaMasterCardMDRMIN { get; set; }       
        public virtual string WebTerminalVisaMasterCardMDRMAX { get; set; }

        public virtual string WebTerminalDomesticCardMDRFlat { get; set; }
        public virtual string WebTerminalDomesticCardMDRValue { get; set; }
        public virtual string WebTerminalDomesticCardMDRMIN { get; set; }
        public virtual string WebTerminalDomesticCardMDRMAX { get; set; }

        public virtual string MiniPosVisaMasterCardMDRFlat { get; set; }
        public virtual string MiniPosVisaMasterCardMDRValue { get; set; }
        public virtual string MiniPosVisaMasterCardMDRMIN { get; set; }
        public virtual string MiniPosVisaMasterCardMDRMAX { get; set; }

        public virtual string MiniPosDomesticCardMDRFlat { get; set; }
        public virtual string MiniPosDomesticCardMDRValue { get; set; }
        public virtual string MiniPosDomesticCardMDRMIN { get; set; }
        public virtual string MiniPosDomesticCardMDRMAX { get; set; }

        public virtual string PosVisaMasterCardMDRFlat { get; set; }
        public virtual string PosVisaMasterCardMDRValue { get; set; }
        public virtual string PosVisaMasterCardMDRMIN { get; set; }
        public virtual string PosVisaMasterCardMDRMAX { get; set; }

        public virtual string PosDomesticCardMDRFlat { get; set; }
        public virtual string PosDomesticCardMDRValue { get; set; }
        public virtual string PosDomesticCardMDRMIN { get; set; }
        public virtual string PosDomesticCardMDRMAX { get; set; }

        /// <summary>
        /// The two DigitalQR groups are split by wallet type, WalletTahweel and MVisa, rather than
        /// by card type.
        /// </summary>
        public virtual string DigitalQRWalletTahweelMDRFlat { get; set; }
        public virtual string DigitalQRWalletTahweelMDRValue { get; set; }
        public virtual string DigitalQRWalletTahweelMDRMIN { get; set; }
        public virtual string DigitalQRWalletTahweelMDRMAX { get; set; }

        public virtual string DigitalQRMVisaMDRFlat { get; set; }
        public virtual string DigitalQRMVisaMDRValue { get; set; }
        public virtual string DigitalQRMVisaMDRMIN { get; set; }
        public virtual string DigitalQRMVisaMDRMAX { get; set; }

        /// <summary>
        /// Settlement currency, duration and country are kept as raw text like the rest of the row.
        /// </summary>
        public virtual string SettCurrency { get; set; }
        public virtual string SettDuration { get; set; }
        public virtual string SettCountry { get; set; }
        public virtual string IsMDR { get; set; }

        public virtual string EnableTermsAndConditions { get; set; }
        public virtual string IsBulkR2P { get; set; }
        public virtual string IsSetmVisaBin { get; set; }
        public virtual string CloudNotification { get; set; }
        public virtual string UserCanRefund { get; set; }      
        public virtual string AggMerchantId { get; set; }       
        public virtual string IsAggregator { get; set; }        
        public virtual string NotificationURL { get; set; }       
        public virtual string SettlementAccType { get; set; }

        public virtual string MerchantStatus { get; set; }
        /// <summary>
        /// RowNum is a plain int that reads 0 until it is assigned.
        /// </summary>
        public virtual int RowNum { get; set; }
        /// <summary>
        /// ApprovalId is a nullable long, so it stays null until a value is assigned.
        /// </summary>
        public virtual long? ApprovalId { get; set; }
        public virtual string SDKEnabled { get; set; }
        public virtual string MerchantAppEnabled { get; set; }
        public virtual string IsSettledByAggregator { get; set; }
        public virtual string MDRExceptionTemplateId { get; set; }
        public virtual string IsNPG { get; set; }

        /// <summary>
        /// IsVpos, WebAcquirerId and VposAcquirerId sit beside AcquirerId, so a row can carry a
        /// separate acquirer id for each channel.
        /// </summary>
        public virtual string IsVpos { get; set; }
        public virtual string WebAcquirerId { get; set; }
        public virtual string VposAcquirerId { get; set; }
    }
}
