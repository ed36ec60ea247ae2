/*
 * Orders strings by ordinal comparison and places null before any non-null string, for use
 * wherever an IComparer<string> is accepted.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace SOLRANEX.Utilities
{
        public class VPCStringComparer : IComparer<string>
        {
            public int Compare(string a, string b)
            {
                // Equal contents or two nulls return 0, so any null past here has a non-null
                // partner.
                if (a == b)
                {
                    return 0;
                }
                else
                    if (a == null)
                    return -1;
                if (b == null)
                    return 1;

                string aStr = a;
                string bStr = b;
                CompareInfo objComp = CompareInfo.GetCompareInfo("en-US");
                if ((aStr != null) && (bStr != null))
                {
                    // Ordinal compares UTF-16 code units, so the culture has no effect here: "B"
                    // (66) sorts before "a" (97).
                    return objComp.Compare(aStr, bStr, CompareOptions.Ordinal);
                }
                else
                {
                    throw new System.ArgumentException("a and b should be strings.");
                }
            }
        }
    }
