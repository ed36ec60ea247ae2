/*
 * Adds only a TotalCount field to WebTerminal.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Common.DbPropertyLayer
{
    public class SearchWebTerminal : WebTerminal
    {
        public virtual Int32 TotalCount { get; set; }
    }
}
