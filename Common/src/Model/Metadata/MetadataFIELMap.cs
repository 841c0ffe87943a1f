/*
 * Maps MetadataFIEL members to CSV columns by compact header names such as Uuid, RfcPac and Monto,
 * not by position.
 */
using CsvHelper.Configuration;

namespace Common.src.Model.Metadata
{
    /// <summary>
    /// Inside this namespace, Common resolves first to the nested Common.src.Model.Metadata.Common
    /// namespace, so the mapped type is the MetadataFIEL declared there.
    /// </summary>
    public class MetadataFIELMap : ClassMap<Common.src.Entidades.Metadatos.MetadataFIEL>
    {
        public MetadataFIELMap()
        {
            Map(m => m.UUID).Name("Uuid");
            Map(x => x.RFCEmisor).Name("RfcEmisor");
            Map(x => x.RazonSocialEmisor).Name("NombreEmisor");
            Map(x => x.RFCReceptor).Name("RfcReceptor");
            Map(x => x.RazonSocialReceptor).Name("NombreReceptor");
            Map(x => x.PACCertificador).Name("RfcPac");
            Map(x => x.FechaEmision).Name("FechaEmision");
            Map(x => x.FechaCertificacion).Name("FechaCertificacionSat");
            Map(x => x.Total).Name("Monto");
            Map(x => x.Status).Name("Estatus");
            Map(x => x.Tipo).Name("EfectoComprobante");
            Map(x => x.FechaCancelacion).Name("FechaCancelacion");
        }
    }
}
