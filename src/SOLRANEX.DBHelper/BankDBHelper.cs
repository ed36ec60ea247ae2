/*
 * Loads, searches and saves bank records through stored procedures called via DataAccessDapper,
 * with values bound as Dapper DynamicParameters. Lookups bind a single id, name or code, and
 * search binds paging, sort and filter values from the request. SaveBank picks update or insert
 * from the bank's Id and sends the set built by the matching Wrape method; both methods share the
 * @-prefixed name fields. Two private readers fetch a logo column from a data record and turn a
 * database null into a null array.
 */
using System.Collections.Generic;
using System.Data;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Message.BankMessages;
using Dapper;
using SOLRANEX.Data;

namespace SOLRANEX.DBHelper
{
    public class BankDBHelper
    {
        /// <summary>
        /// These are stored-procedure parameter names with the @ included, and the logo readers
        /// strip that first character to get the bare column name.
        /// </summary>
        private static string Id = "@Id";
        private static string Code = "@Code";
        private static string Name = "@Name";
        private static string IsActive = "@IsActive";
        private static string InsertionDate = "@InsertionDate";
        private static string UpdateDate = "@UpdateDate";
        private static string Logo = "@Logo";
        private static string MonoLogo = "@MonoLogo";
        private static string LastSettCycleNum = "@LastSettCycleNum";
        private static string LastSettCycleDate = "@LastSettCycleDate";
        private static string IsmVisa = "@IsmVisa";

        public static Bank GetBank(long id)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@Id", id);
            Bank bank = DataAccessDapper.SelectSingleObject<Bank>(true, Procedures.solranex_BankSelect.ToString(), p);
            return bank;
        }
        
        public static Bank GetBankByName(string name)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@bankName", name );
            Bank bank = DataAccessDapper.SelectSingleObject<Bank>(true, Procedures.solranex_BankSelectByName.ToString(), p);
            return bank;
        }
        public static Bank GetBankByCode(string code)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@bankCode", code);
            Bank bank = DataAccessDapper.SelectSingleObject<Bank>(true, Procedures.solranex_BankSelectByCode.ToString(), p);
            return bank;
        }

        private static byte[] ConvertLogoToByteArray(IDataRecord dataRecord)
        {
            // Logo.Remove(0, 1) drops the first character, turning "@Logo" into the column name
            // "Logo". GetOrdinal throws if the record has no such column.
            object fieldValue = dataRecord.GetValue(dataRecord.GetOrdinal(Logo.Remove(0, 1)));
            // A database null arrives as DBNull.Value rather than null, so it maps to a null array
            // here; any other value is cast straight to byte[].
            if (fieldValue != System.DBNull.Value)
                return (byte[])fieldValue;
            else
                return null;
        }

        private static byte[] ConvertMonoLogoToByteArray(IDataRecord dataRecord)
        {
            object fieldValue = dataRecord.GetValue(dataRecord.GetOrdinal(MonoLogo.Remove(0, 1)));
            if (fieldValue != System.DBNull.Value)
                return (byte[])fieldValue;
            else
                return null;
        }

        public static List<Bank> GetAllBanks()
        {
            // Reuses the single-bank select procedure with an explicit null Id and reads every
            // returned row, whereas GetBank keeps one object.
            long? id = null;
            DynamicParameters p = new DynamicParameters();
            p.Add("@Id", id);
            List<Bank> bankList = DataAccessDapper.SelectList<Bank>(true, Procedures.solranex_BankSelect.ToString(), p);
            return bankList;
        }

        public static List<SearchBank> SearchBanks(SearchBankReq request)
        {
            // The start offset, page length, sort column and sort direction are passed straight
            // from the request along with the code and name filters. A null request throws before
            // any database call.
            DynamicParameters p = new DynamicParameters();
            p.Add("@DisplayLength", request.DisplayLength);
            p.Add("@DisplayStart", request.DisplayStart);
            p.Add("@SortCol", request.SortCol);
            p.Add("@SortDir", request.SortDir);
            p.Add("@Code", request.Code);
            p.Add("@Name", request.Name);
            List<SearchBank> banks = DataAccessDapper.SelectList<SearchBank>(true, Procedures.solranex_BankSearch.ToString(), p);

            return banks;
        }

        public static long SaveBank(Bank bank)
        {
            // The result stays -1 when the bank is null. Otherwise it is the procedure's scalar,
            // and Convert.ToInt64 turns a null scalar into 0.
            long id = -1;
            if (bank != null)
            {
                // An Id above 0 marks an existing row. An Id of 0 or below takes the insert path,
                // so a new bank must arrive with its Id unset.
                if (bank.Id > 0)//update
                {
                    DynamicParameters parametersUpdate = WrapeObjectUpdate(bank);
                    object objId = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_BankUpdate.ToString(), parametersUpdate);
                    id = System.Convert.ToInt64(objId);
                }
                else//insert
                {
                    DynamicParameters parametersInsert = WrapeObjectInsert(bank);
                    object objId = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_BankInsert.ToString(), parametersInsert);
                    id = System.Convert.ToInt64(objId);
                }
            }
            return id;
        }

        private static DynamicParameters WrapeObjectUpdate(Bank objectModel)
        {
            DynamicParameters rv = new DynamicParameters();
            rv.Add(Id, objectModel.Id);
            rv.Add(Code, objectModel.Code);
            rv.Add(Name, objectModel.Name);
            rv.Add(IsActive, objectModel.IsActive);
            rv.Add(InsertionDate, objectModel.InsertionDate);
            rv.Add(UpdateDate, objectModel.UpdateDate);
            // Both logos are bound as binary with size -1, the ADO.NET convention for an unbounded
            // length, so a large image is not cut to a fixed size.
            rv.Add(Logo, objectModel.Logo, DbType.Binary, ParameterDirection.Input, -1);
            rv.Add(MonoLogo, objectModel.MonoLogo, DbType.Binary, ParameterDirection.Input, -1);
            rv.Add(LastSettCycleNum, objectModel.LastSettCycleNum);
            rv.Add(LastSettCycleDate, objectModel.LastSettCycleDate);


            return rv;
        }

        private static DynamicParameters WrapeObjectInsert(Bank objectModel)
        {
            DynamicParameters rv = new DynamicParameters();
            // Holds the same values as the update set minus Id, and SaveBank returns the insert
            // procedure's scalar as the new id.
            rv.Add(Code, objectModel.Code);
            rv.Add(Name, objectModel.Name);
            rv.Add(IsActive, objectModel.IsActive);
            rv.Add(InsertionDate, objectModel.InsertionDate);
            rv.Add(UpdateDate, objectModel.UpdateDate);
            rv.Add(Logo, objectModel.Logo, DbType.Binary, ParameterDirection.Input, -1);
            rv.Add(MonoLogo, objectModel.MonoLogo, DbType.Binary, ParameterDirection.Input, -1);
            rv.Add(LastSettCycleNum, objectModel.LastSettCycleNum);
            rv.Add(LastSettCycleDate, objectModel.LastSettCycleDate);

            return rv;
        }

    }
}
