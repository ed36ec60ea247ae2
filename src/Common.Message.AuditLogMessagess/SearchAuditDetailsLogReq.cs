/*
 * Paged search request over audit detail logs. It combines user, bank and date criteria with
 * approval fields such as maker, checker, action and operation type lists, dates, ids and status,
 * plus IP address, destination and log ids.
 */
using System;
using System.Runtime.Serialization;

namespace Common.Message.AuditLogMessagess
{
  [DataContract]
  public class SearchAuditDetailsLogReq : SearchRequestBase
  {
    [DataMember]
    public String UserName { get; set; }

    /// <summary>
    /// BankId is nullable here, unlike the plain long BankId on SearchAuditLogReq.
    /// </summary>
    [DataMember]
    public Nullable<long> BankId { get; set; }

    [DataMember]
    public Nullable<DateTime> StartDate { get; set; }

    [DataMember]
    public Nullable<DateTime> EndDate { get; set; }

    [DataMember]
    public String RequestFromUserType { get; set; }

    /// <summary>
    /// The approval ids and status below are plain ints and longs, so any left unset arrives as
    /// zero, while the approval dates are nullable.
    /// </summary>
    [DataMember]
    public int ApprovalMakerId { get; set; }

    [DataMember]
    public int ApprovalCheckerId { get; set; }

    [DataMember]
    public string ActionTypeList { get; set; }

    [DataMember]
    public String OperationTypeList { get; set; }

    [DataMember]
    public string ApprovalMagicField { get; set; }

    [DataMember]
    public Nullable<DateTime> ApprovalCreationDate { get; set; }

    [DataMember]
    public Nullable<DateTime> ApprovalCheckingDate { get; set; }

    [DataMember]
    public long ApprovalId { get; set; }

    [DataMember]
    public long ApprovalParentId { get; set; }

    [DataMember]
    public int ApprovalStatus { get; set; }

    [DataMember]
    public string IPAddress { get; set; }

    [DataMember]
    public String Destination { get; set; }

    [DataMember]
    public int AuditLogId { get; set; }

    [DataMember]
    public int SessionAuditId { get; set; }

  }
}
