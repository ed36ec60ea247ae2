/*
 * Ties a bank, by the long CubeBankId and the Bank navigation, to a scheme's string bank id, int
 * scheme id, scheme name, client id and key string.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class TahweelScheme
    {
        public long Id { get; set; }
        public long CubeBankId { get; set; }
        public string TahweelBankId { get; set; }
        public int TahweelSchemeId { get; set; }
        public string TahweelSchemeName { get; set; }
        public string SchemeClientId { get; set; }
        public string ZMKKey { get; set; }
    
        public virtual Bank Bank { get; set; }
    }
}
