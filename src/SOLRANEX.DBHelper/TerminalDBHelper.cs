/*
 * Wraps the terminal stored procedures in static methods. Each method fills a Dapper
 * DynamicParameters bag with named values and calls one DataAccessDapper helper
 * (SelectSingleObject, SelectList, CheckExists, ExecuteScalar or ExecuteNoneQuery). It takes the
 * procedure name from a Procedures member's ToString() and returns the helper's result unchanged.
 * Lookups and existence checks pass true as the helper's first argument; save, suspend and delete
 * calls pass false. SaveTerminal chooses insert or update from the entity's NodeId and builds its
 * parameters through the Wrape builders at the end, which share static parameter-name fields so
 * every builder binds identical names.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message;
using TerminalMessages = Common.Message.TerminalMessages;
using Dapper;
using Framework.Definitions;
using SOLRANEX.Data;
using System;
using System.Collections.Generic;

namespace SOLRANEX.DBHelper
{
    public static class TerminalDBHelper
    {
        /// <summary>
        /// Reads the highest stored terminal id as a scalar and turns it into a decimal by going
        /// through its text form, so any numeric type the procedure returns is accepted.
        /// </summary>
        public static decimal GetMaxTerminalId()
        {
            // The scalar is dereferenced at once by ToString() below, so this call must return an
            // object and not null.
            object terminalId = DataAccessDapper.ExecuteScalar(true, Procedures.solranex_GetMaxTerminalId.ToString());
            decimal result;
            // The TryParse result is ignored: text that does not parse leaves result at 0. For
            // example, "1045" gives 1045, while DBNull.Value, whose ToString() is an empty string,
            // gives 0. Callers therefore cannot tell an empty table from a maximum id of zero.
            decimal.TryParse(terminalId.ToString(), out result);
            return result;
        }
        #region Customzied Methods
        public static Terminal GetWebTerminalByQRNode(Int32 nodeId)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@QRNodeId", nodeId);
            Terminal result = DataAccessDapper.SelectSingleObject<Terminal>(true, Procedures.solranex_GetTerminalByQRNodeId.ToString(), parameters);
            return result;
        }

        public static Terminal GetTerminal(long nodeId)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@NodeId", nodeId);
            Terminal terminal = DataAccessDapper.SelectSingleObject<Terminal>(true, Procedures.solranex_TerminalSelect.ToString(), parameters);
            return terminal;
        }

        /// <summary>
        /// Uses the same procedure as GetAllTerminalsByTerminalId. This method maps a single
        /// Terminal, while that one returns every matching row as a list.
        /// </summary>
        public static Terminal GetTerminalByTerminalId(Decimal terminalId)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@TerminalId", terminalId);
            Terminal terminal = DataAccessDapper.SelectSingleObject<Terminal>(true, Procedures.solranex_TerminalSelectByTerminalId.ToString(), parameters);
            return terminal;
        }

        /// <summary>
        /// Calls a separate procedure from the plain Terminal lookup and maps the row into the
        /// TerminalR2P type rather than Terminal.
        /// </summary>
        public static TerminalR2P GetTerminalR2PByTerminalId(Decimal terminalId)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@TerminalId", terminalId);
            TerminalR2P terminal = DataAccessDapper.SelectSingleObject<TerminalR2P>(true, Procedures.solranex_TerminalR2PSelectByTerminalId.ToString(), parameters);
            return terminal;
        }

        public static List<Terminal> GetAllTerminalsByMerchantRefId(Decimal MerchantRefId)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@MerchantRefId", MerchantRefId);
            var terminal = DataAccessDapper.SelectList<Terminal>(true, Procedures.solranex_TerminalSelectByMerchantRefId.ToString(), parameters);
            return terminal;
        }

        /// <summary>
        /// Returns the CheckExists result directly. The local is named terminal but holds a bool,
        /// not a Terminal.
        /// </summary>
        public static bool IsExistTerminalByTerminalId(decimal terminalId)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@TerminalId", terminalId);
            var terminal = DataAccessDapper.CheckExists(true, Procedures.solranex_TerminalIsExistByTerminalId.ToString(), parameters);
            return terminal;
        }
        public static bool IsExistTerminalByTerminalName(string terminalName, long bankId)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@TerminalName", terminalName);
            parameters.Add("@BankId", bankId);
            var terminal = DataAccessDapper.CheckExists(true, Procedures.solranex_TerminalIsExistByTerminalName.ToString(), parameters);
            return terminal;
        }
        /// <summary>
        /// Same procedure and parameter as GetTerminalByTerminalId, but every returned row is
        /// mapped instead of one.
        /// </summary>
        public static List<Terminal> GetAllTerminalsByTerminalId(decimal terminalId)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@TerminalId", terminalId);
            var terminal = DataAccessDapper.SelectList<Terminal>(true, Procedures.solranex_TerminalSelectByTerminalId.ToString(), parameters);
            return terminal;
        }

        public static Terminal GetMerchantDigitalQRTerminal(int merchantRefId)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@MerchantRefID", merchantRefId);
            var terminal = DataAccessDapper.SelectSingleObject<Terminal>(true, Procedures.solranex_GetMerchantDigitalQRTerminal.ToString(), parameters);
            return terminal;
        }

        public static Terminal GetMerchantDigitalQRTerminalByTerminalID(int merchantRefId, Decimal terminalId)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@MerchantRefID", merchantRefId);
            parameters.Add("@TerminalId", terminalId);
            var terminal = DataAccessDapper.SelectSingleObject<Terminal>(true, Procedures.solranex_GetMerchantDigitalQRTerminalByTerminalID.ToString(), parameters);
            return terminal;
        }

        /// <summary>
        /// Same single-parameter shape as GetMerchantDigitalQRTerminal but calls the WithNoChannel
        /// procedure, so the two can return different rows for the same merchant.
        /// </summary>
        public static Terminal GetMerchantDigitalQRTerminalWithNoChannel(int merchantRefId)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@MerchantRefID", merchantRefId);
            var terminal = DataAccessDapper.SelectSingleObject<Terminal>(true, Procedures.solranex_GetMerchantDigitalQRTerminalWithNoChannel.ToString(), parameters);
            return terminal;
        }
        public static Terminal GetTerminalBymVisaAccountId(string accountId)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@AccountId", accountId);
            var terminal = DataAccessDapper.SelectSingleObject<Terminal>(true, Procedures.solranex_GetTerminalBymVisaAccountId.ToString(), parameters);
            return terminal;
        }

        public static List<Terminal> GetAllTerminals()
        {
            int? nodeId = null;
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@NodeId", nodeId);
            List<Terminal> GetAllTerminals = DataAccessDapper.SelectList<Terminal>(true, Procedures.solranex_TerminalSelect.ToString(), parameters);
            return GetAllTerminals;
        }

        /// <summary>
        /// Sends an empty parameter bag and maps each returned row to a decimal, so the procedure's
        /// result must be a single numeric column.
        /// </summary>
        public static List<decimal> GetAllTerminalsIds()
        {
            DynamicParameters parameters = new DynamicParameters();
            var ids = DataAccessDapper.SelectList<decimal>(true, Procedures.solranex_TerminalSelectIds.ToString(), parameters);
            return ids;
        }

        /// <summary>
        /// The TerminalTypes value is cast to Int32, so the procedure receives the enum's numeric
        /// value and not its name.
        /// </summary>
        public static List<Terminal> GetAllTerminalsByMerchantAndTerminalTypeName(int merchantRefId, TerminalTypes terminalType)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@MerchantRefID", merchantRefId);
            parameters.Add("@terminalTypeId", (Int32)terminalType);
            List<Terminal> terminalList = DataAccessDapper.SelectList<Terminal>(true, Procedures.solranex_GetAllTerminalByMerchantAndTerminalTypeName.ToString(), parameters);
            return terminalList;
        }

        /// <summary>
        /// The date bounds are nullable and are bound as they are, so a null start or end date
        /// reaches the procedure as a null parameter.
        /// </summary>
        public static List<TerminalActvity> GetAllTerminalsWithActivities(long bankId, DateTime? startDate, DateTime? endDate)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@BankId", bankId);
            parameters.Add("@startDate", startDate);
            parameters.Add("@endDate", endDate);
            List<TerminalActvity> terminals = DataAccessDapper.SelectList<TerminalActvity>(true, Procedures.solranex_TerminalActivitySelect.ToString(), parameters);
            return terminals;
        }

        public static List<Terminal> GetAllTerminalsByAppVersion(long version)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@AppVersionId", version);
            List<Terminal> terminals = DataAccessDapper.SelectList<Terminal>(true, Procedures.solranex_TerminalSelectByAppVersion.ToString(), parameters);
            return terminals;
        }

        public static List<Terminal> GetAllTerminalsByBank(long bankId)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@bankId", bankId);
            List<Terminal> terminals = DataAccessDapper.SelectList<Terminal>(true, Procedures.SOLRANEX_TerminalSelectByBank.ToString(), parameters);
            return terminals;
        }

        public static List<Terminal> GetAllTerminalsByBankAndInvetoryAllowed(long bankId, bool invetoryAllowed)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@bankId", bankId);
            parameters.Add("@invetoryAllowed", invetoryAllowed);
            List<Terminal> terminals = DataAccessDapper.SelectList<Terminal>(true, Procedures.SOLRANEX_TerminalSelectByBankAndInvetoryAllowed.ToString(), parameters);
            return terminals;
        }

        /// <summary>
        /// Passes two independent suspend flags for the merchant's digital QR terminal. The
        /// ExecuteNoneQuery result is not returned, so the caller gets no success indication.
        /// </summary>
        public static void SuspendServiceDigitalQRTerminalByMerchantRefId(int merchantRefId, bool isSuspendmVisa, bool isSuspendTahweel)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@MerchantRefID", merchantRefId);
            parameters.Add("@SuspendmVisa", isSuspendmVisa);
            parameters.Add("@SuspendTahweel", isSuspendTahweel);
            DataAccessDapper.ExecuteNoneQuery(false, Procedures.solranex_SuspendServiceDigitalQRTerminalByMerchantRefId.ToString(), parameters);
        }

        public static List<SearchTerminal> SearchTerminal(TerminalMessages.SearchTerminalReq request)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@DisplayLength", request.DisplayLength);
            parameters.Add("@DisplayStart", request.DisplayStart);
            parameters.Add("@SortCol", request.SortCol);
            parameters.Add("@SortDir", request.SortDir);
            parameters.Add("@BankId", request.BankId);
            parameters.Add("@IsUpdated", request.IsUpdated);
            parameters.Add("@MerchantRefID", request.MerchantRefId);
            parameters.Add("@AppVersionId", request.AppVersionId);
            parameters.Add("@TerminalSerial", request.TerminalSerial);
            parameters.Add("@NodeId", request.NodeId);
            parameters.Add("@TerminalID", request.TerminalId);
            parameters.Add("@LastUpdate", request.LastUpdate);
            parameters.Add("@AcquirerId", request.AcquirerId);
            parameters.Add("@MerchantBranchId", request.MerchantBranchId);
            parameters.Add("@TerminalTypeId", request.TerminalTypeId);
            parameters.Add("@AggregatorId", request.AggregatorId);
            parameters.Add("@TerminalName", request.TerminalName);
            parameters.Add("@BulkTerminalMasterId", request.BulkTerminalMasterId);
            parameters.Add("@CreationDateFrom", request.CreationDateFrom);
            parameters.Add("@CreationDateTo", request.CreationDateTo);
            List<SearchTerminal> lstTerminalOwnership =
                DataAccessDapper.SelectList<SearchTerminal>(
                    true, Procedures.solranex_TerminalSearch.ToString(), parameters);
            return lstTerminalOwnership;
        }
        
        /// <summary>
        /// Binds exactly the same twenty parameters as SearchTerminal but calls the _Grid procedure
        /// and maps to SearchTerminalGrid. The two lists must be changed together to keep both
        /// procedures fed the same filters.
        /// </summary>
        public static List<SearchTerminalGrid> SearchTerminalGrid(TerminalMessages.SearchTerminalReq request)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@DisplayLength", request.DisplayLength);
            parameters.Add("@DisplayStart", request.DisplayStart);
            parameters.Add("@SortCol", request.SortCol);
            parameters.Add("@SortDir", request.SortDir);
            parameters.Add("@BankId", request.BankId);
            parameters.Add("@IsUpdated", request.IsUpdated);
            parameters.Add("@MerchantRefID", request.MerchantRefId);
            parameters.Add("@AppVersionId", request.AppVersionId);
            parameters.Add("@TerminalSerial", request.TerminalSerial);
            parameters.Add("@NodeId", request.NodeId);
            parameters.Add("@TerminalID", request.TerminalId);
            parameters.Add("@LastUpdate", request.LastUpdate);
            parameters.Add("@AcquirerId", request.AcquirerId);
            parameters.Add("@MerchantBranchId", request.MerchantBranchId);
            parameters.Add("@TerminalTypeId", request.TerminalTypeId);
            parameters.Add("@AggregatorId", request.AggregatorId);
            parameters.Add("@TerminalName", request.TerminalName);
            parameters.Add("@BulkTerminalMasterId", request.BulkTerminalMasterId);
            parameters.Add("@CreationDateFrom", request.CreationDateFrom);
            parameters.Add("@CreationDateTo", request.CreationDateTo);
            List<SearchTerminalGrid> lstTerminalOwnership =
                DataAccessDapper.SelectList<SearchTerminalGrid>(
                    true, Procedures.solranex_TerminalSearch_Grid.ToString(), parameters);
            return lstTerminalOwnership;
        }

        /// <summary>
        /// Uses only entity.NodeId, so the entity must be non-null but its other fields are
        /// ignored. The false initial value is always replaced by the ExecuteNoneQuery result.
        /// </summary>
        public static bool DeleteTerminal(Terminal entity)
        {
            var result = false;
            #region Add Parameters
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@NodeId", entity.NodeId);
            #endregion
            result = DataAccessDapper.ExecuteNoneQuery(false, Procedures.solranex_TerminalDelete.ToString(), parameters);

            return result;
        }

        public static bool DeleteDigitalQRRelativeTerminals(int digQrNodeId)
        {
            var result = false;
            #region Add Parameters
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@digQRNodeId", digQrNodeId);
            #endregion
            result = DataAccessDapper.ExecuteNoneQuery(false, Procedures.solranex_TerminalDigitalQRDeleteRelativeTerminals.ToString(), parameters);

            return result;
        }

        /// <summary>
        /// Same parameter as DeleteDigitalQRRelativeTerminals but calls the FormVisa procedure, so
        /// callers choose which related set to remove by method.
        /// </summary>
        public static bool DeleteDigitalQRRelativeTerminalsFormVisa(int digQrNodeId)
        {
            var result = false;
            #region Add Parameters
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@digQRNodeId", digQrNodeId);
            #endregion
            result = DataAccessDapper.ExecuteNoneQuery(false, Procedures.solranex_TerminalDigitalQRDeleteRelativeTerminalsFormVisa.ToString(), parameters);

            return result;
        }
        /// <summary>
        /// Both the merchant reference and the node id are bound, so the delete is limited to that
        /// node under that merchant.
        /// </summary>
        public static bool DeleteDigitalQRTerminal(int merchantRefId, int nodeId)
        {
            var result = false;
            #region Add Parameters
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@merchantRefId", merchantRefId);
            parameters.Add("@nodeId", nodeId);
            #endregion
            result = DataAccessDapper.ExecuteNoneQuery(false, Procedures.solranex_TerminalDigitalQRDelete.ToString(), parameters);

            return result;
        }

        public static Terminal GetTerminalByAcquirerTerminalId(string AcquirerTerminalId, long bankId)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@AcquirerTerminalId", AcquirerTerminalId);
            parameters.Add("@BankId", bankId);
            Terminal terminal = DataAccessDapper.SelectSingleObject<Terminal>(true, Procedures.solranex_GetTerminalByAcquirerTerminalId.ToString(), parameters);
            return terminal;
        }

        /// <summary>
        /// Maps a single row from the default-terminal procedure for the merchant, using the
        /// decimal merchant reference.
        /// </summary>
        public static Terminal GetOneDefaultTerminalByMerchantRefId(Decimal MerchantRefId)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@MerchantRefId", MerchantRefId);
            var terminal = DataAccessDapper.SelectSingleObject<Terminal>(true, Procedures.solranex_SelectOneDefaultTerminalByMerchantRefId.ToString(), parameters);
            return terminal;
        }

        #endregion

        /// <summary>
        /// Parameter names shared by WrapeObjectUpdate, WrapeObjectInsert and
        /// WrapeObjectAssignToAppVersion. Each field holds the name with its @ prefix, so a renamed
        /// procedure parameter needs a change in only one place.
        /// </summary>
        private static string NodeId = "@NodeId";
        private static string TerminalID = "@TerminalID";
        private static string ApplicationVersionId = "@ApplicationVersionId";
        private static string ConfigurationProfile_Id = "@ConfigurationProfile_Id";
        private static string TerminalTemplateId = "@TerminalTemplateId";
        private static string IsUpdated = "@IsUpdated";
        private static string LastUpdate = "@LastUpdate";
        private static string IsUpdateNow = "@IsUpdateNow";
        private static string UpdateStartDate = "@UpdateStartDate";
        private static string UpdateTimeFrom = "@UpdateTimeFrom";
        private static string UpdateTimeTo = "@UpdateTimeTo";
        private static string Status = "@Status";
        private static string WalletAccountId = "@WalletAccountId";
        private static string DeployDate = "@DeployDate";
        private static string BankId = "@BankId";
        private static string TerminalTypeId = "@TerminalTypeId";
        private static string WT_Domain = "@WT_Domain";
        private static string WT_PublicKey = "@WT_PublicKey";
        private static string Name = "@Name";
        private static string IsDeleted = "@IsDeleted";
        private static string WT_HostRefId = "@WT_HostRefId";
        private static string DigQRNodeId = "@DigQRNodeId";
        private static string IsCard = "@IsCard";
        private static string IsTahweel = "@IsTahweel";
        private static string IsMVisa = "@IsMVisa";
        private static string IsPayOnDelivery = "@IsPayOnDelivery";
        private static string mVisaAccountId = "@mVisaAccountId";
        private static string SuspendmVisa = "@SuspendmVisa";
        private static string SuspendTahweel = "@SuspendTahweel";
        private static string TerminalEmail = "@TerminalEmail";
        private static string AcquirerTerminalId = "@AcquirerTerminalId";
        private static string Token = "@Token";
        private static string SID = "@SID";
        private static string AllowRefund = "@AllowRefund";
        private static string Lang = "@Lang";
        private static string Lat = "@Lat";
        private static string IsDefaultTerminal = "@IsDefaultTerminal";
        private static string BulkTerminalMasterId = "@BulkTerminalMasterId";
        private static string PrivoraPay = "@PrivoraPay";
        private static string TerminalGroup = "@TerminalGroup";
        private static string EnableMoto = "@EnableMoto";
        /// <summary>
        /// Returns -1 when entity is null. Otherwise it runs the update procedure when NodeId is
        /// positive and the insert procedure when NodeId is zero or negative. Either way it returns
        /// the procedure's scalar as an int.
        /// </summary>
        public static int SaveTerminal(Terminal entity)
        {
            int Result = -1;
            if (entity != null)
            {
                // NodeId decides the branch. NodeId 57 goes to solranex_TerminalUpdate with
                // WrapeObjectUpdate's parameters; NodeId 0 goes to solranex_TerminalInsert with
                // WrapeObjectInsert's.
                if (entity.NodeId > 0)
                {
                    DynamicParameters parameters = WrapeObjectUpdate(entity);
                    var obj = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_TerminalUpdate.ToString(), parameters);
                    // Convert.ToInt32 of a null object yields 0, and a value that is not
                    // convertible throws, so the meaning of the returned int depends on what the
                    // update procedure selects.
                    Result = Convert.ToInt32(obj);
                }
                else
                {
                    DynamicParameters parameters = WrapeObjectInsert(entity);
                    var obj = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_TerminalInsert.ToString(), parameters);
                    // The insert result is converted the same way and returned to the caller as
                    // the outcome of the save.
                    Result = Convert.ToInt32(obj);
                }
            }
            return Result;
        }

        private static DynamicParameters WrapeObjectUpdate(Terminal objectModel)
        {
            DynamicParameters parameters = new DynamicParameters();

            // NodeId is bound here but not in the insert builder, which leaves the new row's key
            // to the insert procedure.
            parameters.Add(NodeId, objectModel.NodeId);
            parameters.Add(TerminalID, objectModel.TerminalId);
            parameters.Add(ApplicationVersionId, objectModel.ApplicationVersionId);
            parameters.Add(ConfigurationProfile_Id, objectModel.ConfigurationProfile_Id);
            parameters.Add(TerminalTemplateId, objectModel.TerminalTemplateId);
            parameters.Add(IsUpdated, objectModel.IsUpdated);
            parameters.Add(LastUpdate, objectModel.LastUpdate);
            parameters.Add(IsUpdateNow, objectModel.IsUpdateNow);
            parameters.Add(UpdateStartDate, objectModel.UpdateStartDate);
            parameters.Add(UpdateTimeFrom, objectModel.UpdateTimeFrom);
            parameters.Add(UpdateTimeTo, objectModel.UpdateTimeTo);
            parameters.Add(Status, objectModel.Status);
            parameters.Add(TerminalEmail, objectModel.TerminalEmail);
            parameters.Add(WalletAccountId, objectModel.WalletAccountId);
            parameters.Add(DeployDate, objectModel.DeployDate);
            parameters.Add(BankId, objectModel.BankId);
            parameters.Add(TerminalTypeId, objectModel.TerminalTypeId);
            parameters.Add(WT_Domain, objectModel.WT_Domain);
            parameters.Add(WT_PublicKey, objectModel.WT_PublicKey);
            parameters.Add(Name, objectModel.Name);
            parameters.Add(IsDeleted, objectModel.IsDeleted);
            parameters.Add(WT_HostRefId, objectModel.WT_HostRefId);
            parameters.Add(DigQRNodeId, objectModel.DigQRNodeId);
            parameters.Add(IsCard, objectModel.IsCard);
            parameters.Add(IsTahweel, objectModel.IsTahweel);
            parameters.Add(IsMVisa, objectModel.IsMVisa);
            parameters.Add(IsPayOnDelivery, objectModel.IsPayOnDelivery);
            parameters.Add(mVisaAccountId, objectModel.mVisaAccountId);
            parameters.Add(SuspendmVisa, objectModel.SuspendmVisa);
            parameters.Add(SuspendTahweel, objectModel.SuspendTahweel);
            parameters.Add(AcquirerTerminalId, objectModel.AcquirerTerminalId);
            parameters.Add(Token, objectModel.Token);
            parameters.Add(SID, objectModel.SID);
            parameters.Add(AllowRefund, objectModel.AllowRefund);
            parameters.Add(Lang, objectModel.Lang);
            parameters.Add(Lat, objectModel.Lat);
            parameters.Add(BulkTerminalMasterId, objectModel.BulkTerminalMasterId);
            parameters.Add(PrivoraPay, objectModel.PrivoraPay);
            parameters.Add(TerminalGroup, objectModel.TerminalGroup);
            parameters.Add(EnableMoto, objectModel.EnableMoto);

            return parameters;
        }

        private static DynamicParameters WrapeObjectInsert(Terminal objectModel)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add(TerminalID, objectModel.TerminalId);
            parameters.Add(ApplicationVersionId, objectModel.ApplicationVersionId);
            parameters.Add(ConfigurationProfile_Id, objectModel.ConfigurationProfile_Id);
            parameters.Add(TerminalTemplateId, objectModel.TerminalTemplateId);
            parameters.Add(IsUpdated, objectModel.IsUpdated);
            parameters.Add(LastUpdate, objectModel.LastUpdate);
            parameters.Add(IsUpdateNow, objectModel.IsUpdateNow);
            parameters.Add(UpdateStartDate, objectModel.UpdateStartDate);
            parameters.Add(UpdateTimeFrom, objectModel.UpdateTimeFrom);
            parameters.Add(UpdateTimeTo, objectModel.UpdateTimeTo);
            parameters.Add(Status, objectModel.Status);
            parameters.Add(TerminalEmail, objectModel.TerminalEmail);
            parameters.Add(WalletAccountId, objectModel.WalletAccountId);
            parameters.Add(DeployDate, objectModel.DeployDate);
            parameters.Add(BankId, objectModel.BankId);
            parameters.Add(TerminalTypeId, objectModel.TerminalTypeId);
            parameters.Add(WT_Domain, objectModel.WT_Domain);
            parameters.Add(WT_PublicKey, objectModel.WT_PublicKey);
            parameters.Add(Name, objectModel.Name);
            parameters.Add(IsDeleted, objectModel.IsDeleted);
            parameters.Add(WT_HostRefId, objectModel.WT_HostRefId);
            parameters.Add(DigQRNodeId, objectModel.DigQRNodeId);
            parameters.Add(IsCard, objectModel.IsCard);
            parameters.Add(IsTahweel, objectModel.IsTahweel);
            parameters.Add(IsPayOnDelivery, objectModel.IsPayOnDelivery);
            parameters.Add(IsMVisa, objectModel.IsMVisa);
            parameters.Add(mVisaAccountId, objectModel.mVisaAccountId);
            parameters.Add(SuspendmVisa, objectModel.SuspendmVisa);
            parameters.Add(SuspendTahweel, objectModel.SuspendTahweel);
            parameters.Add(AcquirerTerminalId, objectModel.AcquirerTerminalId);
            parameters.Add(Token, objectModel.Token);
            parameters.Add(SID, objectModel.SID);
            parameters.Add(AllowRefund, objectModel.AllowRefund);
            parameters.Add(Lang, objectModel.Lang);
            parameters.Add(Lat, objectModel.Lat);
            // Only the insert path sends the default-terminal flag; the flag is fixed when the
            // terminal is created.
            parameters.Add(IsDefaultTerminal, objectModel.IsDefaultTerminal);
            parameters.Add(BulkTerminalMasterId, objectModel.BulkTerminalMasterId);
            parameters.Add(PrivoraPay, objectModel.PrivoraPay);
            parameters.Add(TerminalGroup, objectModel.TerminalGroup); 
            parameters.Add(EnableMoto, objectModel.EnableMoto);

            return parameters;
        }

        /// <summary>
        /// Internal builder for assigning an application version. It binds only the node id, the
        /// version id and the four update-scheduling values, so no other terminal field is touched.
        /// </summary>
        internal static DynamicParameters WrapeObjectAssignToAppVersion(Terminal objectModel)
        {
            DynamicParameters parameters = new DynamicParameters();

            parameters.Add(NodeId, objectModel.NodeId);
            parameters.Add(ApplicationVersionId, objectModel.ApplicationVersionId);
            parameters.Add(IsUpdateNow, objectModel.IsUpdateNow);
            parameters.Add(UpdateStartDate, objectModel.UpdateStartDate);
            parameters.Add(UpdateTimeFrom, objectModel.UpdateTimeFrom);
            parameters.Add(UpdateTimeTo, objectModel.UpdateTimeTo);

            return parameters;
        }

    }
}
