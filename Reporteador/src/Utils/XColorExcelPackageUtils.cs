/*
 * Maps CFDI status and type strings to System.Drawing colours for ExcelPackage sheets, following
 * the same rules as the ClosedXML helper with a few changes. BGColorStatusOrTipoReport first
 * normalises tipo through CFDIUtil.convertTipoComprobante, and BGColorStatus treats a blank status
 * as white. Two extra variants either keep a caller-supplied colour or require an explicit
 * vigente. The colour fields are public, static and writable, and each method reads them at call
 * time.
 */
using Common.src.Utilerias.CFDI;
using System.Drawing;

namespace Reporteador.src.Utils
{
    public class XColorExcelPackageUtils
    {
        //Usar para ExcelPackage colores, generales
        public static Color XLCOLOR_WHITE = Color.White;
        public static Color XLCOLOR_VIGENTE = Color.Green;
        /// <summary>
        /// The three-argument FromArgb yields fully opaque colours.
        /// </summary>
        public static Color XLCOLOR_CANCELADO = System.Drawing.Color.FromArgb(243, 119, 109);
        public static Color XLCOLOR_INGRESO = Color.White;
        /// <summary>
        /// Differs from the egreso colour in XColorClosedXMLUtils (204,192,218).
        /// </summary>
        public static Color XLColor_EGRESO = System.Drawing.Color.FromArgb(97, 218, 165);
        public static Color XLCOLOR_NOMINA = Color.FromArgb(196, 215, 155);
        public static Color XLCOLOR_PAGO = Color.FromArgb(150, 174, 250);
        public static Color XLCOLOR_TRASLADADO = Color.FromArgb(252, 213, 180);

        public static Color BGColorStatusOrTipoReport(string status, string tipo)
        { //para pasar color si en CFDIS, Nomina o Complementos de Pagos 
            Color color = Color.White;

            if (status != null && tipo != null)
            {
                // The conversion runs before the status check, even for cancelled rows. If it
                // returned null, the ToLower below would throw for non-cancelled ones.
                tipo = CFDIUtil.convertTipoComprobante(tipo);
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
                        color = Color.White;
                    }
                }

            }
            return color;
        }

        /// <summary>
        /// tipo is compared as passed, without convertTipoComprobante, so only the names below, in
        /// any case, get a colour.
        /// </summary>
        public static Color BGColorTipoReport(string tipo)
        { //para pasar color si en CFDIS, Nomina o Complementos de Pagos 
            Color color = Color.White;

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
                    color = Color.White;
                }
            }
            return color;
        }

        public static Color BGColorStatus(string status, bool isColorVigente = true)
        {
            Color color = Color.White;

            // Unlike the ClosedXML version, an empty or whitespace status gives white rather than
            // the vigente colour.
            if (!string.IsNullOrWhiteSpace(status))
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

        /// <summary>
        /// Returns bgColor untouched for a null or blank status, otherwise overrides it as
        /// BGColorStatus would. Example: (' ', Yellow) gives Yellow; ('Vigente', Yellow, false)
        /// gives white.
        /// </summary>
        public static Color BGColorStatusEspecializado(string status, Color bgColor, bool isColorVigente = true)
        {
            if (!string.IsNullOrWhiteSpace(status))
            {
                status = status.ToLower();
                if (status == "cancelado")
                {
                    bgColor = XLCOLOR_CANCELADO;
                }
                else
                {
                    if (isColorVigente)
                    {
                        bgColor = XLCOLOR_VIGENTE;
                    }
                    else
                    {
                        bgColor = XLCOLOR_WHITE;
                    }

                }
            }
            return bgColor;
        }

        /// <summary>
        /// Only 'vigente' in any case is green. Every other non-null status, including blank or
        /// 'Vigente ' with a trailing space, is white, and null is white too.
        /// </summary>
        public static Color BGColorStatusSinIsColorVigente(string status)
        {
            Color color = Color.White;
            if (status != null)
            {
                status = status.ToLower();
                if (status == "cancelado")
                {
                    color = XLCOLOR_CANCELADO;
                }
                else if (status == "vigente")
                {
                    color = XLCOLOR_VIGENTE;
                }
                else
                {
                    color = XLCOLOR_WHITE;
                }
            }
            return color;
        }

    }
}
