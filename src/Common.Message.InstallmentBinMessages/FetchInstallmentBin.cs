/*
 * Four message pairs on the transform bases for InstallmentBin records. Fetch and delete take an
 * Int64 Id, and save sends a whole InstallmentBin and returns an Int64 Id. Search takes optional
 * filters and returns rows with a count.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Common.DbPropertyLayer;

namespace Common.Message.InstallmentBinMessages
{
    using Framework = global::Framework;
	#region FetchInstallmentBin

	[DataContract]
    public class FetchInstallmentBinReq : Framework.Definitions.Transform.TransformRequestBase
    {
        [DataMember]
        public Int64 Id { get; set; }
    }

    [DataContract]
    public class FetchInstallmentBinRes : Framework.Definitions.Transform.TransformResponseBase
    {
        [DataMember]
        public InstallmentBin InstallmentBin { get; set; }
    }
    #endregion

    #region DeleteInstallmentBin

    [DataContract]
    public class DeleteInstallmentBinReq : Framework.Definitions.Transform.TransformRequestBase
    {
        [DataMember]
        public Int64 Id { get; set; }
    }

    /// <summary>
    /// Declares no members of its own, so it returns nothing beyond what the base type holds.
    /// </summary>
    [DataContract]
    public class DeleteInstallmentBinRes : Framework.Definitions.Transform.TransformResponseBase
    {
    }
    #endregion

    #region SaveInstallmentBin

    [DataContract]
    public class SaveInstallmentBinReq : Framework.Definitions.Transform.TransformRequestBase
    {
        [DataMember]
        public InstallmentBin InstallmentBin { get; set; }
    }

    [DataContract]
    public class SaveInstallmentBinRes : Framework.Definitions.Transform.TransformResponseBase
    {
        [DataMember]
        public Int64 Id { get; set; }
    }
    #endregion

    #region Search
    /// <summary>
    /// Derives from SearchRequestBase. BankId is nullable and Bin is a string, so either filter can
    /// be left unset as null.
    /// </summary>
    [DataContract]
    public class SearchInstallmentBinReq : SearchRequestBase
    {
        [DataMember]
        public Int64? BankId { get; set; }

        [DataMember]
        public String Bin { get; set; }
    }
    /// <summary>
    /// Search ALl  Response
    /// </summary>
    [DataContract]
    public class SearchInstallmentBinRes : Framework.Definitions.Transform.TransformResponseBase
    {
        [DataMember]
        public List<SearchInstallmentBin> InstallmentBin { get; set; }

        /// <summary>
        /// Set separately from the InstallmentBin list, so it need not equal that list's Count.
        /// </summary>
        [DataMember]
        public int TotalCount { get; set; }
    }

    #endregion
}
