/*
 * Looks up a stored advice record by its RRN and inserts new ones through stored procedures, using
 * parameter names taken from the static fields.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Dapper;
using SOLRANEX.Data;
using System;

namespace SOLRANEX.DBHelper
{
    public class mVisaAdviceDBHelper
    {
        static string Id = "@Id";
        static string RRN = "@RRN";
        static string CreationDate = "@CreationDate";

        public static mVisaAdvice GetmVisaAdviceByRRN(string rrn)
        {
            var p = new DynamicParameters();
            p.Add(RRN, rrn);
            // As in the other helpers, the read passes true as the first argument and the insert
            // passes false.
            var obj = DataAccessDapper.SelectSingleObject<mVisaAdvice>(true, Procedures.solranex_mVisaAdviceSelectByRRN.ToString(), p);
            return obj;
        }

        public static long SavemVisaAdvice(mVisaAdvice entity)
        {
            // Returns -1 for a null entity; otherwise only RRN and creation date are sent, and the
            // insert's scalar is converted to long.
            long result = -1;
            if (entity != null)
            {
                var p = new DynamicParameters();
                p.Add(RRN, entity.RRN);
                p.Add(CreationDate, entity.CreationDate);
                var obj = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_mVisaAdviceInsert.ToString(), p);
                result = Convert.ToInt64(obj);
            }
            return result;
        }
    }
}
