/*
 * Reads, searches, saves and assigns application version records by calling stored procedures
 * through DataAccessDapper. Each method builds a Dapper DynamicParameters bag and names its
 * procedure with ToString on a Procedures member. Saving branches on the entity's Id: a positive
 * Id goes through WrapeObjectUpdate and the update procedure, and any other Id goes through
 * WrapeObjectInsert and the insert procedure. The scalar the procedure returns becomes the saved
 * key. The static parameter-name fields are shared by both wrap methods and by
 * ConvertApplicationDataToByteArray, which strips the "@" from one of them to get a column name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.AppVersionMessages;
using Dapper;
using SOLRANEX.Data;

namespace SOLRANEX.DBHelper
{
    public class ApplicationVersionsDBHelper
    {
        /// <summary>
        /// Parameter names used by the wrap methods; each keeps its leading "@", so anything
        /// needing the bare column name must remove the first character.
        /// </summary>
        static string Id = "@Id";
        static string VersionNo = "@VersionNo";
        static string ApplicationFile = "@ApplicationFile";
        static string VersionGUID = "@VersionGUID";
        static string UploadDate = "@UploadDate";
        static string VersionDate = "@VersionDate";
        static string ApplicationData = "@ApplicationData";
        static string VersionMD5 = "@VersionMD5";
        static string IsDeleted = "@IsDeleted";
        static string BankId = "@BankId";
        static string TerminalType_Id = "@TerminalType_Id";

        public static ApplicationVersion GetApplicationVersion(long id)
        {
            var p = new DynamicParameters();

            p.Add("@Id", id);

            // Reads, the existence check and terminal assignment pass true as the first argument,
            // while saves pass false; its meaning is defined inside DataAccessDapper.
            var obj = DataAccessDapper.SelectSingleObject<ApplicationVersion>(true, Procedures.solranex_ApplicationVersionsSelect.ToString(), p);


            return obj;
        }

        /// <summary>
        /// Looks up the column named "ApplicationData" (the field value with its "@" removed) and
        /// returns its bytes, or null when the database value is DBNull; GetOrdinal throws if the
        /// record has no such column.
        /// </summary>
        private static byte[] ConvertApplicationDataToByteArray(IDataRecord dataRecord)
        {
            var imageData = dataRecord.GetValue(dataRecord.GetOrdinal(ApplicationData.Remove(0, 1)));

            if (imageData != DBNull.Value)
                return (byte[])imageData;
            return null;
        }

        public static List<ApplicationVersion> GetAllApplicationVersions()
        {
            // The same select procedure serves single and full reads; here @Id is sent as null
            // rather than a value, and SelectList gathers every row the procedure returns.
            int? id = null;

            var p = new DynamicParameters();

            p.Add("@Id", id);

            var obj = DataAccessDapper.SelectList<ApplicationVersion>(true, Procedures.solranex_ApplicationVersionsSelect.ToString(), p);


            return obj;
        }

        public static List<ApplicationVersion> GetAllApplicationVersionsByBank(long bankId)
        {
            var p = new DynamicParameters();

            p.Add("@BankId", bankId);
            var obj = DataAccessDapper.SelectList<ApplicationVersion>(true, Procedures.solranex_ApplicationVersionsSelectByBank.ToString(), p);
            return obj;
        }

        public static List<SearchAppVersion> SearchAppVersions(SearchAppVersionReq request)
        {
            var p = new DynamicParameters();

            // Paging and sorting values go straight from the request to the search procedure with
            // no checks here.
            p.Add("@DisplayLength", request.DisplayLength);
            p.Add("@DisplayStart", request.DisplayStart);
            p.Add("@SortCol", request.SortCol);
            p.Add("@SortDir", request.SortDir);
            p.Add("@BankId", request.BankId);

            var obj = DataAccessDapper.SelectList<SearchAppVersion>(true, Procedures.solranex_AppVersionSearch.ToString(), p);

            return obj;
        }

        /// <summary>
        /// Each terminal object is changed in memory and then written with one assign call per
        /// terminal. An empty list makes no calls and still returns true. If any call throws, the
        /// loop stops, and terminals earlier in the list have already been sent.
        /// </summary>
        public static bool AssignApplicationVersionToTerminals(
            int appVersionId,
            bool isUpdateNow,
            DateTime? updateStartDate,
            DateTime? updateTimeFrom,
            DateTime? updateTimeTo,
            List<Terminal> terminals
        )
        {
            foreach (var terminal in terminals)
            {
                terminal.ApplicationVersionId = appVersionId;
                terminal.IsUpdateNow = isUpdateNow;
                // UpdateStartDate is overwritten even with null, unlike the time window below.
                terminal.UpdateStartDate = updateStartDate;

                // Only the time of day is kept, so a value whose clock reads 14:30 is stored as
                // 14:30:00 whatever its day. A null leaves the terminal's existing value as it
                // was.
                if (updateTimeFrom != null)
                    terminal.UpdateTimeFrom = updateTimeFrom.Value.TimeOfDay;

                if (updateTimeTo != null)
                    terminal.UpdateTimeTo = updateTimeTo.Value.TimeOfDay;

                var param = TerminalDBHelper.WrapeObjectAssignToAppVersion(terminal);
                DataAccessDapper.ExecuteScalar(true, Procedures.solranex_AssignTerminalToAppVersion.ToString(), param);
            }

            return true;
        }

        /// <summary>
        /// Either returns true or throws SOLRANEXBusinessException with AppVersionNotExist, so
        /// callers never see false.
        /// </summary>
        public static bool CheckApplicationVersionExists(int appVersionId)
        {
            var p = new DynamicParameters();

            p.Add("@Id", appVersionId);

            var result = DataAccessDapper.CheckExists(true, Procedures.solranex_ApplicationVersionsSelect.ToString(), p);

            if (!result)
            {
                throw new SOLRANEXBusinessException(BusinessExceptionConstants.AppVersionNotExist);
            }

            return result;
        }

        /// <summary>
        /// Returns -1 for a null entity and otherwise the procedure's scalar. Convert.ToInt64 turns
        /// a null scalar into 0. An Id of 0 or below takes the insert path.
        /// </summary>
        public static long SaveApplicationVersions(ApplicationVersion entity)
        {
            var result = -1L;

            if (entity != null)
            {
                if (entity.Id > 0)
                {
                    var param = WrapeObjectUpdate(entity);
                    var scalarResult = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_ApplicationVersionsUpdate.ToString(), param);
                    result = Convert.ToInt64(scalarResult);
                }
                else
                {
                    var param = WrapeObjectInsert(entity);
                    var scalarResult = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_ApplicationVersionsInsert.ToString(), param);
                    result = Convert.ToInt64(scalarResult);
                }
            }

            return result;
        }

        private static DynamicParameters WrapeObjectUpdate(ApplicationVersion objectModel)
        {
            var param = new DynamicParameters();
            param.Add(Id, objectModel.Id);
            param.Add(VersionNo, objectModel.VersionNo);
            param.Add(ApplicationFile, objectModel.ApplicationFile);
            param.Add(VersionGUID, objectModel.VersionGuid);
            param.Add(UploadDate, objectModel.UploadDate);
            param.Add(VersionDate, objectModel.VersionDate);
            // A size of -1 is the ADO.NET convention for an unbounded length, so the whole byte
            // array is sent rather than being cut to a default size.
            param.Add(ApplicationData, objectModel.ApplicationData, DbType.Binary, ParameterDirection.Input, -1);
            param.Add(VersionMD5, objectModel.VersionMd5);
            param.Add(IsDeleted, objectModel.IsDeleted);
            param.Add(BankId, objectModel.BankId);
            param.Add(TerminalType_Id, objectModel.TerminalType_Id);
            return param;
        }

        private static DynamicParameters WrapeObjectInsert(ApplicationVersion objectModel)
        {
            var param = new DynamicParameters();
            param.Add(VersionNo, objectModel.VersionNo);
            param.Add(ApplicationFile, objectModel.ApplicationFile);
            param.Add(VersionGUID, objectModel.VersionGuid);
            param.Add(UploadDate, objectModel.UploadDate);
            param.Add(VersionDate, objectModel.VersionDate);
            param.Add(ApplicationData, objectModel.ApplicationData, DbType.Binary, ParameterDirection.Input, -1);
            param.Add(VersionMD5, objectModel.VersionMd5);
            param.Add(IsDeleted, objectModel.IsDeleted);
            param.Add(BankId, objectModel.BankId);
            param.Add(TerminalType_Id, objectModel.TerminalType_Id);
            return param;
        }
    }
}
