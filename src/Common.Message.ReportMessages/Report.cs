/*
 * Holds the data contracts for fetching fraud report files and for searching the exported-files
 * download list. FetchFraudReportReq and FetchFraudReportRes travel over the Transform bases, with
 * one FraudReportData entry per result row. The search request inherits its common filters from
 * SearchRequestBase and gets back rows plus a separate TotalCount.
 */
using SOLRANEX.Utilities;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.ReportMessages
{
    using Framework = global::Framework;
    #region Fraud Report
    [DataContract]
    public class FetchFraudReportReq : Framework.Definitions.Transform.TransformRequestBase
    {
        [DataMember]
        public long BankId { get; set; }

        [DataMember]
        public long? MerchantRefId { get; set; }

        [DataMember]
        public string FilePrefex { get; set; }

        [DataMember]
        public int ReportType { get; set; }

        /// <summary>
        /// ReportDate is required on the request but nullable on FraudReportData, so a returned row
        /// may carry no date.
        /// </summary>
        [DataMember]
        public DateTime ReportDate { get; set; }
    }

    [DataContract]
    public class FetchFraudReportRes : Framework.Definitions.Transform.TransformResponseBase
    {
        [DataMember]
        public List<FraudReportData> ReportData { get; set; }
    }

    [DataContract]
    public class FraudReportData
    {
        [DataMember]
        public string ReportLogs { get; set; }

        [DataMember]
        public string FileName { get; set; }

        [DataMember]
        public DateTime? ReportDate { get; set; }

        [DataMember]
        public ReportType ReportType { get; set; }
    }
    #endregion  Fraud Report

    [DataContract]
    public class SearchExportedFilesDownloadReq : SearchRequestBase
    {
        [DataMember]
        public long BankId { get; set; }

        [DataMember]
        public long Id { get; set; }

        [DataMember]
        public int? Status { get; set; }

    }

    [DataContract]
    public class SearchExportedFilesDownloadRes : Framework.Definitions.Transform.TransformResponseBase
    {
        [DataMember]
        public List<SearchExportedFilesDownloadModel> ExportedFilesDownloads { get; set; }

        [DataMember]
        public int TotalCount { get; set; }

    }
    /// <summary>
    /// Extends the ExportedFilesDownload entity with a TotalCount, so each row can carry the count
    /// alongside its own data.
    /// </summary>
    public class SearchExportedFilesDownloadModel : DbPropertyLayer.ExportedFilesDownload
    {
        [DataMember]
        public int TotalCount { get; set; }

    }
}
