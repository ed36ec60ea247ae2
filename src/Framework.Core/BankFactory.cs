using System.Collections.Generic;
using Common.DbPropertyLayer;
using SOLRANEX.DBHelper;

namespace Framework.Core
{
    /// <summary>The banks of the Banks table, loaded by MWServer.InitMWServer.</summary>
    public class BankFactory
    {
        public BankFactory()
        {
            BankList = BankDBHelper.GetAllBanks();
        }

        public List<Bank> BankList { get; private set; }
    }
}
