/*
 * Holds two classes for bulk terminal uploads. BulkTerminalDetails is a stored row that keeps its
 * terminal data in one TerminalObj string, with a row number, a status and messages. BulkTerminal
 * is a plain, non-virtual set of string fields that describes one terminal and carries its
 * BulkTerminalMasterId.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class BulkTerminalDetails
    {
        public virtual long Id { get; set; }
        public virtual long BulkTerminalMasterId { get; set; }
        public virtual string TerminalObj { get; set; }
        public virtual string ValidationMessage { get; set; }
        public virtual string InsertionMessage { get; set; }
        /// <summary>
        /// RecordStatus, CreateDate, UpdateDate and RowNum may all be null, unlike the non-nullable
        /// keys above them.
        /// </summary>
        public virtual int? RecordStatus { get; set; }
        public virtual DateTime? CreateDate { get; set; }
        public virtual DateTime? UpdateDate { get; set; }
        public virtual int? RowNum { get; set; }
        /// <summary>
        /// TerminalID is a decimal, the same type as Terminal.TerminalId.
        /// </summary>
        public virtual Decimal TerminalID { get; set; }

    }
    /// <summary>
    /// Every field is text, flags such as CardEnabled and MeezaDigital included, so any value is
    /// accepted here and conversion is left to the code that reads it; these properties are not
    /// virtual, unlike those in BulkTerminalDetails.
    /// </summary>
    public class BulkTerminal
    {
        public string TerminalType { get; set; }
        public string CardEnabled { get; set; }
        public string MeezaDigital { get; set; }
        public string mVisa { get; set; }
        public string UPGMerchantID { get; set; }
        public string MerchantAcquiringID { get; set; }
        public string TerminalAcquiringID { get; set; }
        public string BranchCode { get; set; }
        public string DigitalTerminalQR { get; set; }
        public string TerminalName { get; set; }
        public string UserFullName { get; set; }
        public string UserMobileNumber { get; set; }
        public string UserEmail { get; set; }
        public string NotificationMethod { get; set; }
        public string UserNameType { get; set; }
        public string TerminalSerial { get; set; }
        public string TemplateName { get; set; }
        public string AppVersionNo { get; set; }
        public string WT_Domain { get; set; }
        public long BulkTerminalMasterId { get; set; }

    }
}
