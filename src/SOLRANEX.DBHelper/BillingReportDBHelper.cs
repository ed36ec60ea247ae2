/*
 * Fetches figures for a billing report from three stored procedures: transaction totals and SMS
 * fees for one bank over a from/to range, and subscription fees taken from a request object. Each
 * method only builds Dapper parameters and returns whatever DataAccessDapper maps, with no
 * filtering or math here.
 */
using SOLRANEX.Data;
using System.Collections.Generic;
using Common.DbPropertyLayer;
using Dapper;
using System.Linq;
using System;
using System.Data.SqlClient;
using Framework.Definitions;
using Common.Constants;
using Common.Message.TransactionMessages;

namespace SOLRANEX.DBHelper
{
    public class BillingReportDBHelper
    {
       

        /// <summary>
        /// Get Transaction Total Amount
        /// </summary>
        public static List<TransctionTotalAmount> GetTransactionTotalAmount(long bankId, DateTime from, DateTime to)
        {


            var p = new DynamicParameters();
            // Parameter names are written inline here, and their casing differs between methods
            // (@bankId here, @BankId in GetSMSFees), so each must be kept as its own procedure
            // expects.
            p.Add("@bankId", bankId);
            p.Add("@startDate", from);
            p.Add("@endDate", to);

            var response = DataAccessDapper.SelectList<TransctionTotalAmount>(true
                                                                    , Procedures.solranex_TransactionTotalAmountFees.ToString()
                                                                    , p);



            return response;
        }

        /// <summary>
        /// Get SMS Fees
        /// </summary>
        public static SMSFees GetSMSFees(long bankId, DateTime from, DateTime to)
        {


            var p = new DynamicParameters();
            p.Add("@BankId", bankId);
            p.Add("@startDate", from);
            p.Add("@endDate", to);

            // Reads one SMSFees object rather than a list, so the procedure's result is taken as a
            // single row.
            var response = DataAccessDapper.SelectSingleObject<SMSFees>(true
                                                                    , Procedures.solranex_SMSFees.ToString()
                                                                    , p);



            return response;
        }

        /// <summary>
        /// Get Subscription Amount Fees
        /// </summary>
        public static List<SubscriptionFees> GetSubscriptionAmount(GetTransactionTotalAmountReq request)
        {


            var p = new DynamicParameters();
            p.Add("@bankId", request.BankId);
            p.Add("@isSystem", request.IsSystem);
            // Only StartDate is sent, as @ByDate; no end date is passed, and a null request throws
            // NullReferenceException at the first property read.
            p.Add("@ByDate", request.StartDate);

            var response = DataAccessDapper.SelectList<SubscriptionFees>(true
                                                                    , Procedures.solranex_GetSubscriptionFeesAmount.ToString()
                                                                    , p);



            return response;
        }
    }
    }
