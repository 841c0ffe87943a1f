/*
 * Maps one CFDI_SatModel into a new CFDI_SAT through the single extension method Maping, copying
 * fields one by one in a fixed order. It keeps no state and needs no prior call, so each call
 * gives an independent record.
 */
using CFDI.src;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Entidades;
using Negocio.src.Builder;
using Negocio.src.Models;
using System;

namespace Negocio.src.Mappers.Listados
{
    /// <summary>
    /// Copies a CFDI_SatModel into a CFDI_SAT for XML-sourced rows.
    /// </summary>
    public static class CFDI_SAT_XMLExtension
    {

        /// <summary>
        /// Mapeo de CFDI_SAT desde un CFDI_SatModel nuevo
        /// </summary>
        public static CFDI_SAT Maping(this CFDI_SatModel cfdi_sat)
        {
            // Origen, FechaCancelacion, FechaCertificacion, TipoDescargaWS, the per-rate IVA
            // totals and the cancellation fields are not copied below, so they keep CFDI_SAT's
            // defaults.
            CFDI_SAT cfdi = new CFDI_SAT();
            // Assignments run in source order, and that order decides what survives a failure: if
            // parseCadenaToClave throws on TipoComprobante, Version through Fecha are already set
            // and Serie onward keep their defaults.
            try
            {
                // The source model is not null-checked, so a null model throws on this first read
                // and an empty CFDI_SAT comes back.
                cfdi.Version = cfdi_sat.Version;
                cfdi.Movimiento = cfdi_sat.Movimiento;
                cfdi.RFC_Emisor = cfdi_sat.RFC_Emisor;
                cfdi.RazonSocialEmisor = cfdi_sat.RazonSocialEmisor;
                cfdi.RFC_Receptor = cfdi_sat.RFC_Receptor;
                cfdi.RazonSocialReceptor = cfdi_sat.RazonSocialReceptor;
                cfdi.PacCertificador = cfdi_sat.PacCertificador;
                cfdi.Fecha = cfdi_sat.Fecha;
                cfdi.TipoComprobante = PaseTipoComprobante.parseCadenaToClave(cfdi_sat.TipoComprobante); 
                cfdi.Serie = cfdi_sat.Serie;
                cfdi.Folio = cfdi_sat.Folio;
                // Status is copied as is, with no "SIN_ESTATUS" substitution for empty values.
                cfdi.Status = cfdi_sat.Status;
                cfdi.MetodoPago = cfdi_sat.MetodoPago;
                cfdi.FormaPago = cfdi_sat.FormaPago;
                cfdi.CondicionesPago = cfdi_sat.CondicionesPago;
                cfdi.Descripcion = cfdi_sat.Descripcion;
                cfdi.Moneda = cfdi_sat.Moneda;
                cfdi.TipoCambio = cfdi_sat.TipoCambio;
                cfdi.LugarExpedicion = cfdi_sat.LugarExpedicion;
                cfdi.SubTotal = cfdi_sat.SubTotal;
                cfdi.Descuento = cfdi_sat.Descuento;
                // Amounts, including the tax totals below, are copied unchanged, with no
                // recomputation from other fields.
                cfdi.Total = cfdi_sat.Total;
                cfdi.TotalTrasladado = cfdi_sat.TotalTrasladado;
                cfdi.TotalTrasladadoIEPS = cfdi_sat.TotalTrasladadoIEPS;
                cfdi.TotalTrasladadoIVA = cfdi_sat.TotalTrasladadoIVA;
                cfdi.TotalRetenidos = cfdi_sat.TotalRetenidos;
                cfdi.TotalRetenidoIEPS = cfdi_sat.TotalRetenidoIEPS;
                cfdi.TotalRetenidoISR = cfdi_sat.TotalRetenidoISR;
                cfdi.TotalRetenidoIVA = cfdi_sat.TotalRetenidoIVA;
                cfdi.TipoValidez = cfdi_sat.TipoValidez;
                cfdi.DescripcionValidez = cfdi_sat.DescripcionValidez;
                cfdi.IndexImagen = cfdi_sat.IndexImagen;
                cfdi.IsCFDI_Relacionado = cfdi_sat.IsCFDI_Relacionado;
                cfdi.NumeroCFDI_Relacionados = cfdi_sat.NumeroCFDI_Relacionados;
                // IsPagos is the only value turned into text here, through ToString.
                cfdi.IsPagos = cfdi_sat.IsPagos.ToString();
                cfdi.NumeroDocumentoRelacionado = cfdi_sat.NumeroDocumentoRelacionado;
                cfdi.NumeroPagoRelacionado = cfdi_sat.NumeroPagoRelacionado;
                // The path is copied as given, with no reformatting at this step.
                cfdi.PathFull = cfdi_sat.PathFull;
                cfdi.TipoDato = cfdi_sat.TipoDato;
                cfdi.IsBlackList = cfdi_sat.IsBlackList;
                cfdi.UUIDConsulta = cfdi_sat.UUIDConsulta;
                // The UUID is copied in whatever case the model holds, and no upper-casing happens
                // at this step.
                cfdi.UUID = cfdi_sat.UUID;
                cfdi.UsoCFDI = cfdi_sat.UsoCFDI;

               

            }
            catch (Exception ex)
            {
                // The message names CFDI_SATExtension, the same text the other CFDI_SAT mappers
                // log, so the log line alone does not tell which mapper failed.
                LoggerService.LogError("Error en mapear CFDI_SATExtension | " + ex.Message, TipoLog.LOG_INFO);
            }
            // Any exception is logged, and the partly built record is still returned.
            return cfdi;
        }


    }
}
