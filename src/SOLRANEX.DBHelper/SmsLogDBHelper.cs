/*
 * Reads, saves and searches SMS log rows by calling stored procedures through the Dapper-based
 * DataAccessDapper class. Saving picks the update or insert procedure by whether the entity's Id
 * is positive. The two private wrap methods build each procedure's parameter set from the static
 * parameter-name fields, and the insert set leaves out the Id. Searching passes paging, sort and
 * filter values from the request unchanged to the search procedure and returns the rows it yields.
 */
namespace SOLRANEX.DBHelper
{
    using System;
    using System.Collections.Generic;
    using SOLRANEX.Utilities;
    using SOLRANEX.Data;
    using Common.Message;
    using Common.DbPropertyLayer;
    using Dapper;
    using Common.Constants;
    using SMSLogMessages = Common.Message.SMSLogMessages;

    public class SmsLogDBHelper
    {
        /// <summary>
        /// Shared by both wrap methods; Dapper binds each value to the procedure parameter with
        /// this exact name, so the text must match the procedure's parameter list.
        /// </summary>
        private static string Id = "@Id";
        private static string ToMobileNumber = "@ToMobileNumber";
        private static string SMS = "@SMS";
        private static string DateTime = "@DateTime";
        private static string Status = "@Status";
        private static string API = "@API";
        private static string BankId = "@BankId";

        public static SmsLog GetSMSLog(long id)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@Id", id);
            // The reads here pass true as the first argument, while the save calls pass false.
            var smsLog = DataAccessDapper.SelectSingleObject<SmsLog>(true, Procedures.solranex_SMSLogSelect.ToString(), p);
            return smsLog;
        }

        public static long SaveSMSLog(SmsLog entity)
        {
            // A null entity keeps this -1 and calls no procedure.
            long result = -1;
            if (entity != null)
            {
                // Only a positive Id takes the update path; an entity with Id 0, for example, is
                // inserted as a new row.
                if (entity.Id > 0)
                {
                    DynamicParameters p = WrapeObjectUpdate(entity);
                    object rID = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_SMSLogUpdate.ToString(), p);
                    // The procedure's single scalar becomes the result, and Convert.ToInt64 turns
                    // a null scalar into 0.
                    result = Convert.ToInt64(rID);
                }
                else
                {

                    DynamicParameters p = WrapeObjectInsert(entity);
                    object rID = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_SMSLogInsert.ToString(), p);
                    result = Convert.ToInt64(rID);
                }
            }

            return result;
        }

        /// <summary>
        /// The request is dereferenced at once, so a null request throws at the first Add.
        /// </summary>
        public static List<SearchSmsLog> SearchSmsLogs(SMSLogMessages.SearchSmsLogReq request)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@DisplayLength", request.DisplayLength);
            p.Add("@DisplayStart", request.DisplayStart);
            p.Add("@SortCol", request.SortCol);
            p.Add("@SortDir", request.SortDir);
            p.Add("@MobileNumber", request.MobileNumber);
            p.Add("@SmsContent", request.SmsContent);
            p.Add("@Gateway", request.Gateway);
            p.Add("@Status", request.Status);
            p.Add("@DateFrom", request.DateFrom);
            p.Add("@DateTo", request.DateTo);
            p.Add("@BankId", request.BankId);

            var smsLogs = DataAccessDapper.SelectList<SearchSmsLog>(true, Procedures.solranex_SMSLogSearch.ToString(), p);
            return smsLogs;
        }

        /// <summary>
        /// Unlike the insert set, this set carries the Id so the procedure can tell which row to
        /// change.
        /// </summary>
        private static DynamicParameters WrapeObjectUpdate(SmsLog objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(Id, objectModel.Id);
            p.Add(ToMobileNumber, objectModel.ToMobileNumber);
            p.Add(SMS, objectModel.SMS);

            p.Add(DateTime, objectModel.DateTime);
            p.Add(Status, objectModel.Status);
            p.Add(API, objectModel.API);
            p.Add(BankId, objectModel.BankId);
            return p;
        }

        /// <summary>
        /// The Id is left out because the row does not exist yet; SaveSMSLog returns the scalar the
        /// insert procedure yields.
        /// </summary>
        private static DynamicParameters WrapeObjectInsert(SmsLog objectModel)
        {
            DynamicParameters p = new DynamicParameters();

            p.Add(ToMobileNumber, objectModel.ToMobileNumber);
            p.Add(SMS, objectModel.SMS);
            p.Add(DateTime, objectModel.DateTime);
            p.Add(Status, objectModel.Status);
            p.Add(API, objectModel.API);
            p.Add(BankId, objectModel.BankId);

            return p;
        }
    }
}
