/*
 * Maps Host rows to and from the database through named procedures. Single hosts are looked up by
 * HostRefId, HostId, name or message format. Lists come for all hosts, for one bank or for
 * gateways, and SearchHosts passes on a request's paging, sort and filter values. SaveHost chooses
 * insert or update from HostRefId, and both paths build their parameters through AddHostFields so
 * they carry the same column set, with update adding HostRefId in front. The static name fields
 * serve the wrappers, while the read methods write their parameter names as literals.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Message.HostMessages;
using Dapper;
using SOLRANEX.Data;
using System;
using System.Collections.Generic;

namespace SOLRANEX.DBHelper
{

    public class HostsDBHelper
    {
        /// <summary>
        /// Each field holds the text of one procedure parameter name. AddHostFields pairs every
        /// field from HostId down with the Host property of the same spelling, so a column added to
        /// Host is only saved once it has a field here and a line there.
        /// </summary>
        static string HostRefId = "@HostRefId";
        /// <summary>
        /// HostId is a number kept apart from HostRefId: reads can use either, but SaveHost keys
        /// its update on HostRefId.
        /// </summary>
        static string HostId = "@HostId";
        static string HostName = "@HostName";
        static string ServerIp1 = "@ServerIp1";
        static string ServerPort1 = "@ServerPort1";
        static string ServerIp2 = "@ServerIp2";
        static string ServerPort2 = "@ServerPort2";
        static string IsSslEnabled = "@IsSslEnabled";
        /// <summary>
        /// The three timeout values are passed through as the Host holds them, with no unit or
        /// range checked here.
        /// </summary>
        static string ConnectionTimeout = "@ConnectionTimeout";
        static string ReadTimeout = "@ReadTimeout";
        static string WriteTimeout = "@WriteTimeout";
        static string SslCertFile = "@SslCertFile";
        /// <summary>
        /// Certificate content, file and password are sent as the Host holds them; nothing here
        /// encodes or checks them.
        /// </summary>
        static string SslCertContent = "@SslCertContent";
        static string SslCertPassword = "@SslCertPassword";
        static string CommunicationMessageFormatId = "@CommunicationMessageFormatId";
        /// <summary>
        /// A separate value from CommunicationMessageFormatId; the field, the parameter text and
        /// the Host property all use this same spelling.
        /// </summary>
        static string CommuncationMessageTypeId = "@CommuncationMessageTypeId";
        static string BankId = "@BankId";
        static string IsMigsEnabled = "@IsMigsEnabled";
        static string IsGateway = "@IsGateway";
        static string APIUserId = "@APIUserId";
        static string APIUserPassword = "@APIUserPassword";
        static string StoreId = "@StoreId";
        static string IsMaster = "@IsMaster";
        static string SamsungPayAPI = "@SamsungPayAPI";
        static string SamsungPaySDKJS = "@SamsungPaySDKJS";
        static string TPClientId = "@TPClientId";
        static string TPClientSecret = "@TPClientSecret";
        static string TPMerchantId = "@TPMerchantId";
        static string TPMerchantName = "@TPMerchantName";
        static string TPEncryptionKey = "@TPEncryptionKey";
        /// <summary>
        /// The Momo key fields come in primary and secondary pairs, one pair per capability, and
        /// AddHostFields sends each pair side by side.
        /// </summary>
        static string MomoPayCollectionPrimaryKey = "@MomoPayCollectionPrimaryKey";
        static string MomoPayCollectionSecondryKey = "@MomoPayCollectionSecondryKey";
        static string CollectionWithNewCapabilitiesPrimaryKey = "@CollectionWithNewCapabilitiesPrimaryKey";
        static string CollectionWithNewCapabilitiesSecondryKey = "@CollectionWithNewCapabilitiesSecondryKey";
        static string MomoPayDisbursmentPrimaryKey = "@MomoPayDisbursmentPrimaryKey";
        static string MomoPayDisbursmentSecondryKey = "@MomoPayDisbursmentSecondryKey";
        static string MomoPayDisbursementWithNewCapabilitiesPrimaryKey = "@MomoPayDisbursementWithNewCapabilitiesPrimaryKey";
        static string MomoPayDisbursementWithNewCapabilitiesSecondryKey = "@MomoPayDisbursementWithNewCapabilitiesSecondryKey";
        static string MomoPayRemittancesPrimaryKey = "@MomoPayRemittancesPrimaryKey";
        static string MomoPayRemittancesSecondryKey = "@MomoPayRemittancesSecondryKey";
        static string MomoPayCollectionDraftCapabilitiesPrimaryKey = "@MomoPayCollectionDraftCapabilitiesPrimaryKey";
        static string MomoPayCollectionDraftCapabilitiesSecondryKey = "@MomoPayCollectionDraftCapabilitiesSecondryKey";
        static string MomoPayRemittanceWithNewCapabilitiesPrimaryKey = "@MomoPayRemittanceWithNewCapabilitiesPrimaryKey";
        static string MomoPayRemittanceWithNewCapabilitiesSecondryKey = "@MomoPayRemittanceWithNewCapabilitiesSecondryKey";
        static string MomoPayRemittanceNewCapabilitiesPrimaryKey = "@MomoPayRemittanceNewCapabilitiesPrimaryKey";
        static string MomoPayRemittanceNewCapabilitiesSecondryKey = "@MomoPayRemittanceNewCapabilitiesSecondryKey";
        static string MomoPayTargetEnvironment = "@MomoPayTargetEnvironment";
        static string MomoPaySMSVersion = "@MomoPaySMSVersion";
        /// <summary>
        /// ClientId, ClientSecret and CorrelationId are separate from the TP-prefixed client
        /// values, and both sets go into every save.
        /// </summary>
        static string ClientId = "@ClientId";
        static string ClientSecret = "@ClientSecret";
        static string CorrelationId = "@CorrelationId";
        static string CountryCode = "@CountryCode";
        static string ManualCheckStatus = "@ManualCheckStatus";

        /// <summary>
        /// Keys on HostRefId, the same key SaveHost tests to choose update; the literal parameter
        /// name matches the HostRefId field's text.
        /// </summary>
        public static Host GetHost(int hostRefId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@HostRefId", hostRefId);

            Host objectModel = DataAccessDapper.SelectSingleObject<Host>(true, Procedures.solranex_HostsSelect.ToString(), p);
            return objectModel;
        }

        /// <summary>
        /// Looks up by the HostId number rather than HostRefId, so a caller holding either key can
        /// fetch a Host.
        /// </summary>
        public static Host GetHostByHostId(int hostId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@HostId", hostId);

            Host objectModel = DataAccessDapper.SelectSingleObject<Host>(true, Procedures.solranex_HostsSelectByHostId.ToString(), p);
            return objectModel;
        }

        /// <summary>
        /// The name is passed unchanged, with no trimming or case change here.
        /// </summary>
        public static Host GetHostByName(string hostName)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@HostName", hostName);

            Host objectModel = DataAccessDapper.SelectSingleObject<Host>(true, Procedures.solranex_HostsSelectByHostName.ToString(), p);
            return objectModel;
        }

        /// <summary>
        /// Takes only the message format id and returns one Host, so the procedure decides which
        /// host stands for that format.
        /// </summary>
        public static Host GetHostMasterByMessageFormat(int communicationMessageFormatId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@CommunicationMessageFormatId", communicationMessageFormatId);

            Host objectModel = DataAccessDapper.SelectSingleObject<Host>(true, Procedures.solranex_HostsSelectMasterByMessageFormat.ToString(), p);
            return objectModel;
        }

        /// <summary>
        /// Takes no parameters and returns every row the select-all procedure yields, mapped to
        /// Host.
        /// </summary>
        public static List<Host> GetAllHosts()
        {
            List<Host> objectModelList = DataAccessDapper.SelectList<Host>(true, Procedures.solranex_HostsSelectAll.ToString());
            return objectModelList;
        }

        public static List<Host> GetAllHostsByBank(long bankId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@BankId", bankId);

            List<Host> objectModelList = DataAccessDapper.SelectList<Host>(true, Procedures.solranex_HostsSelectByBankId.ToString(), p);
            return objectModelList;
        }

        /// <summary>
        /// A gateway list with no parameters; GetAllGetwaysMigsMpgs returns BankHostVM rows instead
        /// of Host.
        /// </summary>
        public static List<Host> GetAllGetways()
        {
            List<Host> objectModelList = DataAccessDapper.SelectList<Host>(true, Procedures.solranex_HostsSelectAllGateways.ToString());
            return objectModelList;
        }

        /// <summary>
        /// The gateways that serve MiGS and MPGS accounts.
        /// </summary>
        public static List<BankHostVM> GetAllGetwaysMigsMpgs()
        {
            // Maps to BankHostVM rather than Host, so these rows carry that view model's columns
            // rather than a full host.
            List<BankHostVM> objectModelList = DataAccessDapper.SelectList<BankHostVM>(true, Procedures.solranex_HostsSelectAllGatewaysMigsMpgs.ToString());
            return objectModelList;
        }

        /// <summary>
        /// The lowest host id that no host uses.
        /// </summary>
        public static int GetAvailableHostId()
        {
            // Convert.ToInt32 turns a null scalar into 0 and throws on DBNull, so a 0 result can
            // mean no value came back.
            object o = DataAccessDapper.ExecuteScalar(true, Procedures.solranex_HostsSelectAvailableHostId.ToString());
            return Convert.ToInt32(o);
        }

        /// <summary>
        /// Whether an account of a merchant of the bank goes through the host.
        /// </summary>
        public static bool ValidateHostWithMerchant(ValidateHostWithMerchantReq request)
        {
            // A null request throws before any query, since BankId is read from it directly.
            DynamicParameters p = new DynamicParameters();
            p.Add("@BankId", request.BankId);
            p.Add("@HostRefId", request.HostRefId);

            // CheckExists gives the answer; this method only packs the two ids.
            bool isAttached = DataAccessDapper.CheckExists(true, Procedures.solranex_HostsCheckAttachedToMerchant.ToString(), p);
            return isAttached;
        }

        public static List<SearchHost> SearchHosts(SearchHostReq request)
        {
            // Every value is copied from the request unchanged, so paging and sort checks belong
            // to the caller or the procedure; a null request throws here.
            DynamicParameters p = new DynamicParameters();
            p.Add("@DisplayLength", request.DisplayLength);
            p.Add("@DisplayStart", request.DisplayStart);
            p.Add("@SortCol", request.SortCol);
            p.Add("@SortDir", request.SortDir);
            p.Add("@BankId", request.BankId);
            // The request property is spelled IsGetway while the parameter is @IsGateway; only the
            // parameter text reaches the procedure.
            p.Add("@IsGateway", request.IsGetway);

            List<SearchHost> objectModelList = DataAccessDapper.SelectList<SearchHost>(true, Procedures.solranex_HostsSearch.ToString(), p);
            return objectModelList;
        }

        public static int SaveHost(Host entity)
        {
            // -1 marks a null entity. A HostRefId above 0 updates that host and 0 or below
            // inserts: HostRefId 7 goes to the update procedure and 0 to the insert one.
            int id = -1;
            if (entity != null)
            {
                if (entity.HostRefId > 0)
                {
                    DynamicParameters p = WrapeObjectUpdate(entity);
                    object o = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_HostsUpdate.ToString(), p);
                    // The procedure's scalar is the result; Convert.ToInt32 gives 0 for null and
                    // throws on DBNull or on a value outside int range.
                    id = Convert.ToInt32(o);
                }
                else
                {
                    DynamicParameters p = WrapeObjectInsert(entity);
                    object o = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_HostsInsert.ToString(), p);
                    // An insert returns whatever scalar the insert procedure yields, converted the
                    // same way as the update.
                    id = Convert.ToInt32(o);
                }
            }
            return id;
        }

        #region Parameter Warpping Method

        /// <summary>
        /// Insert sends no HostRefId, leaving that key to the insert procedure, while HostId from
        /// the entity is still sent.
        /// </summary>
        private static DynamicParameters WrapeObjectInsert(Host objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            AddHostFields(p, objectModel);
            return p;
        }

        private static DynamicParameters WrapeObjectUpdate(Host objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            // HostRefId is added only for updates. The same 52 fields as an insert then follow, 53
            // parameters in all.
            p.Add(HostRefId, objectModel.HostRefId);
            AddHostFields(p, objectModel);
            return p;
        }

        /// <summary>
        /// Shared by both wrappers so insert and update send the same columns. It writes 52
        /// parameters, each pairing a static name field with the Host property of the same name. It
        /// returns nothing because it fills the DynamicParameters it is given.
        /// </summary>
        private static void AddHostFields(DynamicParameters p, Host objectModel)
        {
            p.Add(HostId, objectModel.HostId);
            p.Add(HostName, objectModel.HostName);
            p.Add(ServerIp1, objectModel.ServerIp1);
            p.Add(ServerPort1, objectModel.ServerPort1);
            p.Add(ServerIp2, objectModel.ServerIp2);
            p.Add(ServerPort2, objectModel.ServerPort2);
            p.Add(IsSslEnabled, objectModel.IsSslEnabled);
            p.Add(ConnectionTimeout, objectModel.ConnectionTimeout);
            p.Add(ReadTimeout, objectModel.ReadTimeout);
            p.Add(WriteTimeout, objectModel.WriteTimeout);
            p.Add(SslCertFile, objectModel.SslCertFile);
            p.Add(SslCertContent, objectModel.SslCertContent);
            p.Add(SslCertPassword, objectModel.SslCertPassword);
            p.Add(CommunicationMessageFormatId, objectModel.CommunicationMessageFormatId);
            p.Add(CommuncationMessageTypeId, objectModel.CommuncationMessageTypeId);
            p.Add(BankId, objectModel.BankId);
            p.Add(IsMigsEnabled, objectModel.IsMigsEnabled);
            p.Add(IsGateway, objectModel.IsGateway);
            p.Add(APIUserId, objectModel.APIUserId);
            // Passwords, secrets and keys from here on are sent as the Host holds them, with no
            // transform in this method.
            p.Add(APIUserPassword, objectModel.APIUserPassword);
            p.Add(StoreId, objectModel.StoreId);
            p.Add(IsMaster, objectModel.IsMaster);
            p.Add(SamsungPayAPI, objectModel.SamsungPayAPI);
            p.Add(SamsungPaySDKJS, objectModel.SamsungPaySDKJS);
            p.Add(TPClientId, objectModel.TPClientId);
            p.Add(TPClientSecret, objectModel.TPClientSecret);
            p.Add(TPMerchantId, objectModel.TPMerchantId);
            p.Add(TPMerchantName, objectModel.TPMerchantName);
            p.Add(TPEncryptionKey, objectModel.TPEncryptionKey);
            // Each Momo capability's primary and secondary keys are added back to back.
            p.Add(MomoPayCollectionPrimaryKey, objectModel.MomoPayCollectionPrimaryKey);
            p.Add(MomoPayCollectionSecondryKey, objectModel.MomoPayCollectionSecondryKey);
            p.Add(CollectionWithNewCapabilitiesPrimaryKey, objectModel.CollectionWithNewCapabilitiesPrimaryKey);
            p.Add(CollectionWithNewCapabilitiesSecondryKey, objectModel.CollectionWithNewCapabilitiesSecondryKey);
            p.Add(MomoPayDisbursmentPrimaryKey, objectModel.MomoPayDisbursmentPrimaryKey);
            p.Add(MomoPayDisbursmentSecondryKey, objectModel.MomoPayDisbursmentSecondryKey);
            p.Add(MomoPayDisbursementWithNewCapabilitiesPrimaryKey, objectModel.MomoPayDisbursementWithNewCapabilitiesPrimaryKey);
            p.Add(MomoPayDisbursementWithNewCapabilitiesSecondryKey, objectModel.MomoPayDisbursementWithNewCapabilitiesSecondryKey);
            p.Add(MomoPayRemittancesPrimaryKey, objectModel.MomoPayRemittancesPrimaryKey);
            p.Add(MomoPayRemittancesSecondryKey, objectModel.MomoPayRemittancesSecondryKey);
            p.Add(MomoPayCollectionDraftCapabilitiesPrimaryKey, objectModel.MomoPayCollectionDraftCapabilitiesPrimaryKey);
            p.Add(MomoPayCollectionDraftCapabilitiesSecondryKey, objectModel.MomoPayCollectionDraftCapabilitiesSecondryKey);
            p.Add(MomoPayRemittanceWithNewCapabilitiesPrimaryKey, objectModel.MomoPayRemittanceWithNewCapabilitiesPrimaryKey);
            p.Add(MomoPayRemittanceWithNewCapabilitiesSecondryKey, objectModel.MomoPayRemittanceWithNewCapabilitiesSecondryKey);
            p.Add(MomoPayRemittanceNewCapabilitiesPrimaryKey, objectModel.MomoPayRemittanceNewCapabilitiesPrimaryKey);
            p.Add(MomoPayRemittanceNewCapabilitiesSecondryKey, objectModel.MomoPayRemittanceNewCapabilitiesSecondryKey);
            p.Add(MomoPayTargetEnvironment, objectModel.MomoPayTargetEnvironment);
            p.Add(MomoPaySMSVersion, objectModel.MomoPaySMSVersion);
            p.Add(ClientId, objectModel.ClientId);
            p.Add(ClientSecret, objectModel.ClientSecret);
            p.Add(CorrelationId, objectModel.CorrelationId);
            p.Add(CountryCode, objectModel.CountryCode);
            // ManualCheckStatus closes the list; any Host field added to the saves goes in this
            // method so both wrappers get it.
            p.Add(ManualCheckStatus, objectModel.ManualCheckStatus);
        }

        #endregion Parameter Warpping Method
    }
}
