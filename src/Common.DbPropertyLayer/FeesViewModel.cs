/*
 * Extends Fees with a TransactionTypeName string, so a fee row can carry its transaction type's
 * name.
 */
using Common.Constants;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Common.DbPropertyLayer
{
    public class FeesViewModel : Fees
    {
        public virtual string TransactionTypeName { get; set; }

    }

}
