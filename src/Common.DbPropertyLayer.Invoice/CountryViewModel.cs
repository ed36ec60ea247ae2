/*
 * Declares an empty data-contract type for countries.
 */
using System.Runtime.Serialization;

namespace Common.DbPropertyLayer.Invoice
{
    [DataContract]
    public class CountryViewModel
    {
    }
}
