/*
 * Maps links between host ref ids and bank ids to and from stored procedures through Dapper. The
 * read methods each build a small parameter set and return either a single BankHost or a list.
 * SaveBankHost chooses update or insert from the entity's Id and builds the parameters with the
 * matching private helper. DeleteBankHost removes a link by its host ref id and bank id pair. The
 * parameter names live in static fields, but the read methods spell the same names as literals.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Dapper;
using SOLRANEX.Data;
using System;
using System.Collections.Generic;

namespace SOLRANEX.DBHelper
{
    public class BankHostsDBHelper
    {
        /// <summary>
        /// These names are used by the two builders and by DeleteBankHost. The read methods repeat
        /// them as literals, so a rename must change both places.
        /// </summary>
        static string Id = "@Id";
        static string HostRefId = "@HostRefId";
        static string BankId = "@BankId";
        static string CreateDate = "@CreateDate";
        
        public static BankHost GetBankHostById(long id)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@Id", id);

            BankHost objectModelList = DataAccessDapper.SelectSingleObject<BankHost>(true, Procedures.solranex_BankHostsSelectById.ToString(), p);
            return objectModelList;
        }

        /// <summary>
        /// hostRefId is an int here, while DeleteBankHost takes it as a long. Each returned row
        /// maps to a single long value.
        /// </summary>
        public static List<long> GetBanksByHostRefId(int hostRefId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@HostRefId", hostRefId);

            List<long> objectModelList = DataAccessDapper.SelectList<long>(true, Procedures.solranex_BankHostsSelectByHostRefId.ToString(), p);
            return objectModelList;
        }

        public static long SaveBankHost(BankHost entity)
        {
            // -1 is the result only for a null entity. Otherwise the result is the chosen
            // procedure's scalar converted to long, and a null scalar becomes 0.
            long id = -1;
            if (entity != null)
            {
                // An Id that is null, 0 or negative means a new row. For example, Id 0 goes to the
                // insert procedure, and Id 12 sends @Id 12 to the update procedure.
                if (entity.Id != null && entity.Id > 0)
                {
                    DynamicParameters p = WrapeObjectUpdate(entity);
                    object o = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_BankHostsUpdate.ToString(), p);
                    id = Convert.ToInt64(o);
                }
                else
                {
                    DynamicParameters p = WrapeObjectInsert(entity);
                    object o = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_BankHostsInsert.ToString(), p);
                    id = Convert.ToInt64(o);
                }
            }
            return id;
        }

        public static List<BankHostVM> GetBankHostByBankId(long bankId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@BankId", bankId);

            List<BankHostVM> objectModelList = DataAccessDapper.SelectList<BankHostVM>(true, Procedures.solranex_BankHostsSelectByBankId.ToString(), p);
            return objectModelList;
        }

        /// <summary>
        /// This takes the same bank id parameter as GetBankHostByBankId but calls a different
        /// procedure. The procedure is the only difference between the two.
        /// </summary>
        public static List<BankHostVM> GetAllBankHostByBankId(long bankId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@BankId", bankId);

            List<BankHostVM> objectModelList = DataAccessDapper.SelectList<BankHostVM>(true, Procedures.solranex_BankAllHostsSelectByBankId.ToString(), p);
            return objectModelList;
        }

        /// <summary>
        /// One BankHost is selected by both a message format id and a bank id. The format id is
        /// passed under a literal name, not one of the shared fields.
        /// </summary>
        public static BankHost GetBankHostMaster(int communicationMessageFormatId, long bankId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@CommunicationMessageFormtId", communicationMessageFormatId);
            p.Add("@BankId", bankId);

            BankHost objectModelList = DataAccessDapper.SelectSingleObject<BankHost>(true, Procedures.solranex_BankHostsSelectMaster.ToString(), p);
            return objectModelList;
        }

        /// <summary>
        /// Rows are matched by the host ref id and bank id pair, not by row Id. The boolean comes
        /// straight from ExecuteNoneQuery.
        /// </summary>
        public static bool DeleteBankHost(long hostRefId, long bankId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(HostRefId, hostRefId);
            p.Add(BankId, bankId);

            bool returnValue = DataAccessDapper.ExecuteNoneQuery(false, Procedures.solranex_BankHostsDelete.ToString(), p);
            return returnValue;
        }

        #region Parameter Warpping Method

        /// <summary>
        /// The insert sends CreateDate but no Id.
        /// </summary>
        private static DynamicParameters WrapeObjectInsert(BankHost objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(HostRefId, objectModel.HostRefId);
            p.Add(BankId, objectModel.BankId);
            p.Add(CreateDate, objectModel.CreateDate);
            return p;
        }

        /// <summary>
        /// The update sends Id to pick the row, plus HostRefId and BankId. CreateDate is not
        /// passed, so the update procedure never receives it.
        /// </summary>
        private static DynamicParameters WrapeObjectUpdate(BankHost objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(Id, objectModel.Id);
            p.Add(HostRefId, objectModel.HostRefId);
            p.Add(BankId, objectModel.BankId);
            return p;
        }

        #endregion Parameter Warpping Method
    }
}
