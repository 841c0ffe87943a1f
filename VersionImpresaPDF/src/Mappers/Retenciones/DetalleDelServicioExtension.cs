/*
 * Copies a ServiciosPlataformasTecnologicas DetallesDelServicio node into a flat model and lifts
 * the nested transferred-tax, government-contribution and commission values into prefixed fields.
 * Fields are assigned in order inside one try, so the first getter that throws stops the copy.
 * Earlier fields keep their values, later ones keep their defaults, and the error is only logged.
 */
using Common.src.Model.Retencion;
using System;

namespace VersionImpresaPDF.src.Mappers.Retenciones
{
    public class DetalleDelServicioExtension
    {
        public static DetalleDelServicioModel MapingCFDIToModel(CFDI.src.Complementos.ServiciosPlataformasTecnologicas.DetallesDelServicio detalles)
        {
            DetalleDelServicioModel servicioPlataformaTecno = new DetalleDelServicioModel();
            try
            {
                // The null-conditional reads give null for a null detalles, but the next line
                // dereferences it directly. Null input therefore yields a model that holds nothing
                // but null values once the exception is logged.
                servicioPlataformaTecno.FormaPagoServ = detalles?.getFormaPagoServ();
                servicioPlataformaTecno.TipoDeServ = detalles?.getTipoDeServ();
                servicioPlataformaTecno.SubTipServ = detalles.getSubTipServ();
                servicioPlataformaTecno.RFCTerceroAutorizado = detalles?.getRFCTerceroAutorizado();
                // The service date is stored twice: as text with two-digit day, two-digit month
                // and four-digit year separated by hyphens, and as the raw value in FechaServ.
                DateTime fechaServ = detalles.getFechaServ();
                servicioPlataformaTecno.FechaServicio = fechaServ.ToString("dd-MM-yyyy");
                servicioPlataformaTecno.FechaServ = detalles.getFechaServ();
                servicioPlataformaTecno.PrecioServSinIVA = detalles.getPrecioServSinIVA();
                // Base reads ImpuestosTrasladadosdelServicio without a null check, so a missing
                // tax node throws here, before the null-conditional reads that follow.
                servicioPlataformaTecno.ImpuestosTrasladadosBase = detalles.getImpuestosTrasladadosdelServicio().getBase();
                servicioPlataformaTecno.ImpuestosTrasladadosImpuesto = detalles?.getImpuestosTrasladadosdelServicio()?.getImpuesto();
                servicioPlataformaTecno.ImpuestosTrasladadosTipoFactor = detalles?.getImpuestosTrasladadosdelServicio()?.getTipoFactor();
                servicioPlataformaTecno.ImpuestosTrasladadosTasaCuota = detalles.getImpuestosTrasladadosdelServicio().getTasaOCuota();
                servicioPlataformaTecno.ImpuestosTrasladadosImporte = detalles.getImpuestosTrasladadosdelServicio().getImporte();
                servicioPlataformaTecno.ImpContrib = detalles.getContribucionGubernamental().getImpContrib();
                servicioPlataformaTecno.EntidadDondePagaLaContribucion = detalles.getContribucionGubernamental().getEntidadDondePagaLaContribucion();
                servicioPlataformaTecno.ComisionDelServicioBase = detalles.getComisionDelServicio().getBase();
                servicioPlataformaTecno.ComisionDelServicioPorcentaje = detalles?.getComisionDelServicio()?.getPorcentaje();
                servicioPlataformaTecno.ComisionDelServicioImporte = detalles.getComisionDelServicio().getImporte();
                // Procedencia and UUID are set to empty strings here and nothing in this mapper
                // fills them. They stay null if an earlier line threw.
                servicioPlataformaTecno.Procedencia = "";
                servicioPlataformaTecno.UUID = "";
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear el DetallesDelServicio | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return servicioPlataformaTecno;
        }
    }
}
