/*
 * Reads overtime XML nodes into HoraExtra objects and attaches them to a NominaComprobante.
 * nodesHorasExtra passes each node to deserializador. deserializador reads Dias and HorasExtra as
 * ints, TipoHoras as a string and ImportePagado as a double, then builds the HoraExtra through its
 * constructor. Failures are logged and yield null.
 */
using Common.Loggin;
using CFDI.src.Complementos.Nomina;
using CFDI.src.Utils;
using Common.src.Enum;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.Complementos.NominaMap11.HorasExtraMap
{
    public class DeserializadorHoraExtra
    {
        public void nodesHorasExtra(XmlNodeList xNominaHoraExtra, NominaComprobante nomina)
        {
            // Every node adds one entry, in document order. A node that fails to parse returns
            // null from deserializador and is skipped.
            foreach (XmlNode nodo in xNominaHoraExtra)
            {
                HoraExtra horaExtra = deserializador(nodo);
                if (horaExtra != null)
                    nomina.addHoraExtra(horaExtra);
            }
        }

        public HoraExtra deserializador(XmlNode xNominaHoraExtra)
        {
            HoraExtra horaExtra = null;

            try {

                int dias = XMLDocumentUtil.isAttributeRequiredInt(xNominaHoraExtra, "Dias");

                string tipoHoras = XMLDocumentUtil.isAttributeRequired(xNominaHoraExtra, "TipoHoras");

                int horasExtra = XMLDocumentUtil.isAttributeRequiredInt(xNominaHoraExtra, "HorasExtra");

                double importePagado = XMLDocumentUtil.isAttributeRequiredDouble(xNominaHoraExtra, "ImportePagado");

                // All four values go into the constructor at once, so no HoraExtra exists unless
                // every attribute was read without an exception.
                horaExtra = new HoraExtra(dias, tipoHoras, horasExtra, importePagado);

            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en Deserializar Complemento | Nomina11 | HoraExtra | " + e.Message, TipoLog.LOG_INFO);
            }

            return horaExtra;
        }

    }
}
