/*
 * Country row holding an ISO code, a name and a phone code, all as strings.
 */
using Common.Constants;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Common.DbPropertyLayer
{
    public class Country
    {
        public virtual long Id { get; set; }
        public virtual string Iso { get; set; }
        public virtual string Name { get; set; }
        public virtual string PhoneCode { get; set; }
    }
}
