/*
 * Converts the Totales elements of the newer payment supplement into Totales records.
 * DeserializadorPagos20 calls this only after Pago elements were found, passing every Totales
 * descendant it located in the Pagos20 namespace. deserializarPagos walks that list and hands each
 * node to deserializarTotales, which reads eleven numeric attributes into locals and then copies
 * them through setters into a new record. Read failures are logged and handled inside
 * deserializarTotales rather than passed to the loop.
 */
using System;
using System.Xml;
using Common.Loggin;
using Common.src.Enum;
using CFDI.src;
using CFDI.src.Utils;
using CFDI.src.Complementos.Pagos;
using CFDI.src.Complementos.Pagos_;

namespace CFDI.src.IO.XMLDocument.Complementos.PagosMap20.TotalesMap
{
    /// <summary>
    /// Reads the Totales element of the newer supplement into Totales records and adds them to the
    /// Pagos.
    /// </summary>
    public class DeserializadorTotales20
    {
        XmlNodeList _nodoTotales = null;

        /// <summary>
        /// The list comes from a descendant search, so it may hold several Totales nodes; each one
        /// adds a separate record, in document order.
        /// </summary>
        public void deserializarPagos(XmlNodeList xTotales, Pagos _pagos)
        {
            XmlNodeList xTotalesElementos = null;
            // Each Totales node gives one record. addTotales is called even when the read failed
            // and returned null.
            foreach (XmlNode xTotalesNode in xTotales)
            {
                xTotalesElementos = xTotalesNode.SelectNodes(".");
                Totales totalesTemp = deserializarTotales(xTotalesNode);
                _pagos.addTotales(totalesTemp);
            }
        }

        /// <summary>
        /// Every attribute here is read as optional, including MontoTotalPagos. An exception is
        /// logged and yields null, because the Totales is only created after all reads.
        /// </summary>
        public Totales deserializarTotales(XmlNode xTotales)
        {
            Totales totales = null;
            // The try block also covers the setters, so an exception thrown by one of them after
            // construction returns a Totales filled only up to that setter, not null.
            try
            {
                double totalRetencionesIVA = 0;
                double totalRetencionesISR = 0;
                double totalRetencionesIEPS = 0;
                double totalTrasladosBaseIVA16 = 0;
                double totalTrasladosImpuestoIVA16 = 0;
                double totalTrasladosBaseIVA8 = 0;
                double totalTrasladosImpuestoIVA8 = 0;
                double totalTrasladosBaseIVA0 = 0;
                double totalTrasladosImpuestoIVA0 = 0;
                // Exempt IVA has only a base total. The 16, 8 and 0 percent rates each have both a
                // base and a tax amount.
                double totalTrasladosBaseIVAExento = 0;
                double montoTotalPagos = 0;

                // Each read is independent of the others, and the zero assigned in the
                // declarations above is replaced by whatever the helper returns for that
                // attribute.
                totalRetencionesIVA = XMLDocumentUtil.isAttributeOptionalDouble(xTotales, "TotalRetencionesIVA");
                totalRetencionesISR = XMLDocumentUtil.isAttributeOptionalDouble(xTotales, "TotalRetencionesISR");
                totalRetencionesIEPS = XMLDocumentUtil.isAttributeOptionalDouble(xTotales, "TotalRetencionesIEPS");
                totalTrasladosBaseIVA16 = XMLDocumentUtil.isAttributeOptionalDouble(xTotales, "TotalTrasladosBaseIVA16");
                totalTrasladosImpuestoIVA16 = XMLDocumentUtil.isAttributeOptionalDouble(xTotales, "TotalTrasladosImpuestoIVA16");
                totalTrasladosBaseIVA8 = XMLDocumentUtil.isAttributeOptionalDouble(xTotales, "TotalTrasladosBaseIVA8");
                totalTrasladosImpuestoIVA8 = XMLDocumentUtil.isAttributeOptionalDouble(xTotales, "TotalTrasladosImpuestoIVA8");
                totalTrasladosBaseIVA0 = XMLDocumentUtil.isAttributeOptionalDouble(xTotales, "TotalTrasladosBaseIVA0");
                totalTrasladosImpuestoIVA0 = XMLDocumentUtil.isAttributeOptionalDouble(xTotales, "TotalTrasladosImpuestoIVA0");
                totalTrasladosBaseIVAExento = XMLDocumentUtil.isAttributeOptionalDouble(xTotales, "TotalTrasladosBaseIVAExento");
                montoTotalPagos = XMLDocumentUtil.isAttributeOptionalDouble(xTotales, "MontoTotalPagos");

                // The record is created with the parameterless constructor, and every value it
                // holds comes from the setters below.
                totales = new Totales();
                totales.setTotalRetencionesIVA(totalRetencionesIVA);
                totales.setTotalRetencionesISR(totalRetencionesISR);
                totales.setTotalRetencionesIEPS(totalRetencionesIEPS);
                totales.setTotalTrasladosBaseIVA16(totalTrasladosBaseIVA16);
                totales.setTotalTrasladosImpuestoIVA16(totalTrasladosImpuestoIVA16);
                totales.setTotalTrasladosBaseIVA8(totalTrasladosBaseIVA8);
                totales.setTotalTrasladosImpuestoIVA8(totalTrasladosImpuestoIVA8);
                totales.setTotalTrasladosBaseIVA0(totalTrasladosBaseIVA0);
                totales.setTotalTrasladosImpuestoIVA0(totalTrasladosImpuestoIVA0);
                totales.setTotalTrasladosBaseIVAExento(totalTrasladosBaseIVAExento);
                totales.setMontoTotalPagos(montoTotalPagos);
            }
            catch (Exception ex)
            {
                // The exception is not rethrown, so the loop in deserializarPagos moves on to the
                // next node and receives null or a partial record for this one.
                LoggerService.LogError("Error en Deserializar Complemento | Pagos | Totales | " + ex.Message, TipoLog.LOG_INFO);
            }
            return totales;
        }

        #region IDisposable Support
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the stored node list only when disposing is true and the field holds a list.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_nodoTotales != null)
                {
                    ((IDisposable)this._nodoTotales).Dispose();
                }
            }
        }
        #endregion
    }
}
