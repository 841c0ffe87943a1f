/*
 * Reads incapacity XML nodes into Incapacidad objects and attaches them to a NominaComprobante.
 * nodesIncapacidad hands each node to deserializador, which reads DiasIncapacidad and Descuento as
 * doubles and TipoIncapacidad as a string. Any exception is logged, and that node yields null.
 */
using Common.Loggin;
using CFDI.src.Complementos.Nomina;
using CFDI.src.Utils;
using System;
using System.Xml;
using Common.src.Enum;

namespace CFDI.src.IO.XMLDocument.Complementos.NominaMap11.IncapacidadesMap
{
    public class DeserializadorIncapacidad
    {
        public void nodesIncapacidad(XmlNodeList xNominaIncapacidad, NominaComprobante nomina)
        {
            // Every node adds one entry, in document order. A node that fails to parse returns
            // null from deserializador and is skipped.
            foreach (XmlNode nodo in xNominaIncapacidad)
            {
                Incapacidad incapacidad = deserializador(nodo);
                if (incapacidad != null)
                    nomina.addIncapacidad(incapacidad);
            }
        }

        public Incapacidad deserializador(XmlNode xNominaIncapacidad)
        {
            Incapacidad incapacidad = null;

            try {

                // Days are read as a double here, unlike Dias in the overtime reader, which is
                // read as an int.
                double diasIncapacidad = XMLDocumentUtil.isAttributeRequiredDouble(xNominaIncapacidad, "DiasIncapacidad");

                string tipoIncapacidad = XMLDocumentUtil.isAttributeRequired(xNominaIncapacidad, "TipoIncapacidad");

                double descuento = XMLDocumentUtil.isAttributeRequiredDouble(xNominaIncapacidad, "Descuento");

                // Days and type go through the constructor, and the discount is set afterwards.
                // All three reads finish before construction, so a failed read leaves incapacidad
                // null.
                incapacidad = new Incapacidad(diasIncapacidad, tipoIncapacidad);
                incapacidad.setDescuento(descuento);

            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en Deserializar Complemento | Nomina11 | Incapacidades | " + e.Message, TipoLog.LOG_INFO);
            }

            return incapacidad;
        }
    }
}
