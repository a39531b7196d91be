/*
 * Classifies the running framework by checking whether the upper-cased full name of the assembly
 * that defines int ends with a fixed token. The two checks use different tokens and are
 * independent, so both can be false.
 */
using System;
using System.Reflection;


namespace cachedbDataSetUtil
{
    public class DesignerUtil
    {
        public static bool IsDesignTime()
        {
            Assembly a = typeof(int).Assembly;
            if (a != null && a.FullName.ToUpper().EndsWith("B77A5C561934E089"))
                return true;
            return false;
        }

        public static bool IsRunTime()
        {
            Assembly a = typeof(int).Assembly;
            if (a != null && a.FullName.ToUpper().EndsWith("969DB8053D3322AC"))
                return true;
            return false;
        }
        


    }
}
