// Stands in for the provider manifest of an EF6 MySQL provider: the MariaDB column types of ProviderManifest.xml and
// the EDM types they hold.
using System.Data.Entity.Core;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Metadata.Edm;
using System.Xml;

namespace EntityFramework.MariaDb
{
    public class MariaDbProviderManifest : DbXmlEnabledProviderManifest
    {
        public MariaDbProviderManifest()
            : base(XmlReader.Create(typeof(MariaDbProviderManifest).Assembly.GetManifestResourceStream("EntityFramework.MariaDb.ProviderManifest.xml")))
        {
        }

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            var edmType = PrimitiveType.GetEdmPrimitiveType(((PrimitiveType)storeType.EdmType).PrimitiveTypeKind);
            switch (edmType.PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.String:
                    return TypeUsage.CreateStringTypeUsage(edmType, true, false);
                case PrimitiveTypeKind.Binary:
                    return TypeUsage.CreateBinaryTypeUsage(edmType, false);
                case PrimitiveTypeKind.Decimal:
                    Facet precision, scale;
                    if (storeType.Facets.TryGetValue("Precision", false, out precision) && storeType.Facets.TryGetValue("Scale", false, out scale)
                        && precision.Value is byte && scale.Value is byte)
                        return TypeUsage.CreateDecimalTypeUsage(edmType, (byte)precision.Value, (byte)scale.Value);
                    return TypeUsage.CreateDecimalTypeUsage(edmType);
                default:
                    return TypeUsage.CreateDefaultTypeUsage(edmType);
            }
        }

        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            var kind = ((PrimitiveType)edmType.EdmType).PrimitiveTypeKind;
            foreach (var storeType in GetStoreTypes())
                if (storeType.PrimitiveTypeKind == kind)
                    return TypeUsage.CreateDefaultTypeUsage(storeType);
            throw new ProviderIncompatibleException("MariaDB has no column type for " + kind);
        }

        /// <summary>
        /// Every information type throws here, so nothing that asks the manifest for store schema
        /// definitions or mappings can work, whereas a MySQL provider's manifest returns readers
        /// for them.
        /// </summary>
        protected override XmlReader GetDbInformation(string informationType)
        {
            throw new ProviderIncompatibleException("The MariaDB provider holds no " + informationType);
        }
    }
}
