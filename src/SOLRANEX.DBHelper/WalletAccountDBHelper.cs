/*
 * Reads and writes wallet account rows through stored procedures called via DataAccessDapper.
 * Single-row lookups go by id, by id together with a merchant, or by id for the WalletAccountR2P
 * projection. Two list queries take the same GetParentChildWalletReq: one is paged and sorted, the
 * other returns a full list. SaveWalletAccount chooses update or insert by Id. Its two private
 * builders take their parameter names from the class's static fields, four of which are public and
 * writable.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using Common.Constants;
using SOLRANEX.Data;
using Common.DbPropertyLayer;
using Dapper;
using Common.Message;
using System;
using MerchantMessages = Common.Message.MerchantMessages;

namespace SOLRANEX.DBHelper
{
    public class WalletAccountDBHelper
    {
        private static string Id = "@Id";
        private static string IsParent = "@IsParent";
        private static string MobileNumber = "@MobileNumber";
        private static string IdentificationType = "@IdentificationType";
        private static string IdentificationNumber = "@IdentificationNumber";
        private static string NationalId = "@NationalId";
        private static string ParentMsisdn = "@ParentMsisdn";

        /// <summary>
        /// These four names are public and not readonly, so reassigning any of them changes what
        /// both WrapeObjectUpdate and WrapeObjectInsert send.
        /// </summary>
        public static string IsDeleted = "@IsDeleted";
        public static string MerchantIdTahweel = "@MerchantIdTahweel";

        public static string GovernorateId = "@GovernorateId";
        public static string IssuancePlaceOfficeId = "@IssuancePlaceOfficeId";
        public static WalletAccount GetWalletAccountById(long Id)
        {
            var p = new DynamicParameters();
            p.Add("@Id", Id);
            var emp = DataAccessDapper.SelectSingleObject<WalletAccount>(true,
               Procedures.solranex_WalletAccountSelect.ToString(), p);
            return emp;
        }

        /// <summary>
        /// Returns the WalletAccountR2P projection for the id, using its own procedure rather than
        /// the full WalletAccount select.
        /// </summary>
        public static WalletAccountR2P GetWalletAccountMobileNumberById(long Id)
        {
            var p = new DynamicParameters();
            p.Add("@Id", Id);
            var emp = DataAccessDapper.SelectSingleObject<WalletAccountR2P>(true,
               Procedures.solranex_WalletAccountSelectMobileNumber.ToString(), p);
            return emp;
        }

        public static WalletAccount GetWalletAccountByIdAndMerchantRefId(long Id, int merchantRefId)
        {
            var p = new DynamicParameters();
            p.Add("@Id", Id);
            p.Add("@merchantRefId", merchantRefId);
            var emp = DataAccessDapper.SelectSingleObject<WalletAccount>(true,
               Procedures.SOLRANEX_GetWalletAccountByIdAndMerchantRefId.ToString(), p);
            return emp;
        }

        public static List<WalletAccount_TerminalModel> GetParentChildWalletSearch(MerchantMessages.GetParentChildWalletReq request)
        {
            var p = new DynamicParameters();
            p.Add("@DisplayLength", request.DisplayLength);
            p.Add("@DisplayStart", request.DisplayStart);
            p.Add("@SortCol", request.SortCol);
            p.Add("@SortDir", request.SortDir);
            p.Add("@merchantRefId", request.MerchantRefId);
            p.Add("@bankId", request.BankId);
            p.Add("@IsParent", request.IsParent);
            p.Add("@nodeId", request.NodeId);
            p.Add("@merchantBranchId", request.MerchantBranchId);
            p.Add("@CreationDateFrom", request.MerchantCreationDateFrom);
            p.Add("@CreationDateTo", request.MerchantCreationDateTo);
            p.Add("@WithChild", request.WithChild);
            p.Add("@TypeId", request.TypeId);
            var emp = DataAccessDapper.SelectList<WalletAccount_TerminalModel>(true,
                Procedures.solranex_GetParentChildWalletSearch.ToString(), p);
            return emp;
        }

        /// <summary>
        /// A null entity returns -1. An Id above zero updates the row and any other Id inserts a
        /// new one. The scalar is converted with Convert.ToInt64, so a null result becomes 0.
        /// </summary>
        public static long SaveWalletAccount(WalletAccount entity)
        {
            long result = -1;
            if (entity != null)
            {
                if (entity.Id > 0)
                {
                    var paramters = WrapeObjectUpdate(entity);
                    var localResult = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_WalletAccountUpdate.ToString(), paramters);
                    result = Convert.ToInt64(localResult);
                }
                else
                {
                    var paramters = WrapeObjectInsert(entity);
                    {
                        var localResult = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_WalletAccountInsert.ToString(), paramters);
                        result = Convert.ToInt64(localResult);
                    }
                }

            }
            return result;
        }
        /// <summary>
        /// Sends Id plus the same ten fields as the insert builder; apart from Id, the two lists
        /// are identical.
        /// </summary>
        static DynamicParameters WrapeObjectUpdate(WalletAccount objectModel)
        {
            var p = new DynamicParameters();
            p.Add(Id, objectModel.Id);
            p.Add(IsParent, objectModel.IsParent);
            p.Add(MobileNumber, objectModel.MobileNumber);
            p.Add(IdentificationType, objectModel.IdentificationType);
            p.Add(IdentificationNumber, objectModel.IdentificationNumber);
            p.Add(NationalId, objectModel.NationalId);
            p.Add(ParentMsisdn, objectModel.ParentMsisdn);
            p.Add(IsDeleted, objectModel.IsDeleted);
            p.Add(MerchantIdTahweel, objectModel.MerchantIdTahweel);

            p.Add(GovernorateId, objectModel.GovernorateId);
            p.Add(IssuancePlaceOfficeId, objectModel.IssuancePlaceOfficeId);
            return p;
        }
        /// <summary>
        /// The same list as the update builder, minus Id.
        /// </summary>
        static DynamicParameters WrapeObjectInsert(WalletAccount objectModel)
        {
            var p = new DynamicParameters();

            p.Add(IsParent, objectModel.IsParent);
            p.Add(MobileNumber, objectModel.MobileNumber);
            p.Add(IdentificationType, objectModel.IdentificationType);
            p.Add(IdentificationNumber, objectModel.IdentificationNumber);
            p.Add(NationalId, objectModel.NationalId);
            p.Add(ParentMsisdn, objectModel.ParentMsisdn);
            p.Add(IsDeleted, objectModel.IsDeleted);
            p.Add(MerchantIdTahweel, objectModel.MerchantIdTahweel);

            p.Add(GovernorateId, objectModel.GovernorateId);
            p.Add(IssuancePlaceOfficeId, objectModel.IssuancePlaceOfficeId);
            return p;
        }

        //Get All View
        public static List<WalletAccountFullInformation> GetAllWalletAccount(MerchantMessages.GetParentChildWalletReq request)
        {
            // Takes the same request type as GetParentChildWalletSearch but sends no paging, sort
            // or IsParent values, so no page limit is passed. It also names the date filters
            // @MerchantCreationDateFrom and @MerchantCreationDateTo instead of the search's
            // @CreationDateFrom and @CreationDateTo.
            var p = new DynamicParameters();
            p.Add("@MerchantRefId", request.MerchantRefId);
            p.Add("@BankId", request.BankId);
            p.Add("@NodeId", request.NodeId);
            p.Add("@MerchantCreationDateFrom", request.MerchantCreationDateFrom);
            p.Add("@MerchantCreationDateTo", request.MerchantCreationDateTo);
            p.Add("@MerchantBranchId", request.MerchantBranchId);
            p.Add("@WithChild", request.WithChild);
            p.Add("@TypeId", request.TypeId);
            var emp = DataAccessDapper.SelectList<WalletAccountFullInformation>(true,
                Procedures.SOLRANEX_GetAllWalletAccount.ToString(),
                p);

            return emp;
        }
    }

}
