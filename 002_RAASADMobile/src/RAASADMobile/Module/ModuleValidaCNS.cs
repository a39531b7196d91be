/*
 * Checks a 15-digit number with a mod-11 scheme over its first 11 digits. The number is accepted
 * only when the whole string equals the value rebuilt from those digits.
 */
using System;

namespace RAASADMobile.Module
{
    class ModuleValidaCNS
    {
        public static Boolean validaCns(String cns)
        {
            const int Len = 15;
            // Null input throws on Trim. Trim affects only the length test, since the digit
            // pattern runs on the untrimmed text, so surrounding spaces still give false.
            if (cns.Trim().Length != Len || !System.Text.RegularExpressions.Regex.IsMatch(cns, "^[0-9]+$"))
            {
                return false;
            }

            float j = 0;
            float rDV1 = 0;
            float dvC = 0;
            string cnsP = "";
            string cnsD = "";
            cnsP = cns.Substring(0, 11);
            // Weights run from 15 down to 5. For the prefix 10000000000 the sum is 15, the
            // remainder 4 and the check digit 7, so only 100000000000007 passes.
            j = (Convert.ToInt32(cnsP.Substring(0, 1)) * 15 +
                 Convert.ToInt32(cnsP.Substring(1, 1)) * 14 +
                 Convert.ToInt32(cnsP.Substring(2, 1)) * 13 +
                 Convert.ToInt32(cnsP.Substring(3, 1)) * 12 +
                 Convert.ToInt32(cnsP.Substring(4, 1)) * 11 +
                 Convert.ToInt32(cnsP.Substring(5, 1)) * 10 +
                 Convert.ToInt32(cnsP.Substring(6, 1)) * 9 +
                 Convert.ToInt32(cnsP.Substring(7, 1)) * 8 +
                 Convert.ToInt32(cnsP.Substring(8, 1)) * 7 +
                 Convert.ToInt32(cnsP.Substring(9, 1)) * 6 +
                 Convert.ToInt32(cnsP.Substring(10, 1)) * 5);
            rDV1 = j % 11;
            dvC = 11 - rDV1;

            // Remainder 0 gives 11, which is taken as check digit 0.
            if (dvC == 11)
            {
                dvC = 0;
            }

            // Remainder 1 gives 10. Adding 2 to the sum makes the remainder 3, so this branch
            // always yields digit 8 and an expected tail of 0018.
            if (dvC == 10)
            {
                j = (Convert.ToInt32(cnsP.Substring(0, 1)) * 15 +
                     Convert.ToInt32(cnsP.Substring(1, 1)) * 14 +
                     Convert.ToInt32(cnsP.Substring(2, 1)) * 13 +
                     Convert.ToInt32(cnsP.Substring(3, 1)) * 12 +
                     Convert.ToInt32(cnsP.Substring(4, 1)) * 11 +
                     Convert.ToInt32(cnsP.Substring(5, 1)) * 10 +
                     Convert.ToInt32(cnsP.Substring(6, 1)) * 9 +
                     Convert.ToInt32(cnsP.Substring(7, 1)) * 8 +
                     Convert.ToInt32(cnsP.Substring(8, 1)) * 7 +
                     Convert.ToInt32(cnsP.Substring(9, 1)) * 6 +
                     Convert.ToInt32(cnsP.Substring(10, 1)) * 5 + 2);
                rDV1 = j % 11;
                dvC = 11 - rDV1;
                cnsD = cnsP + "001" + dvC;
            }
            else
            {
                cnsD = cnsP + "000" + dvC;
            }
            if (!cns.Equals(cnsD))
            {
                return false;
            }
            return true;
        }
    }
}
