/*
 * Finds the largest size of one nested collection across a list of payment report parameters. The
 * collections are related documents per payment, retained or transferred taxes per related
 * document, the same taxes on a payment's single DocumentoRelacionado, and retained or transferred
 * taxes at payment level. Every method sorts descending by the collection's count, ranking a null
 * entry, null Pago or null collection as 0, then takes the first element and returns its count. A
 * null or empty list, or a top element whose collection is null, gives 0. The methods share no
 * state and can be called in any order.
 */
using System.Linq;
using System.Collections.Generic;
using Reporteador.src.Parametros;
using Common.src.Model.Pago;

namespace Reporteador.src.Utils
{
    public class ReportePagoUtil
    {

        /// <summary>
        /// Example: payments with 2, null and 5 related documents rank 5, 2, 0, so 5 is returned.
        /// If no payment has any, the first-ranked one has a null or empty list and 0 results.
        /// </summary>
        public static int selectMaxCountPagoPagosDocumentosRelacionados(List<ParametrosReportePagos> lista)
        {
            int cantidad = 0;
            if (lista != null)
            {
                ParametrosReportePagos data = lista.OrderByDescending(x => x?.Pago?.DocumentoRelacionados == null ? 0 : x?.Pago?.DocumentoRelacionados?.Count).FirstOrDefault();
                if (data?.Pago?.DocumentoRelacionados != null)
                {
                    cantidad = data.Pago.DocumentoRelacionados.Count();
                }
            }

            return cantidad;
        }

        public static int selectMaxCountPagoPagosDocumentosRelacionadosRetencionesDR(List<ParametrosReportePagos> lista)
        {
            int cantidad = 0;
            if (lista != null)
            {
                ParametrosReportePagos data = lista.OrderByDescending(x => x?.Pago?.DocumentoRelacionados == null ? 0 : x?.Pago?.DocumentoRelacionados?.Count).FirstOrDefault();
                // Flattens the related documents of all payments into one sequence. A null entry,
                // Pago or list adds nothing, and Distinct drops repeats under the model's own
                // equality.
                var datosDRF = lista.SelectMany((ParametrosReportePagos b) => b?.Pago?.DocumentoRelacionados ?? Enumerable.Empty<DocumentoRelacionadoModel>(), (ParametrosReportePagos b, DocumentoRelacionadoModel a) => a).Distinct();

                // An empty list gives a null data here, and then 0 is returned.
                if (data?.Pago != null)
                {
                    // Example: documents with 1, 3 and null retentions rank 3, 1, 0, giving 3.
                    DocumentoRelacionadoModel documentoDrs = datosDRF.OrderByDescending(x => x?.PagoRetencionDR == null ? 0 : x?.PagoRetencionDR?.Count).FirstOrDefault();
                    if (documentoDrs?.PagoRetencionDR != null)
                    {
                        cantidad = documentoDrs.PagoRetencionDR.Count();
                    }
                }
            }
            return cantidad;
        }

        public static int selectMaxCountPagoPagosDocumentosRelacionadosTrasladadsDR(List<ParametrosReportePagos> lista)
        {
            int cantidad = 0;
            if (lista != null)
            {
                ParametrosReportePagos data = lista.OrderByDescending(x => x?.Pago?.DocumentoRelacionados == null ? 0 : x?.Pago?.DocumentoRelacionados?.Count).FirstOrDefault();
                // Same flattening as for retentions. Here data serves only as a guard: when no
                // payment has related documents, this sequence is empty and 0 results anyway.
                var datosDRF = lista.SelectMany((ParametrosReportePagos b) => b?.Pago?.DocumentoRelacionados ?? Enumerable.Empty<DocumentoRelacionadoModel>(), (ParametrosReportePagos b, DocumentoRelacionadoModel a) => a).Distinct();

                if (data?.Pago != null)
                {
                    // Ranks related documents by their transferred-tax count, with nulls as 0.
                    DocumentoRelacionadoModel documentoDrs = datosDRF.OrderByDescending(x => x?.PagoTrasladadoDR == null ? 0 : x?.PagoTrasladadoDR?.Count).FirstOrDefault();
                    if (documentoDrs?.PagoTrasladadoDR != null)
                    {
                        cantidad = documentoDrs.PagoTrasladadoDR.Count();
                    }
                }
            }
            return cantidad;
        }

