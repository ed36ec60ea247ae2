/*
 * Pairs a text Description with an Int32 Count value.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class EntityCount
    {
        public virtual string Description { get; set; }
        public virtual Int32 Count { get; set; }
    }
}
