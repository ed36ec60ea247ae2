/*
 * Fetches lists of Lookup rows from two stored procedures, solranex_GetLookUp and
 * solranex_GetLookUpWithSearch, passing shared filters such as bank, merchant, branch, country,
 * state and terminal type. The enum given as the first argument is sent as @QueryIdentifier, which
 * the procedure uses to choose what to return. Both methods send the same filters, except that
 * GetLookup adds @GovernorateId and GetLookupWithSearch adds @SearchTxt.
 */
using Common.DbPropertyLayer;
using Common.Message;
using SOLRANEX.Data;
using System.Collections.Generic;
using System.Linq;
using Common.Constants;
using Dapper;
using Framework.Definitions;

namespace SOLRANEX.DBHelper
{
    public class LookupDBHelper
    {
        /// <summary>
        /// The first eight parameters have no defaults and must be supplied on every call. The
        /// trailing optional ones default to null and are still added as parameters rather than
        /// left out.
        /// </summary>
        public static List<Lookup> GetLookup(LookupEntities id, long bankId, int? merchantRefId, long merchantBranchId, long countryId, long stateId, int terminalTypeId, bool? invetoryAllowed, int? supportChannel =null, string language = null, bool? IsSuspend=null, string mVisaBin = null, bool? isAggregator = null, bool? isPrivoraPay = null, int? governorateId=null)
        {
            var p = new DynamicParameters();
            p.Add("@QueryIdentifier", id);
            p.Add("@bankId", bankId);
            p.Add("@MerchantRefId", merchantRefId);
            p.Add("@MerchantBranchId", merchantBranchId);
            p.Add("@CountryId", countryId);
            p.Add("@StateId", stateId);
            p.Add("@TerminalTypeId", terminalTypeId);
            p.Add("@InvetoryAllowed", invetoryAllowed);
            p.Add("@supportChannel", supportChannel);
            p.Add("@language", language);
            p.Add("@IsSuspend", IsSuspend);
            p.Add("@MvisaBin", mVisaBin);
            p.Add("@IsAggregator", isAggregator);
            p.Add("@IsPrivoraPay", isPrivoraPay);
            p.Add("@GovernorateId", governorateId);
            var merchant = DataAccessDapper.SelectList<Lookup>(true, Procedures.solranex_GetLookUp.ToString(), p);
            return merchant;
        }

        public static List<Lookup> GetLookupWithSearch(LookupEntitiesWithSearch id, long bankId, int? merchantRefId, long merchantBranchId, long countryId, long stateId, int terminalTypeId, bool? invetoryAllowed, int? supportChannel = null, string language = null, bool? IsSuspend = null, string mVisaBin = null, bool? isAggregator = null, bool? isPrivoraPay = null,string SearchTxt = null)
        {
            var p = new DynamicParameters();
            p.Add("@QueryIdentifier", id);
            p.Add("@bankId", bankId);
            p.Add("@MerchantRefId", merchantRefId);
            p.Add("@MerchantBranchId", merchantBranchId);
            p.Add("@CountryId", countryId);
            p.Add("@StateId", stateId);
            p.Add("@TerminalTypeId", terminalTypeId);
            p.Add("@InvetoryAllowed", invetoryAllowed);
            p.Add("@supportChannel", supportChannel);
            p.Add("@language", language);
            p.Add("@IsSuspend", IsSuspend);
            p.Add("@MvisaBin", mVisaBin);
            p.Add("@IsAggregator", isAggregator);
            p.Add("@IsPrivoraPay", isPrivoraPay);
            p.Add("@SearchTxt", SearchTxt);
          
            var merchant = DataAccessDapper.SelectList<Lookup>(true, Procedures.solranex_GetLookUpWithSearch.ToString(), p);
            return merchant;
        }


    }
}
