/*
 * Builds one AutoMapper mapper that converts between the Common.DbPropertyLayer types and the
 * entity classes of this namespace, in both directions. Init must run before Mapper is read; until
 * then Mapper is null. Init builds a MapperConfiguration from the listed type pairs and stores the
 * mapper it creates in the static property, which callers then use to map objects across the two
 * layers.
 */
using AutoMapper;
using Common.DbPropertyLayer;

namespace SOLRANEX.EntityDBHelper
{
    public static class AutoMapperConfig
    {
        /// <summary>
        /// Private setter, so only Init assigns it; calling Init again replaces the mapper for
        /// every later reader.
        /// </summary>
        public static IMapper Mapper { get; private set; }

        public static void Init()
        {
            // Each CreateMap maps the source type on the left to the local type on the right, and
            // ReverseMap adds the opposite direction; members are matched by name, and a
            // destination member with no matching source member is left at its default, since the
            // configuration is never checked with AssertConfigurationIsValid.
            var mapperConfiguration = new MapperConfiguration(cfg =>
            {
                // The source types are fully qualified because unqualified names such as Merchant
                // resolve to this namespace's own classes before any type brought in by the using
                // directive.
                cfg.CreateMap<Common.DbPropertyLayer.Merchant, Merchant>().ReverseMap();
                cfg.CreateMap<Common.DbPropertyLayer.MerchantSettlement, MerchantSettlement>().ReverseMap();
                cfg.CreateMap<Common.DbPropertyLayer.WalletAccount, WalletAccount>().ReverseMap();
                cfg.CreateMap<Common.DbPropertyLayer.TransactionLimit, TransactionLimit>().ReverseMap();
                cfg.CreateMap<Common.DbPropertyLayer.MomoPayAccount, MoMoPayAccount>().ReverseMap();
                cfg.CreateMap<Common.DbPropertyLayer.BenefitAccount, BenefitAccount>().ReverseMap();
                cfg.CreateMap<Common.DbPropertyLayer.ApplePayAccount, ApplePayAccount>().ReverseMap();
                cfg.CreateMap<Common.DbPropertyLayer.TouchPointAccount, TouchPointAccount>().ReverseMap();
                cfg.CreateMap<Common.DbPropertyLayer.EPGAccount, EPGAccount>().ReverseMap();
                cfg.CreateMap<Common.DbPropertyLayer.UPGAccountData, UPGAccountData>().ReverseMap();
                cfg.CreateMap<Common.DbPropertyLayer.CyberSourceAccount, CyberSourceAccount>().ReverseMap();
                cfg.CreateMap<Common.DbPropertyLayer.BankMDRTemplate, BankMDRTemplate>().ReverseMap();
                cfg.CreateMap<Common.DbPropertyLayer.AggregatorAccount, AggregatorAccount>().ReverseMap();
                cfg.CreateMap<Common.DbPropertyLayer.mVisaAccount, mVisaAccount>().ReverseMap();
                cfg.CreateMap<Common.DbPropertyLayer.MerchantData, MerchantData>().ReverseMap();
                // The two sides need not share a type name: MerchantDocuments maps to
                // MerchantDocument here, and the MomoPay, inventory and SIM card lines differ too;
                // only the property names inside are matched.
                cfg.CreateMap<Common.DbPropertyLayer.MerchantDocuments, MerchantDocument>().ReverseMap();
                cfg.CreateMap<Common.DbPropertyLayer.MiGSAccount, MiGSAccount>().ReverseMap();
                cfg.CreateMap<Common.DbPropertyLayer.MPGSAccount, MPGSAccount>().ReverseMap();
                cfg.CreateMap<Common.DbPropertyLayer.MerchantMDR, MerchantMDR>().ReverseMap();
                cfg.CreateMap<Common.DbPropertyLayer.MasterVisaAccount, MasterVisaAccount>().ReverseMap();
                cfg.CreateMap<Common.DbPropertyLayer.Terminal, Terminal>().ReverseMap();
                cfg.CreateMap<Common.DbPropertyLayer.TerminalMerchant, TerminalMerchant>().ReverseMap();
                cfg.CreateMap<Common.DbPropertyLayer.TokenizationAccount, TokenizationAccount>().ReverseMap();
                cfg.CreateMap<Common.DbPropertyLayer.MerchantMDRExpTemplate, MerchantMDRExpTemplate>().ReverseMap();
                cfg.CreateMap<Common.DbPropertyLayer.MerchantMDRExceptional, MerchantMDRExceptional>().ReverseMap();
                cfg.CreateMap<Common.DbPropertyLayer.InventoryTerminalHistory, InventoryTerminal_History>().ReverseMap();
                cfg.CreateMap<Common.DbPropertyLayer.InventoryTerminal, InventoryItems_InventoryTerminal>().ReverseMap();
                cfg.CreateMap<Common.DbPropertyLayer.TerminalMerchant, TerminalMerchant>().ReverseMap();
                cfg.CreateMap<Common.DbPropertyLayer.TerminalAssignedTemplate, TerminalAssignedTemplate>().ReverseMap();
                cfg.CreateMap<Common.DbPropertyLayer.VposTerminalConfig, VposTerminalConfig>().ReverseMap();
                cfg.CreateMap<Common.DbPropertyLayer.UserProfile, UserProfile>().ReverseMap();
                cfg.CreateMap<Common.DbPropertyLayer.InventorySimCard, InventoryItems_SIMCard>().ReverseMap();
            });

            Mapper = mapperConfiguration.CreateMapper();
        }
    }
}
