/*
 * Records one advice by RRN and creation time.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class mVisaAdvice
    {
        public long Id { get; set; }
        public string RRN { get; set; }
        public System.DateTime CreationDate { get; set; }
    }
}
