/*
 * Describes a bank: code, name, active flag, insertion and update dates, two logo images as raw
 * bytes, a host order string and the last settlement cycle date and number. The constructor does
 * nothing, so every field starts at its type's default.
 */
using Common.Constants;
using System;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Common.DbPropertyLayer
{
    public class Bank
    {
        public Bank()
        {
        }
        public virtual long Id { get; set; }

        /// <summary>
        /// DataAnnotations check requiring one or more letters, digits, spaces or . &amp; : ' - @;
        /// for example "Bank &amp; Co." passes and "Bank#1" fails on '#'. Null or empty values are
        /// not checked by this attribute.
        /// </summary>
        [RegularExpression("^([a-zA-Z0-9 \\.\\&\\:\\'\\-\\@]+)$", ErrorMessage = "Special characters are not allowed.")]
        public virtual string Code { get; set; }

        /// <summary>
        /// Same pattern as Code, so the same characters are accepted and refused.
        /// </summary>
        [RegularExpression("^([a-zA-Z0-9 \\.\\&\\:\\'\\-\\@]+)$", ErrorMessage = "Special characters are not allowed.")]
        public virtual string Name { get; set; }
        public virtual bool IsActive { get; set; }
        public virtual System.DateTime InsertionDate { get; set; }
        public virtual Nullable<System.DateTime> UpdateDate { get; set; }
        public virtual byte[] Logo { get; set; }
        public virtual byte[] MonoLogo { get; set; }
        public virtual string HostsOrder { get; set; }
        public virtual Nullable<System.DateTime> LastSettCycleDate { get; set; }
        public virtual int LastSettCycleNum { get; set; }
        public virtual bool IsmVisa { get; set; }
    }
}
