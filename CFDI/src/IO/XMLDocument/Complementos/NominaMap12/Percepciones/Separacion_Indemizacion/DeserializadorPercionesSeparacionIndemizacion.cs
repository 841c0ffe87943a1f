/*
 * Builds a SeparacionIndemimnizacion from the child nodes of a severance perception element. The
 * two income amounts become an Ingreso for the constructor, and total paid, years of service and
 * last ordinary monthly salary go through setters. Each node replaces the object built for the
 * previous one, so the last node wins and an empty list returns null.
 */
using CFDI.src.Complementos.Nomina;
using CFDI.src.Utils;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.Complementos.NominaMap12.Percepciones.Separacion_Indemizacion
{
    public class DeserializadorPercionesSeparacionIndemizacion
    {
        public SeparacionIndemimnizacion nominaSeparacionIndemizacion(XmlNodeList xNominaSeparacionIndemizacion)
        {
            SeparacionIndemimnizacion separacionIndemimnizacion = null;
            try
            {
                XmlElement Owned = null;
                foreach (XmlNode nodehijo in xNominaSeparacionIndemizacion)
                {
                    Owned = ((XmlElement)nodehijo);

                    // All five attributes are read before anything is constructed, so a failure
                    // while reading them returns the object from the previous node, or null for
                    // the first node; errors are logged, not rethrown.
                    double totalPagado = XMLDocumentUtil.isAttributeRequiredDouble(Owned, "TotalPagado");
                    int numAñoservico = XMLDocumentUtil.isAttributeRequiredInt(Owned, "NumAñosServicio");
                    double ultimoSueldoMensOrd = XMLDocumentUtil.isAttributeRequiredDouble(Owned, "UltimoSueldoMensOrd");
                    double IngresoAcumulable = XMLDocumentUtil.isAttributeRequiredDouble(Owned, "IngresoAcumulable");
                    double IngresoNoAcumulable = XMLDocumentUtil.isAttributeRequiredDouble(Owned, "IngresoNoAcumulable");

                    Ingreso ingreso = new Ingreso(IngresoAcumulable, IngresoNoAcumulable);

                   
                    separacionIndemimnizacion = new  SeparacionIndemimnizacion(ingreso);
                    separacionIndemimnizacion.setTotalPagado(totalPagado);
                    separacionIndemimnizacion.setNumeroAnosServicio(numAñoservico);
                    separacionIndemimnizacion.setUltimoSueldoMensualOrdinario(ultimoSueldoMensOrd);

                    

                  
                }

                
                
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en Deserializar Complemento | Nomiona12 | percepciones | separacionIndemizacion | " + e.Message, TipoLog.LOG_INFO);
            }
            return separacionIndemimnizacion;
        }

    }
}
