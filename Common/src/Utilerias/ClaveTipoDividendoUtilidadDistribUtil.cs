/*
 * Holds a catalog of six dividend or distributed-profit type keys, each a two-digit code from "01"
 * to "06" paired with a Spanish description. As in the payment-retention catalog, the public
 * static fields carry the texts, and each factory returns a new mutable instance built from a
 * hard-coded code and the field's value at call time.
 */
using System;

namespace Common.src.Utilerias
{
    public class ClaveTipoDividendoUtilidadDistribUtil
    {
        public static String PROVIENE_DE_CUFIN ="Proviene de CUFIN";
        public static String NO_PROVIENE_DE_CUFIN = "No proviene de CUFIN";
        public static String REEMBOLSO_O_REDUCCIÓN_DE_CAPITAL= "Reembolso o reducción de capital";
        public static String LIQUIDACIÓN_DE_LA_PERSONA_MORAL= "Liquidación de la persona moral";
        public static String CUFINRE= "CUFINRE";
        /// <summary>
        /// The empty-string defaults are always replaced by the constructor, so a null argument is
        /// kept as null.
        /// </summary>
        public static String PROVIENE_DE_CUFIN_AL_31_DE_DICIEMBRE_2013= "Proviene de CUFIN al 31 de diciembre 2013."; private String _clave="",_descripcion="";

        public ClaveTipoDividendoUtilidadDistribUtil(String clave, string descripcion)
        {
            _clave = clave;
            _descripcion = descripcion;
        }

        /// <summary>
        /// Returns a new object on each call. There is no Equals override, so compare Clave rather
        /// than the instances.
        /// </summary>
        public static ClaveTipoDividendoUtilidadDistribUtil _PROVIENE_DE_CUFIN()
        {
            return new ClaveTipoDividendoUtilidadDistribUtil("01", PROVIENE_DE_CUFIN);
        }

        public static ClaveTipoDividendoUtilidadDistribUtil _NO_PROVIENE_DE_CUFIN()
        {
            return new ClaveTipoDividendoUtilidadDistribUtil("02", NO_PROVIENE_DE_CUFIN);
        }
        
        public static ClaveTipoDividendoUtilidadDistribUtil _REEMBOLSO_O_REDUCCIÓN_DE_CAPITAL()
        {
            return new ClaveTipoDividendoUtilidadDistribUtil("03", REEMBOLSO_O_REDUCCIÓN_DE_CAPITAL);
        }

        public static ClaveTipoDividendoUtilidadDistribUtil _LIQUIDACIÓN_DE_LA_PERSONA_MORAL()
        {
            return new ClaveTipoDividendoUtilidadDistribUtil("04", LIQUIDACIÓN_DE_LA_PERSONA_MORAL);
        }
        
        public static ClaveTipoDividendoUtilidadDistribUtil _CUFINRE()
        {
            return new ClaveTipoDividendoUtilidadDistribUtil("05", CUFINRE);
        }

        public static ClaveTipoDividendoUtilidadDistribUtil _PROVIENE_DE_CUFIN_AL_31_DE_DICIEMBRE_2013()
        {
            return new ClaveTipoDividendoUtilidadDistribUtil("06", PROVIENE_DE_CUFIN_AL_31_DE_DICIEMBRE_2013);
        }

        public String Descripcion { get => _descripcion; set => _descripcion = value; }
        public String Clave { get => _clave; set => _clave = value; }

        /// <summary>
        /// Unlike the payment-retention catalog, code and description are joined by a bare "-" with
        /// no spaces, so _CUFINRE() prints "05-CUFINRE".
        /// </summary>
        public override String ToString()
        {
            return Clave+"-"+Descripcion;
        }
    }
}
