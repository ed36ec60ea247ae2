/*
 * Holds a named state with a 64-bit Id and a CountryId.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Common.DbPropertyLayer
{
    public class State
    {

        public virtual Int64 Id { get; set; }
        public virtual String Name { get; set; }
        public virtual Int64 CountryId { get; set; }
    }
}
