/*
 * Records one BIN owned by a bank through BankId, with a soft-delete flag and insertion time; the
 * empty constructor leaves every field at its default.
 */
using Common.Constants;
using System;

namespace Common.DbPropertyLayer
{
    public class BankOnusBin
    {
        public BankOnusBin()
        {
        }
        public virtual long Id { get; set; }
        public virtual long BankId { get; set; }
        public virtual int Bin { get; set; }
        public virtual bool IsDeleted { get; set; }
        public virtual System.DateTime InsertionDate { get; set; }
    }
}
