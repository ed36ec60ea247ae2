using System.ComponentModel.DataAnnotations;

namespace Common.DbPropertyLayer
{
    public class SearchTerminalTemplate : TerminalTemplate
    {
        public virtual int TotalCount { get; set; }
        /// <summary>
        /// A count separate from TotalCount; neither is derived from the other here.
        /// </summary>
        public virtual int TerminalsCount { get; set; }


    }

}
