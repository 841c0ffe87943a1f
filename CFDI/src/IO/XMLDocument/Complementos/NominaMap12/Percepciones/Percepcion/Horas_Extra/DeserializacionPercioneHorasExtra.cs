/*
 * Turns each overtime node into a HoraExtra and appends it to the given DetalleNomina;
 * nodosHorasExtras does the iteration and deserializar parses a single node.
 */
using CFDI.src.Complementos.Nomina;
using CFDI.src.Utils;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.Complementos.NominaMap12.Percepciones.Percepcion.Horas_Extra
{
    public class DeserializacionPercioneHorasExtra
    {
        public void nodosHorasExtras(XmlNodeList xNominaHorasExtra, DetalleNomina percepcion)
        {
            foreach (XmlNode xHorasExtra in xNominaHorasExtra)
            {
                HoraExtra horasExtra = this.deserializar(xHorasExtra);
                // Failed nodes are not skipped: deserializar returns null after logging, and that
                // null is passed to addHoraExtra, keeping one call per node in document order.
                percepcion.addHoraExtra(horasExtra);
            }
        }

        public HoraExtra deserializar(XmlNode xNominaHorasExtra)
        {
            HoraExtra horasExtra = null;
            try
            {
                // All four attributes are read before the constructor runs, so an error on any of
                // them leaves horasExtra null rather than partly filled.
                int dias = XMLDocumentUtil.isAttributeRequiredInt(xNominaHorasExtra, "Dias");
                String tipoHoras = XMLDocumentUtil.isAttributeRequired(xNominaHorasExtra, "TipoHoras");
                int horasExtras = XMLDocumentUtil.isAttributeRequiredInt(xNominaHorasExtra, "HorasExtra");
                double importePagado = XMLDocumentUtil.isAttributeRequiredDouble(xNominaHorasExtra, "ImportePagado");

                horasExtra = new HoraExtra(dias, tipoHoras, horasExtras, importePagado);
            }
            catch(Exception e)
            {
                LoggerService.LogError("Error en Deserializar Complemento | Nomiona12 | percepciones | percepcion | HoraExtr| " + e.Message, TipoLog.LOG_INFO);

            }

            return horasExtra;
        }
    }
}
