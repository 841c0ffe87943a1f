/*
 * Reads ValorMercado and PrecioAlOtorgarse from the given elements and wraps them in an
 * AccionesTitulo; each element overwrites the previous pair, so only the last one counts.
 */
using CFDI.src.Complementos.Nomina;
using CFDI.src.Utils;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.Complementos.NominaMap12.Percepciones.Percepcion.Acciones_o_Titulos
{
    public class DeserializadoPercepcionAccionesTitulo
    {
        public AccionesTitulo nominaAccionesTitulo(XmlNodeList xNominaAccionesTitulo)
        {
            AccionesTitulo accionesTitulo = null;
            try
            {
                double ValorMercado = 0;
                double PrecioAlOtorgarse = 0;

                // An empty list skips the loop and still yields an AccionesTitulo of 0 and 0; a
                // non-element node fails the implicit cast and, like any other error, is logged
                // and returns null.
                foreach (XmlElement Owned in xNominaAccionesTitulo)
                {
                    ValorMercado = XMLDocumentUtil.isAttributeRequiredDouble(Owned, "ValorMercado");
                    PrecioAlOtorgarse = XMLDocumentUtil.isAttributeRequiredDouble(Owned, "PrecioAlOtorgarse");
                }

                accionesTitulo = new AccionesTitulo(ValorMercado, PrecioAlOtorgarse);
                
            }
            catch(Exception e)
            {
                LoggerService.LogError("Error en Deserializar Complemento | Nomiona12 | percepciones | percepcion | AccionOTitulo| " + e.Message, TipoLog.LOG_INFO);
            }

            return accionesTitulo;
        }
    }
}
