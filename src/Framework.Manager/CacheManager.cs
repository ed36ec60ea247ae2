/*
 * Holds one shared instance of reference data read from the database. Each list loads on its first
 * read, and Init reloads all of them together under one lock. Alongside the lists, it keeps
 * in-memory sets from which new merchant and terminal ids are handed out under that lock, so two
 * concurrent bookings get different ids. A booked id stays in its set until the matching
 * DeleteBooked method removes it. The bulk upload lists start empty here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Constants;
using Common.DbPropertyLayer;
using SOLRANEX.DBHelper;

namespace Framework.Manager
{
    /// <summary>
    /// Reference data kept in memory: loaded from the database on first use (all of it by Init), and the bulk
    /// uploads that are running. Ids handed out to new merchants and terminals stay booked until they are saved.
    /// </summary>
    public class CacheManager
    {
        /// <summary>
        /// Static and shared by Init and by every booking and adding method, which all serialize on
        /// it.
        /// </summary>
        private static readonly object Lock = new object();
        /// <summary>
        /// Merchant ids handed out by BookMerchantId and not yet released by
        /// DeleteBookedMerchantId.
        /// </summary>
        private readonly HashSet<decimal> bookedMerchantIds = new HashSet<decimal>();
        private readonly HashSet<decimal> bookedTerminalIds = new HashSet<decimal>();
        /// <summary>
        /// Terminal ids registered through AddNewTerminalId; BookTerminalId counts them together
        /// with the booked ones, and nothing here removes them.
        /// </summary>
        private readonly HashSet<decimal> terminalIds = new HashSet<decimal>();
        private List<Currency> currencyList;
        private List<State> stateList;
        private List<Country> countryList;
        private List<TransactionTypes> transactionTypesList;
        private List<TransactionResponseCode> transactionResponseList;
        /// <summary>
        /// Has no lazy property; it is filled by Init or by the first GetActionCodeMada call.
        /// </summary>
        private List<ActionCodeMada> actionCodeMadaList;
        private List<MerchantCategoryCode> merchantCategoryCodeList;
        private List<IssuancePlaceOffice> issuancePlaceOfficeList;
        private List<CachedMerchant> merchantList;
        private List<BankConfiguration> bankConfigurationlist;

        public static CacheManager Instance { get; } = new CacheManager();

        /// <summary>
        /// Private, so Instance is the only object; the bulk lists begin empty rather than null.
        /// </summary>
        private CacheManager()
        {
            BulkApprovalMasterList = new List<BulkApprovalMaster>();
            BulkMerchantMasterList = new List<BulkMerchantMaster>();
            BulkR2PMasterList = new List<BulkR2PMaster>();
            BulkRefundMasterList = new List<BulkRefundMaster>();
        }

        public List<Currency> CurrencyList
        {
            // A null field triggers a load; if the helper returned null, the next read would load
            // again.
            get { return currencyList ?? (currencyList = CurrencyDBHelper.GetAllCurrencies()); }
        }

        public List<State> StateList
        {
            get { return stateList ?? (stateList = StateDBHelper.GetAllState()); }
        }

        public List<Country> CountryList
        {
            get { return countryList ?? (countryList = CountryDBHelper.GetCountry()); }
        }

        public List<TransactionTypes> TransactionTypesList
        {
            // Used for the refund check of the shadow balance and for the localized transaction
            // type names.
            get { return transactionTypesList ?? (transactionTypesList = TransactionTypeLookupDBHelper.GetTransactionTypes()); }
        }

        public List<TransactionResponseCode> TransactionResponseList
        {
            get { return transactionResponseList ?? (transactionResponseList = TransactionResponseCodeDBHelper.GetAllTransactionResponseCodes()); }
        }

        public List<MerchantCategoryCode> MerchantCategoryCodeList
        {
            get { return merchantCategoryCodeList ?? (merchantCategoryCodeList = MerchantCategoryCodeDBHelper.GetAllMerchantCategoryCodes()); }
        }

        public List<IssuancePlaceOffice> IssuancePlaceOfficeList
        {
            get { return issuancePlaceOfficeList ?? (issuancePlaceOfficeList = IssuancePlaceOfficeDBHelper.GetIssuancePlaceOffice()); }
        }

        public List<CachedMerchant> MerchantList
        {
            get { return merchantList ?? (merchantList = MerchantDBHelper.GetCachedMerchants()); }
        }

        public List<BankConfiguration> BankConfigurationlist
        {
            get { return bankConfigurationlist ?? (bankConfigurationlist = BankConfigurationDBHelper.GetAllBankConfigurations()); }
        }

        /// <summary>Bulk uploads that a worker is saving now.</summary>
        public List<BulkApprovalMaster> BulkApprovalMasterList { get; private set; }
        public List<BulkMerchantMaster> BulkMerchantMasterList { get; private set; }
        public List<BulkR2PMaster> BulkR2PMasterList { get; private set; }
        public List<BulkRefundMaster> BulkRefundMasterList { get; private set; }

        /// <summary>Loads every list from the database anew.</summary>
        public void Init()
        {
            // Replaces every list, including ones already loaded and the action code list, so
            // later reads see the current database rows.
            lock (Lock)
            {
                currencyList = CurrencyDBHelper.GetAllCurrencies();
                stateList = StateDBHelper.GetAllState();
                countryList = CountryDBHelper.GetCountry();
                transactionTypesList = TransactionTypeLookupDBHelper.GetTransactionTypes();
                transactionResponseList = TransactionResponseCodeDBHelper.GetAllTransactionResponseCodes();
                actionCodeMadaList = ActionCodeMadaDBHelper.GetAllActionCodeMada();
                merchantCategoryCodeList = MerchantCategoryCodeDBHelper.GetAllMerchantCategoryCodes();
                issuancePlaceOfficeList = IssuancePlaceOfficeDBHelper.GetIssuancePlaceOffice();
                merchantList = MerchantDBHelper.GetCachedMerchants();
                bankConfigurationlist = BankConfigurationDBHelper.GetAllBankConfigurations();
            }
        }

        public BankConfiguration GetBankConfiguration(long bankId)
        {
            // Null when no configuration has the id; where ids repeat, the first match wins.
            return BankConfigurationlist.FirstOrDefault(b => b.BankId == bankId);
        }

        /// <summary>The description of a host's response code; with isCode, the code itself where it is known.</summary>
        public string GetTransactionResponse(string actionCode, bool isCode)
        {
            int code;
            // Only numeric codes are looked up. For example, "05" parses to 5 and, with isCode,
            // comes back as "5", while "A1" fails to parse and yields null.
            TransactionResponseCode response = int.TryParse(actionCode, out code)
                ? TransactionResponseList.FirstOrDefault(t => t.Code == code)
                : null;
            if (response == null)
                return null;
            return isCode ? response.Code.ToString() : response.Description;
        }

        public ActionCodeMada GetActionCodeMada(string actionCode)
        {
            if (actionCodeMadaList == null)
                actionCodeMadaList = ActionCodeMadaDBHelper.GetAllActionCodeMada();
            return actionCodeMadaList.FirstOrDefault(a => a.Code == actionCode);
        }

        /// <summary>The name of a transaction type in the caller's language.</summary>
        public string WrapTransactionTypeName(int transactionTypeId, CUBELang language)
        {
            TransactionTypes type = TransactionTypesList.FirstOrDefault(t => t.TransactionTypeId == transactionTypeId);
            if (type == null)
                return string.Empty;
            // Four enum spellings count as Arabic; the English name is used where the Arabic one
            // is empty.
            bool isArabic = language == CUBELang.Arabic || language == CUBELang.AR || language == CUBELang.ar || language == CUBELang.ARABIC;
            return isArabic && !string.IsNullOrEmpty(type.DisplayNameAr) ? type.DisplayNameAr : type.DisplayName;
        }

        /// <summary>
        /// Adds through MerchantList, so the list is loaded from the database first if nothing has
        /// read it yet.
        /// </summary>
        public void AddNewMerchant(CachedMerchant merchant)
        {
            lock (Lock)
                MerchantList.Add(merchant);
        }

        public void DeleteBookedMerchantId(decimal merchantId)
        {
            // Removing an id that is not booked does nothing.
            lock (Lock)
                bookedMerchantIds.Remove(merchantId);
        }

        public void AddNewTerminalId(decimal terminalId)
        {
            lock (Lock)
                terminalIds.Add(terminalId);
        }

        public void DeleteBookedTerminalId(decimal terminalId)
        {
            lock (Lock)
                bookedTerminalIds.Remove(terminalId);
        }

        /// <summary>Books the next terminal id above the highest in the database and every id in use or booked.</summary>
        public decimal BookTerminalId(decimal maxInDatabase)
        {
            lock (Lock)
            {
                // Example: with maxInDatabase 100, booked {101, 105} and registered {103}, next
                // climbs to 105, and 106 is booked and returned.
                decimal next = maxInDatabase;
                foreach (decimal id in bookedTerminalIds.Concat(terminalIds))
                    next = Math.Max(next, id);
                next += decimal.One;
                bookedTerminalIds.Add(next);
                return next;
            }
        }

        /// <summary>Books the next merchant id above the highest of the bank (or from where it has none), skipping the ids booked after it.</summary>
        public decimal BookMerchantId(decimal maxInDatabase, decimal from)
        {
            lock (Lock)
            {
                // Starts just below the range floor where the database is lower: maxInDatabase 0
                // and from 5000 give 4999.
                decimal next = Math.Max(maxInDatabase, from - decimal.One);
                // Only a consecutive run of booked ids is skipped: with 5000 and 5001 booked the
                // result is 5002, and a booked 5004 beyond that gap does not affect this call.
                while (bookedMerchantIds.Contains(next + decimal.One))
                    next += decimal.One;
                next += decimal.One;
                // Stays booked until DeleteBookedMerchantId releases it, so the next call moves
                // past it.
                bookedMerchantIds.Add(next);
                return next;
            }
        }
    }
}
