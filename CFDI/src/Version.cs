/*
 * Version numbers kept as static string fields, which any code can reassign.
 */
using System;

namespace CFDI.src
{
    public class Version
    {
        public static String VERSION_4_0 = "4.0";
        public static String VERSION_3_3 = "3.3";
        public static String VERSION_3_2 = "3.2"; 
        public static String VERSION_3_0 = "3.0"; 
    }
}
