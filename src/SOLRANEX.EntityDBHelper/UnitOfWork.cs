/*
 * Builds one Cube2_2Entities context and one EFRepository for each listed entity type over it, so
 * work through any of the exposed repositories goes to the same context. Callers make changes
 * through the IEFRepository properties and then call Commit, whose Task is the save of that shared
 * context. A new UnitOfWork is needed to get a fresh context, because the context is created once
 * and the repository properties have private setters.
 */
using System.Threading.Tasks;

namespace SOLRANEX.EntityDBHelper
{
    /// <summary>
    /// The repositories of one operation over one Cube2_2Entities context; Commit saves all their changes together.
    /// </summary>
    public class UnitOfWork
    {
        /// <summary>
        /// The one context every repository below is given; it is created in the constructor and
        /// never replaced.
        /// </summary>
        private readonly Cube2_2Entities dbContext;

        /// <summary>
        /// Each UnitOfWork opens its own context, so two instances do not share each other's
        /// unsaved changes.
        /// </summary>
        public UnitOfWork()
        {
            // The context must exist before the repositories, since each one is built around it.
            dbContext = new Cube2_2Entities();

            // Only these entity types get a repository here; other entities, such as Transaction,
            // have none.
            AggregatorAccount = new EFRepository<AggregatorAccount>(dbContext);
            ApplePayAccount = new EFRepository<ApplePayAccount>(dbContext);
            BenefitAccount = new EFRepository<BenefitAccount>(dbContext);
            CyberSourceAccount = new EFRepository<CyberSourceAccount>(dbContext);
            EPGAccount = new EFRepository<EPGAccount>(dbContext);
            MasterVisaAccount = new EFRepository<MasterVisaAccount>(dbContext);
            Merchant = new EFRepository<Merchant>(dbContext);
            MerchantData = new EFRepository<MerchantData>(dbContext);
            MerchantDocument = new EFRepository<MerchantDocument>(dbContext);
            MerchantMDR = new EFRepository<MerchantMDR>(dbContext);
            MerchantMDRExpTemplate = new EFRepository<MerchantMDRExpTemplate>(dbContext);
            MerchantSettlement = new EFRepository<MerchantSettlement>(dbContext);
            MiGSAccount = new EFRepository<MiGSAccount>(dbContext);
            MoMoPayAccount = new EFRepository<MoMoPayAccount>(dbContext);
            MPGSAccount = new EFRepository<MPGSAccount>(dbContext);
            Terminal = new EFRepository<Terminal>(dbContext);
            TokenizationAccount = new EFRepository<TokenizationAccount>(dbContext);
            TouchPointAccount = new EFRepository<TouchPointAccount>(dbContext);
            TransactionLimit = new EFRepository<TransactionLimit>(dbContext);
            UPGAccountData = new EFRepository<UPGAccountData>(dbContext);
            WalletAccount = new EFRepository<WalletAccount>(dbContext);
        }

        /// <summary>
        /// The setters are private, so callers cannot swap in a repository over another context,
        /// which would put its changes outside Commit.
        /// </summary>
        public IEFRepository<AggregatorAccount> AggregatorAccount { get; private set; }

        public IEFRepository<ApplePayAccount> ApplePayAccount { get; private set; }

        public IEFRepository<BenefitAccount> BenefitAccount { get; private set; }

        public IEFRepository<CyberSourceAccount> CyberSourceAccount { get; private set; }

        public IEFRepository<EPGAccount> EPGAccount { get; private set; }

        public IEFRepository<MasterVisaAccount> MasterVisaAccount { get; private set; }

        public IEFRepository<Merchant> Merchant { get; private set; }

        public IEFRepository<MerchantData> MerchantData { get; private set; }

        public IEFRepository<MerchantDocument> MerchantDocument { get; private set; }

        public IEFRepository<MerchantMDR> MerchantMDR { get; private set; }

        public IEFRepository<MerchantMDRExpTemplate> MerchantMDRExpTemplate { get; private set; }

        public IEFRepository<MerchantSettlement> MerchantSettlement { get; private set; }

        public IEFRepository<MiGSAccount> MiGSAccount { get; private set; }

        public IEFRepository<MoMoPayAccount> MoMoPayAccount { get; private set; }

        public IEFRepository<MPGSAccount> MPGSAccount { get; private set; }

        public IEFRepository<Terminal> Terminal { get; private set; }

        public IEFRepository<TokenizationAccount> TokenizationAccount { get; private set; }

        public IEFRepository<TouchPointAccount> TouchPointAccount { get; private set; }

        public IEFRepository<TransactionLimit> TransactionLimit { get; private set; }

        public IEFRepository<UPGAccountData> UPGAccountData { get; private set; }

        public IEFRepository<WalletAccount> WalletAccount { get; private set; }

        /// <summary>
        /// Saves the changes of every repository in one SaveChanges: they all share the context, which the
        /// repository's SaveAsync saves.
        /// </summary>
        public Task Commit()
        {
            // Any repository over dbContext would serve; choosing Merchant does not limit the save
            // to merchants. The Task is returned without being awaited, so the save may still be
            // running when Commit returns.
            return new EFRepository<Merchant>(dbContext).SaveAsync();
        }
    }
}
