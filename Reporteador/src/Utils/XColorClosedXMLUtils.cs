/*
 * Maps CFDI status and type strings to ClosedXML background colours. A cancelled status outranks
 * the type. Types are lower-cased and matched against ingreso, egreso, trasladado, nomina and
 * pago, and anything else or a null argument gives white. The colours are public static fields
 * that are not readonly, so reassigning one changes every later lookup.
 */
using System;
using System.Runtime.CompilerServices;
using ClosedXML.Excel;
using Common.src.Utilerias.CFDI;

namespace Reporteador.src.Utils
{
    public class XColorClosedXMLUtils
    {
        //Usar para ClosedXml colores, generales
        public static XLColor XLCOLOR_WHITE = XLColor.White;
        public static XLColor XLCOLOR_VIGENTE = XLColor.Green;
        /// <summary>
        /// Same red as the cancelled colour in XColorExcelPackageUtils, while the egreso colour
        /// below differs from that class's.
        /// </summary>
        public static XLColor XLCOLOR_CANCELADO = XLColor.FromHtml("243,119,109");
        public static XLColor XLCOLOR_INGRESO = XLColor.White;
        public static XLColor XLColor_EGRESO = XLColor.FromHtml("204,192,218");
        public static XLColor XLCOLOR_NOMINA = XLColor.FromHtml("196,215,155");
        public static XLColor XLCOLOR_PAGO = XLColor.FromHtml("150,174,250");
        public static XLColor XLCOLOR_TRASLADADO = XLColor.FromHtml("252,213,180");


        /// <summary>
        /// Example: ('Vigente', 'EGRESO') is not cancelled, tipo lower-cases to 'egreso', and
        /// XLColor_EGRESO is returned; ('CANCELADO', 'pago') returns the cancelled colour. tipo is
        /// matched as given, without the CFDIUtil conversion the ExcelPackage variant applies.
        /// </summary>
        public static XLColor BGColorStatusOrTipoReport(string status, string tipo)
        { //para pasar color si en CFDIS, Nomina o Complementos de Pagos 
            XLColor color = XLColor.White;

            if (status != null && tipo != null)
            {
                if (status.ToLower() == "cancelado")
                {
                    color = XLCOLOR_CANCELADO;
                }
                else
                {
                    tipo = tipo.ToLower();
                    if (tipo == "ingreso")
                    {
                        color = XLCOLOR_INGRESO;
                    }
                    else if (tipo == "egreso")
                    {
                        color = XLColor_EGRESO;
                    }
                    else if (tipo == "trasladado")
                    {
                        color = XLCOLOR_TRASLADADO;
                    }
                    else if (tipo == "nomina")
                    {
                        color = XLCOLOR_NOMINA;
                    }
                    else if (tipo == "pago")
                    {
                        color = XLCOLOR_PAGO;
                    }
                    else
                    {
                        color = XLColor.White;
                    }
                }

            }
            return color;
        }

        /// <summary>
        /// Type-only lookup. Ingreso and unknown types both come out white as long as
        /// XLCOLOR_INGRESO stays white.
        /// </summary>
        public static XLColor BGColorTipoReport(string tipo)
        { //para pasar color si en CFDIS, Nomina o Complementos de Pagos 
            XLColor color = XLColor.White;

            if (tipo != null)
            {
                tipo = tipo.ToLower();
                if (tipo == "ingreso")
                {
                    color = XLCOLOR_INGRESO;
                }
                else if (tipo == "egreso")
                {
                    color = XLColor_EGRESO;
                }
                else if (tipo == "trasladado")
                {
                    color = XLCOLOR_TRASLADADO;
                }
                else if (tipo == "nomina")
                {
                    color = XLCOLOR_NOMINA;
                }
                else if (tipo == "pago")
                {
                    color = XLCOLOR_PAGO;
                }
                else
                {
                    color = XLColor.White;
                }
            }
            return color;
        }

        /// <summary>
        /// Any non-null status other than cancelado, empty string included, counts as vigente:
        /// green when isColorVigente, white otherwise. A null status gives white.
        /// </summary>
        public static XLColor BGColorStatus(string status, bool isColorVigente = true)
        {
            XLColor color = XLColor.White;

            if (status != null)
            {
                status = status.ToLower();
                if (status == "cancelado")
                {
                    color = XLCOLOR_CANCELADO;
                }
                else
                {
                    if (isColorVigente)
                    {
                        color = XLCOLOR_VIGENTE;
                    }
                    else
                    {
                        color = XLCOLOR_WHITE;
                    }

                }
            }
            return color;
        }

    }
}
