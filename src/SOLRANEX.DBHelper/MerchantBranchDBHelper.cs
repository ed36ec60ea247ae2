/*
 * Reads, searches and saves merchant branches through stored procedures by packing values into
 * Dapper parameters. The reads return SearchMerchantBranch or MerchantBranch rows, and the search
 * returns a page of DoSearchMerchantBranch rows. SaveMerchantBranch picks the update or insert
 * procedure from the entity's Id and returns the procedure's scalar result as a long. The two
 * private wrappers share the static name fields, so update and insert use the same parameter
 * names.
 */
using Common.DbPropertyLayer;
using Common.Message;
using SOLRANEX.Data;
using System.Collections.Generic;
using Common.Constants;
using Dapper;
using MerchantMessages = Common.Message.MerchantMessages;

namespace SOLRANEX.DBHelper
{
    public class MerchantBranchDBHelper
    {
        /// <summary>
        /// Only WrapeObjectUpdate and WrapeObjectInsert use these names. The public read methods
        /// write their parameter names as literals, so renaming a field here does not change them.
        /// </summary>
        static string Id = "@Id";
        static string Code = "@Code";
        static string Name = "@Name";
        static string Address = "@Address";
        static string InsertionDate = "@InsertionDate";
        static string UpdateDate = "@UpdateDate";
        static string MerchantRefId = "@MerchantRefId";
        static string IsDeleted = "@IsDeleted";
        static string CanRefund = "@CanRefund";
        static string DeletionDate = "@DeletionDate";
        static string StateCityId = "@StateCityId";

        public static SearchMerchantBranch GetMerchantBranch(long id)
        {
            var p = new DynamicParameters();
            p.Add("@Id", id);
            var merchantBranch = DataAccessDapper.SelectSingleObject<SearchMerchantBranch>(true, Procedures.solranex_MerchantBranchSelect.ToString(), p);
            return merchantBranch;
        }

        /// <summary>
        /// Looks up one branch within a merchant. Code and name are optional and go as null when
        /// omitted; the procedure decides how they combine.
        /// </summary>
        public static SearchMerchantBranch GetMerchantBranchByCodeOrName(long merchantRefId, string code = null, string name = null)
        {
            var p = new DynamicParameters();
            p.Add("@MerchantRefId", merchantRefId);
            p.Add("@Code", code);
            p.Add("@Name", name);
            var merchantBranch = DataAccessDapper.SelectSingleObject<SearchMerchantBranch>(true, Procedures.solranex_MerchantBranchSelectByCodeOrName.ToString(), p);
            return merchantBranch;
        }

        public static List<MerchantBranch> GetMerchantBranchesByMerchantRefId(long merchantRefId)
        {
            var p = new DynamicParameters();
            p.Add("@MerchantRefId", merchantRefId);
            var merchantBranch = DataAccessDapper.SelectList<MerchantBranch>(true, Procedures.solranex_MerchantBranchSelectByMerchatRefId.ToString(), p);
            return merchantBranch;
        }

        public static List<MerchantBranch> GetAllMerchantBranches()
        {
            var id = (long?)null;
            var p = new DynamicParameters();
            p.Add("@Id", id);
            var merchantBranches = DataAccessDapper.SelectList<MerchantBranch>(true, Procedures.solranex_MerchantBranchSelect.ToString(), p);
            return merchantBranches;
        }

        /// <summary>
        /// Returns -1 when entity is null and does not touch the database. Otherwise it returns the
        /// update or insert procedure's scalar result converted with Convert.ToInt64.
        /// </summary>
        public static long SaveMerchantBranch(MerchantBranch entity)
        {
            var result = (long)-1;
            if (entity != null)
            {
                // An Id above zero selects the update path: for example, Id 15 runs
                // solranex_MerchantBranchUpdate, while Id 0 or a negative Id runs
                // solranex_MerchantBranchInsert.
                if (entity.Id > 0)
                {
                    var p = WrapeObjectUpdate(entity);
                    var id = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_MerchantBranchUpdate.ToString(), p);
                    result = System.Convert.ToInt64(id);
                }
                else
                {
                    var p = WrapeObjectInsert(entity);
                    var id = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_MerchantBranchInsert.ToString(), p);
                    result = System.Convert.ToInt64(id);
                }
            }

            return result;
        }

        private static DynamicParameters WrapeObjectUpdate(MerchantBranch objectModel)
        {
            var p = new DynamicParameters();
            p.Add(Id, objectModel.Id);
            p.Add(Code, objectModel.Code);
            p.Add(Name, objectModel.Name);
            p.Add(IsDeleted, objectModel.IsDeleted);
            p.Add(Address, objectModel.Address);
            p.Add(InsertionDate, objectModel.InsertionDate);
            p.Add(UpdateDate, objectModel.UpdateDate);
            p.Add(CanRefund, objectModel.CanRefund);
            p.Add(DeletionDate, objectModel.DeletionDate);
            p.Add(StateCityId, objectModel.StateCityId);
            return p;

        }

        private static DynamicParameters WrapeObjectInsert(MerchantBranch objectModel)
        {
            var p = new DynamicParameters();
            p.Add(MerchantRefId, objectModel.MerchantRefId);
            p.Add(Code, objectModel.Code);
            p.Add(Name, objectModel.Name);
            p.Add(IsDeleted, objectModel.IsDeleted);
            p.Add(Address, objectModel.Address);
            p.Add(InsertionDate, objectModel.InsertionDate);
            p.Add(UpdateDate, objectModel.UpdateDate);
            p.Add(CanRefund, objectModel.CanRefund);
            p.Add(StateCityId, objectModel.StateCityId);
            return p;

        }

        /// <summary>
        /// Sends the paging and sorting fields DisplayStart, DisplayLength, SortCol and SortDir
        /// along with the filters, so the procedure returns one page of rows. The request must not
        /// be null, since its properties are read directly.
        /// </summary>
        public static List<DoSearchMerchantBranch> SearchMerchantBranches(MerchantMessages.SearchMerchantBranchReq request)
        {
            var p = new DynamicParameters();
            p.Add("@DisplayLength", request.DisplayLength);
            p.Add("@DisplayStart", request.DisplayStart);
            p.Add("@SortCol", request.SortCol);
            p.Add("@SortDir", request.SortDir);
            p.Add("@MerchantRefId", request.MerchantRefId);
            p.Add("@BankId", request.BankId);
            p.Add("@Name", request.Name);
            p.Add("@Code", request.Code);
            p.Add("@AggregatorId", request.AggregatorId);
            p.Add("@IsDeleted", request.IsDeleted);
            var merchantBranches = DataAccessDapper.SelectList<DoSearchMerchantBranch>(true, Procedures.solranex_MerchantBranchSearch.ToString(), p);
            return merchantBranches;
        }
    }
}
