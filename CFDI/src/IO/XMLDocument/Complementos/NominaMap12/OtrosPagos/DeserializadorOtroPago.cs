/*
 * Reads the nomina12 OtroPago elements and adds each one to a NominaComprobante. For every node,
 * nodesOtroPago first builds a DetalleNomina from the required TipoOtroPago, Clave, Concepto and
 * Importe attributes. It then passes a one-node list holding that same element to
 * deserializarElementosOtroPago, which attaches a SubsidioEmpleo and, when present, a
 * CompensacionSaldo read by their own deserializers. Nodes whose detail could not be built are
 * skipped rather than added. The two node-list fields are rewritten for each element, so Dispose
 * reaches only the lists from the last one handled.
 */
using System;
using System.Xml;
using CFDI.src.Utils;
using CFDI.src.Complementos.Nomina;
using Common.Loggin;
using CFDI.src.IO.XMLDocument.Complementos.NominaMap12.OtrosPagos.Compensacion_Saldos_a_favor;
using CFDI.src.IO.XMLDocument.Complementos.NominaMap12.OtrosPagos.Subsidio_al_empleo;

namespace CFDI.src.IO.XMLDocument.Complementos.NominaMap12.OtrosPagos
{
    public class DeserializadorOtroPago : IDisposable
    {
        private XmlNodeList _nodoSubsidioAlEmpleo = null;
        private XmlNodeList _nodoCompensacionSaldosAFavor = null;

        /// <summary>
        /// Unlike the other methods here, this loop has no try block, so an exception from
        /// addOtroPago, for example on a null nomina, propagates to the caller.
        /// </summary>
        public void nodesOtroPago(XmlNodeList xNominaOtroPago, NominaComprobante nomina)
        {
            XmlNodeList xDetalleNominaOtroPago = null;

            foreach (XmlNode node in xNominaOtroPago)
            {

                // SelectNodes(".") yields a list whose only item is this node, which matches the
                // list-plus-index-0 shape that deserializarElementosOtroPago reads.
                xDetalleNominaOtroPago = node.SelectNodes(".");
                DetalleNomina tipoDeduccion = deserializador(node);
                // A null detail means attribute parsing failed and was logged; the node is then
                // neither completed nor added.
                if (tipoDeduccion == null)
                {
                    continue;
                }
                deserializarElementosOtroPago(xDetalleNominaOtroPago, tipoDeduccion);
                nomina.addOtroPago(tipoDeduccion);
            }

        }


        //Deserializacion del Nodo detalle del pago 
        public DetalleNomina deserializador(XmlNode xNominaOtroPago)
        {
            DetalleNomina _detalle = null;

            try
            {

                string tipoOtroPago = XMLDocumentUtil.isAttributeRequired(xNominaOtroPago, "TipoOtroPago");
                string clave = XMLDocumentUtil.isAttributeRequired(xNominaOtroPago, "Clave");
                string concepto = XMLDocumentUtil.isAttributeRequired(xNominaOtroPago, "Concepto");
                double _importe = XMLDocumentUtil.isAttributeRequiredDouble(xNominaOtroPago, "Importe");

                _detalle = new DetalleNomina();
                _detalle.setTipo(tipoOtroPago);
                _detalle.setClave(clave);
                _detalle.setConcepto(concepto);
                // The single Importe value is stored through setImporteExento, the only amount set
                // on this detail.
                _detalle.setImporteExento(_importe);
            }


            catch (Exception e)
            {
                LoggerService.LogError("Error en Deserializar Complemento | Nomina12 | OtroPago | " + e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }

            // Null when any attribute read or setter above threw.
            return _detalle;
        }


        // Deserializacion de nodos hijo de Otro pago 
        public void deserializarElementosOtroPago(XmlNodeList XOtroPago, DetalleNomina detalleOtroPago)
        {
            try
            {
                // Both searches cover all descendants of this OtroPago element, so only
                // SubsidioAlEmpleo and CompensacionSaldosAFavor elements nested under it are
                // found.
                _nodoSubsidioAlEmpleo = ((XmlElement)XOtroPago[0]).GetElementsByTagName("SubsidioAlEmpleo", "http://www.sat.gob.mx/nomina12");
                _nodoCompensacionSaldosAFavor = ((XmlElement)XOtroPago[0]).GetElementsByTagName("CompensacionSaldosAFavor", "http://www.sat.gob.mx/nomina12");

                if (_nodoSubsidioAlEmpleo.Count < 0)
                {
                    LoggerService.LogError("El nodo hijo Subsidio al Empleo es requerido", Common.src.Enum.TipoLog.LOG_INFO);
                    throw new Exception("El nodo hijo Subsidio al Empleo es requerido");
                }

                // The subsidy is read before the compensation, and because both share one try
                // block, a throw here also skips the compensation step.
                DeserializadorSubsidioEmpleado Emplado = new DeserializadorSubsidioEmpleado();
                SubsidioEmpleo subsidio = Emplado.nominaSubsidioEmpleo(_nodoSubsidioAlEmpleo);
                detalleOtroPago.setSubsidioEmpleado(subsidio);

                // CompensacionSaldosAFavor is optional and is read only when at least one element
                // was found.
                if (_nodoCompensacionSaldosAFavor.Count > 0)
                {
                    DeserializadorCompesacionSaldosFavor favor = new DeserializadorCompesacionSaldosFavor();
                    CompensacionSaldo saldosFavor = favor.nominaSaldosFavor(_nodoCompensacionSaldosAFavor);
                    detalleOtroPago.setCompensacionSaldosAFavor(saldosFavor);
                }
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en Deserializar Elementos Nomina12 | SubsidioAlEmpleo | CompensacionSaldosAFavor | " + e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_nodoSubsidioAlEmpleo != null)
                {
                    ((IDisposable)_nodoSubsidioAlEmpleo).Dispose();
                }

                if (_nodoCompensacionSaldosAFavor != null)
                {
                    ((IDisposable)_nodoCompensacionSaldosAFavor).Dispose();
                }
            }
        }


    }
}
