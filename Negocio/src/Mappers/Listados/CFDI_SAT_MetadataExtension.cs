/*
 * Builds a CFDI_SAT listing row from a parsed Comprobante. Only the version, parties, date, type,
 * total, usage and UUID come from the comprobante; the other fields it assigns get empty text,
 * zero or fixed markers. An exception stops the assignments at the failing line, and the error is
 * logged. The partly filled row is then returned.
 */
using CFDI.src;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Entidades;
using Negocio.src.Models;
using System;
using Comprobante = CFDI.src.Comprobante;

namespace Negocio.src.Mappers.Listados
{
    public static class CFDI_SAT_MetadataExtension
    {

        /// <summary>
        /// Mapeo de CFDI_SAT desde un Comprobante
        /// </summary>
        public static CFDI_SAT Maping(this Comprobante comprobantecfdi)
        {
            CFDI_SAT cfdi_sat = new CFDI_SAT();
            try
            {
                cfdi_sat.Version = comprobantecfdi.getVersion();
                cfdi_sat.Movimiento = "";
                // The chained getters (getEmisor, getRFC and the rest) have no null checks, so a
                // missing node throws into the catch and the later fields stay unassigned.
                cfdi_sat.RFC_Emisor = comprobantecfdi.getEmisor().getRFC().getRFC();
                cfdi_sat.RazonSocialEmisor = comprobantecfdi.getEmisor().getNombre();
                cfdi_sat.RFC_Receptor = comprobantecfdi.getReceptor().getRFC().getRFC();
                cfdi_sat.RazonSocialReceptor = comprobantecfdi.getReceptor().getNombre();
                cfdi_sat.PacCertificador = "";
                cfdi_sat.Fecha =( comprobantecfdi.getFecha());
                // parseCadenaToClave turns the comprobante's type text into the stored key.
                cfdi_sat.TipoComprobante = Common.src.Enum.PaseTipoComprobante.parseCadenaToClave(comprobantecfdi.getTipoComprobante());
                cfdi_sat.Serie =  "";
                cfdi_sat.Folio = "";
                cfdi_sat.Status = "";
                cfdi_sat.MetodoPago = "";
                cfdi_sat.FormaPago = "";
                cfdi_sat.CondicionesPago = "";
                cfdi_sat.Descripcion = "";
                cfdi_sat.Moneda = "";
                cfdi_sat.TipoCambio = "";
                cfdi_sat.LugarExpedicion = "";
                cfdi_sat.SubTotal = (0) ;
                cfdi_sat.Descuento = 0;
                cfdi_sat.Total = (comprobantecfdi.getDivisa().getTotal());
                cfdi_sat.TotalTrasladado = (0) ;
                cfdi_sat.TotalTrasladadoIEPS = (0);
                cfdi_sat.TotalTrasladadoIVA = (0);
                cfdi_sat.TotalRetenidos = (0);
                cfdi_sat.TotalRetenidoIEPS = (0);
                cfdi_sat.TotalRetenidoISR = (0);
                cfdi_sat.TotalRetenidoIVA = (0);
                // Fixed markers for a row built only from metadata: validity type "1", image index
                // "1", and zero related CFDI, document and payment counts.
                cfdi_sat.TipoValidez = "1";
                cfdi_sat.DescripcionValidez = "Información solo de los metadatos";
                cfdi_sat.IndexImagen = "1";
                cfdi_sat.IsCFDI_Relacionado = 1;
                cfdi_sat.NumeroCFDI_Relacionados = "0";
                cfdi_sat.IsCFDI_Relacionado = 1;
                cfdi_sat.NumeroDocumentoRelacionado = "0";
                cfdi_sat.NumeroPagoRelacionado = "0";
                // The cancellation date reuses the emission date from getFecha; no separate
                // cancellation value is read here.
                cfdi_sat.FechaCancelacion = (comprobantecfdi.getFecha());
                // Only the receptor is null-checked here. A missing receptor would give a null
                // UsoCFDI, although the RFC_Receptor assignment above would already have thrown in
                // that case.
                cfdi_sat.UsoCFDI = (comprobantecfdi.getReceptor()?.getUsoCFDI());
                // The UUID is stored in upper case through getUUIDMayusculas. A missing timbre
                // throws here after every earlier field is set, leaving UUID at its default.
                cfdi_sat.UUID = (comprobantecfdi.getTimbreFiscal().getUUID().getUUIDMayusculas());

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear CFDI_SATExtension | " + ex.Message, TipoLog.LOG_INFO);
            }
            // Returned even after an exception, so the return value alone does not show whether
            // the row is complete or partial.
            return cfdi_sat;
        }


    }
}