        /** Metodos Pagos de documentos relacionados de pagos **/

        public static int selectMaxCountPagoPagosDocumentosRelacionadosRetencionesDRPerso(List<ParametrosReportePagos> lista)
        {
            // Reads the single DocumentoRelacionado on each payment rather than the
            // DocumentoRelacionados list.
            int rtr = 0;
            if (lista != null)
            {
                // AsParallel runs the sort through PLINQ. Whichever of several tied entries comes
                // first, the count returned is the same.
                var data = lista.AsParallel().OrderByDescending(x => x?.Pago?.DocumentoRelacionado?.PagoRetencionDR == null ? 0 : x?.Pago?.DocumentoRelacionado?.PagoRetencionDR?.Count).FirstOrDefault();
                if (data?.Pago?.DocumentoRelacionado?.PagoRetencionDR != null)
                {
                    rtr = data.Pago.DocumentoRelacionado.PagoRetencionDR.Count();
                }
            }

            return rtr;
        }

        public static int selectMaxCountPagoPagosDocumentosRelacionadosTrasladadsDRPerso(List<ParametrosReportePagos> lista)
        {
            int cantidad = 0;
            if (lista != null)
            {
                // Same parallel ranking, applied to the transferred taxes of the single related
                // document.
                var data = lista.AsParallel().OrderByDescending(x => x?.Pago?.DocumentoRelacionado?.PagoTrasladadoDR == null ? 0 : x?.Pago?.DocumentoRelacionado?.PagoTrasladadoDR?.Count).FirstOrDefault();
                if (data?.Pago?.DocumentoRelacionado?.PagoTrasladadoDR != null)
                {
                    cantidad = data.Pago.DocumentoRelacionado.PagoTrasladadoDR.Count();
                }
            }

            return cantidad;
        }

        //Termina metodos pagos de documentos de pagos

        public static int selectMaxCountPagoRetencionesP(List<ParametrosReportePagos> lista)
        {
            int cantidad = 0;
            if (lista != null)
            {
                // The fallback branch drops the '?.' operators because it runs only when the whole
                // chain down to PagoImpuestosRetenidos is non-null.
                ParametrosReportePagos data = lista.OrderByDescending(x => x?.Pago?.ImpuestosPago?.PagoImpuestosRetenidos == null ? 0 : x.Pago.ImpuestosPago.PagoImpuestosRetenidos.Count).FirstOrDefault();
                if (data?.Pago?.ImpuestosPago?.PagoImpuestosRetenidos != null)
                {
                    cantidad = data.Pago.ImpuestosPago.PagoImpuestosRetenidos.Count();
                }
            }

            return cantidad;
        }

        /// <summary>
        /// Same as the retained-tax count but for transferred taxes at payment level; a null list,
        /// payment or tax section counts as 0 there too.
        /// </summary>
        public static int selectMaxCountPagoTrasladadsP(List<ParametrosReportePagos> lista)
        {
            int cantidad = 0;
            if (lista != null)
            {
                ParametrosReportePagos data = lista.OrderByDescending(x => x?.Pago?.ImpuestosPago?.PagoImpuestosTrasladados == null ? 0 : x.Pago.ImpuestosPago.PagoImpuestosTrasladados.Count).FirstOrDefault();
                if (data?.Pago?.ImpuestosPago?.PagoImpuestosTrasladados != null)
                {
                    cantidad = data.Pago.ImpuestosPago.PagoImpuestosTrasladados.Count();
                }
            }

            return cantidad;
        }
    }
}
