using Common.Constants;
using Common.DbPropertyLayer;
using Dapper;
using SOLRANEX.Data;
using System.Collections.Generic;

namespace SOLRANEX.DBHelper
{
    public class MomoPayAccountDbHelper
    {
        /// <summary>
        /// Reads one account by its id. What comes back when no row matches is decided by
        /// DataAccessDapper.SelectSingleObject.
        /// </summary>
        public static MomoPayAccount GetMomoPayAccount(long id)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@Id", id);
            return DataAccessDapper.SelectSingleObject<MomoPayAccount>(true, Procedures.solranex_MomoPayAccountSelect, p);
        }

        /// <summary>
        /// The MoMo Pay accounts of the bank's merchants that hold one of the single-per-bank roles
        /// (master, delivery, commission, logistic fees, QR generator).
        /// </summary>
        public static List<MomoPayAccount> solranex_GetIsMasterOrIsDeliveryOrIsLogisticFeesMerchantsInBank(long bankId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@BankId", bankId);
            // Which roles count is decided inside the procedure; this side only scopes the search
            // by bank.
            return DataAccessDapper.SelectList<MomoPayAccount>(true, Procedures.solranex_GetIsMasterOrIsDeliveryOrIsLogisticFeesMerchantsInBank, p);
        }
    }
}
