/*
 * Describes one configurable parameter with a name, a label, a Type string and a Properites
 * string. Required, IsMulti and IsTerminalSpecific are nullable, so each can be true, false or
 * unset.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class Parameter
    {
        public virtual int RefrenceId { get; set; }
        public virtual string Name { get; set; }
        public virtual string Label { get; set; }
        public virtual bool? Required { get; set; }
        public virtual string Type { get; set; }
        public virtual string Properites { get; set; }
        public virtual bool? IsMulti { get; set; }
        /// <summary>
        /// DisplayOrder is a nullable int here, while ParamterUiTab.DisplayOrder is a string, so
        /// the two do not sort the same way.
        /// </summary>
        public virtual int? DisplayOrder { get; set; }
        public virtual bool? IsTerminalSpecific { get; set; }
        public virtual int? ParamtersUiTabId { get; set; }
        public virtual int? ParamterId { get; set; }
        public virtual string Description { get; set; }
    }
}
