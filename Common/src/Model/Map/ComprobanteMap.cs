/*
 * Maps voucher records to and from CSV columns with CsvHelper, pairing each ComprobanteModel
 * member, including nested Emisor and Receptor fields, with a column header. Headers mix spaced
 * labels with compact names such as RfcPac and FechaEmision, and three date members are mapped
 * again at the end so they accept alternate headers.
 */
using CsvHelper.Configuration;

namespace Common.src.Model.Map
{
    public class ComprobanteMap : ClassMap<ComprobanteModel>
    {
        public ComprobanteMap()
        {
            // Comprobante
            Map(m => m.UUID).Name("UUID");
            // Chained expressions reach members of the nested Emisor and Receptor objects, so each
            // of their fields gets its own column.
            Map(x => x.Emisor.RFC).Name("RFC Emisor");
            Map(x => x.Emisor.Nombre).Name("Razón Social Emisor");
            Map(x => x.Emisor.RegimenFiscal).Name("Regimen Fiscal Emisor");
            Map(x => x.Receptor.RFC).Name("RFC Receptor");
            Map(x => x.Receptor.Nombre).Name("Razón Social Receptor");
            Map(x => x.Receptor.RegimenFiscalReceptor).Name("Regimen Fiscal Receptor");
            Map(x => x.Receptor.ResidenciaFiscal).Name("Residencia Fiscal Receptor");
            Map(x => x.Receptor.UsoCFDI).Name("Uso CFDI Receptor");
            Map(x => x.TipoComprobante).Name("Tipo de Comprobante");
            Map(x => x.UUIDSutitucion).Name("UUID Sustitución");
            Map(x => x.PacCertificador).Name("RfcPac");
            Map(x => x.Fecha).Name("FechaEmision");
            Map(x => x.FechaCertificado).Name("FechaCertificacionSat");
            Map(x => x.LugarExpedicion).Name("Lugar Expedición");
            Map(x => x.Status).Name("Estatus");
            Map(x => x.FechaCancelacion).Name("Fecha Cancelación");
            Map(x => x.Receptor.DomicilioFiscalReceptor).Name("Domicilio Fiscal Receptor");
            Map(x => x.CondicionesPago).Name("Condiciones de Pago");
            Map(x => x.FormaPago).Name("Forma de Pago");
            Map(x => x.MetodoPago).Name("Método de Pago");
            Map(x => x.TotalRetenidos).Name("Total Impuestos Retenidos");
            Map(x => x.TotalTrasladado).Name("Total Impuestos Trasladados");
            Map(x => x.TipoCambio).Name("Tipo de Cambio");
            // Fecha, FechaCertificado and FechaCancelacion are mapped a second time here, which
            // also accepts other header names.
            Map(x => x.Fecha).Name("FechaEmision", "Fecha Emisión");
            Map(x => x.FechaCertificado).Name("FechaCertificacionSat", "Fecha Timbrado");
            // Repeats the same single name, so this column's header stays as before.
            Map(x => x.FechaCancelacion).Name("Fecha Cancelación");
        }
    }


}
