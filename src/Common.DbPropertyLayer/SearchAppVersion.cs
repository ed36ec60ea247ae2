/*
 * Adds a TotalCount field to everything ApplicationVersion holds.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class SearchAppVersion : ApplicationVersion
    {
        public virtual Int32 TotalCount { get; set; }
    }
}
