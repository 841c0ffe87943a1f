/*
 * Reads attributes from an XmlNode by name as a string, double, date or integer. The optional
 * readers fall back to an empty string, 0 or null when the attribute is absent; the required
 * readers throw ArgumentNullException instead. Conversions go through the Convert class with the
 * current thread's culture. A value such as "1,5", or a day-first date, can therefore read
 * differently under different cultures, and malformed text throws FormatException.
 */
using System;
using System.Xml;


namespace CFDI.src.Utils
{
    public static class XMLDocumentUtil
    {

        /// <summary>
        /// This extension method returns an empty string when the attribute is present but empty,
        /// just as it does when the attribute is absent.
        /// </summary>
        public static string isAttributeOptional(this XmlNode node, String cadena)
        {

            String atributo = "";
            if (node.Attributes[cadena] != null)
            {
                atributo = node.Attributes[cadena].Value;
            }
            return atributo;
        }

        public static double isAttributeOptionalDouble(XmlNode node, String cadena)
        {

            String atributo = "";
            double atributoDouble = 0;

            if (node.Attributes[cadena] != null)
            {
                atributo = node.Attributes[cadena].Value;
            }

            // An empty value is treated like a missing one and gives 0 instead of throwing.
            if(!string.IsNullOrEmpty(atributo))
            {
                atributoDouble = Convert.ToDouble(atributo);
            }
            return atributoDouble;
        }

        public static DateTime? isAttributeOptionalDateTime(XmlNode node, String cadena)
        {
            string v = "";
            DateTime? atributo = default(DateTime?);

            if (node.Attributes[cadena] != null)
            {
                v = node.Attributes[cadena].Value;
                // Unlike the numeric readers, this does not skip an empty value: a present but
                // empty attribute reaches Convert.ToDateTime and throws.
                atributo = Convert.ToDateTime(v);
            }

            return atributo;
        }

        /// <summary>
        /// Parses the full Int32 range, as isAttributeRequiredInt does, and the result is returned
        /// widened to double.
        /// </summary>
        public static double isAttributeOptionalInt(XmlNode node, String cadena)
        {

            String atributo = "";
            double atributoDouble = 0;

            if (node.Attributes[cadena] != null)
            {
                atributo = node.Attributes[cadena].Value;
            }

            if (!string.IsNullOrEmpty(atributo))
            {
                // A value outside the Int32 range, or one with a fractional part such as "2.5",
                // throws instead of falling back to 0.
                atributoDouble = Convert.ToInt32(atributo);
            }

            return atributoDouble;
        }

        /// <summary>
        /// Only presence is checked, so an empty value is returned as it is.
        /// </summary>
        public static String isAttributeRequired(this XmlNode node, String cadena)
        {

            String atributo = "";
            if (node.Attributes[cadena] == null)
            {
                throw new ArgumentNullException("El atributo debé ser requerido");
            }
            atributo = node.Attributes[cadena].Value;
            return atributo;
        }

        public static double isAttributeRequiredDouble(XmlNode node, String cadena)
        {

            String atributo = "";
            double atributoDouble = 0;


            if (node.Attributes[cadena] == null)
            {
                throw new ArgumentNullException("El atributo debé ser requerido");
            }

            atributo = node.Attributes[cadena].Value;
                
            atributoDouble = Convert.ToDouble(atributo);
            
            return atributoDouble;
        }

        public static DateTime isAttributeRequiredDateTime(XmlNode node, String cadena)
        {
            String v = "";
            if(node.Attributes[cadena] == null)
            {
                throw new ArgumentNullException("El atributo debé ser requerido");
            }

            v = node.Attributes[cadena].Value;

            return Convert.ToDateTime(v);
        }

        /// <summary>
        /// Parses the full Int32 range, matching the int return type.
        /// </summary>
        public static int isAttributeRequiredInt(XmlNode node, String cadena)
        {
            String v = "";
            if (node.Attributes[cadena] == null)
            {
                throw new ArgumentNullException("El atributo debé ser requerido");
            }

            v = node.Attributes[cadena].Value;

            return Convert.ToInt32(v);
        }
    }
}
