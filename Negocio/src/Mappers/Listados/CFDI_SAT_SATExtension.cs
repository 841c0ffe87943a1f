/*
 * Copies a CFDI_SatModel, as produced by the dto mappers, field by field into a CFDI_SAT row. Most
 * fields pass through unchanged. The type goes through parseCadenaToClave, an empty status becomes
 * "SIN_ESTATUS" and IsPagos is turned into text. On an exception the copy stops at the failing
 * field and the error is logged. The partial row is then returned, with later fields at the
 * defaults of a new CFDI_SAT.
 */
using CFDI.src;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Entidades;
using Negocio.src.Models;
using System;

namespace Negocio.src.Mappers.Listados
{
    public static class CFDI_SAT_SATExtension
    {

        /// <summary>
        /// Mapeo de CFDI_SAT desde un CFDI_SatModel nuevo
        /// </summary>
        public static CFDI_SAT Maping(this CFDI_SatModel cfdi_sat)
        {
            CFDI_SAT cfdi = new CFDI_SAT();
            try
            {
                cfdi.Version = cfdi_sat.Version;
                cfdi.Movimiento = cfdi_sat.Movimiento;
                cfdi.RFC_Emisor = cfdi_sat.RFC_Emisor;
                cfdi.RazonSocialEmisor = cfdi_sat.RazonSocialEmisor;
                cfdi.RFC_Receptor = cfdi_sat.RFC_Receptor;
                cfdi.RazonSocialReceptor = cfdi_sat.RazonSocialReceptor;
                cfdi.PacCertificador = cfdi_sat.PacCertificador;
                cfdi.Fecha = cfdi_sat.Fecha;
                // Both dto mappers already fill this model field with the result of
                // parseCadenaToClave, so here that result goes through the same function a second
                // time.
                cfdi.TipoComprobante = PaseTipoComprobante.parseCadenaToClave(cfdi_sat.TipoComprobante);
                cfdi.Serie = cfdi_sat.Serie;
                cfdi.Folio = cfdi_sat.Folio;
                // Only the empty string is replaced: a Status of "" becomes "SIN_ESTATUS". A null
                // Status is copied as null, because null == "" is false.
                cfdi.Status = (cfdi_sat.Status == "" ? "SIN_ESTATUS" : cfdi_sat.Status);
                cfdi.MetodoPago = cfdi_sat.MetodoPago;
                cfdi.FormaPago = cfdi_sat.FormaPago;
                cfdi.CondicionesPago = cfdi_sat.CondicionesPago;
                cfdi.Descripcion = cfdi_sat.Descripcion;
                cfdi.Moneda = cfdi_sat.Moneda;
                cfdi.TipoCambio = cfdi_sat.TipoCambio;
                cfdi.LugarExpedicion = cfdi_sat.LugarExpedicion;
                cfdi.SubTotal = cfdi_sat.SubTotal;
                cfdi.Descuento = cfdi_sat.Descuento;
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
                // IsPagos is the one field turned into text here, through ToString. The metadata
                // dto never sets it, so on that path its default value is what gets converted.
                cfdi.IsPagos = cfdi_sat.IsPagos.ToString();
                cfdi.NumeroDocumentoRelacionado = cfdi_sat.NumeroDocumentoRelacionado;
                cfdi.NumeroPagoRelacionado = cfdi_sat.NumeroPagoRelacionado;
                cfdi.PathFull = cfdi_sat.PathFull;
                cfdi.Origen = cfdi_sat.Origen;
                cfdi.TipoDato = cfdi_sat.TipoDato;
                cfdi.IsBlackList = cfdi_sat.IsBlackList;
                cfdi.UUIDConsulta = cfdi_sat.UUIDConsulta;
                cfdi.FechaCancelacion = cfdi_sat.FechaCancelacion;
                cfdi.UUID = cfdi_sat.UUID;
                cfdi.TipoDescargaWS = cfdi_sat.TipoDescargaWS;
                cfdi.FechaCertificacion = cfdi_sat.FechaCertificacion;
                cfdi.UsoCFDI = cfdi_sat.UsoCFDI;
                // Only the XML dto fills these four IVA totals by rate; rows from the metadata dto
                // carry the model's defaults.
                cfdi.TotalTrasladadoIVAExento = cfdi_sat.TotalTrasladadoIVAExento;
                cfdi.TotalTrasladadoIVACero = cfdi_sat.TotalTrasladadoIVACero;
                cfdi.TotalTrasladadoIVAOcho = cfdi_sat.TotalTrasladadoIVAOcho;
                cfdi.TotalTrasladadoIVADieciseis = cfdi_sat.TotalTrasladadoIVADieciseis;
                // Both dto mappers read these cancellation fields through ?. on the SAT
                // cancellation node, so they are null when that node is absent.
                cfdi.Motivo = cfdi_sat.Motivo;
                cfdi.UUIDSustitucion = cfdi_sat.UUIDSustitucion;
                cfdi.Cancelable = cfdi_sat.Cancelable;
                cfdi.EstatusCancelacion = cfdi_sat.EstatusCancelacion;

   
            }
            catch (Exception ex)
            {
                // Logged and swallowed; fields after the failing assignment keep their defaults.
                LoggerService.LogError("Error en mapear CFDI_SATExtension | " + ex.Message, TipoLog.LOG_INFO);
            }
            return cfdi;
        }


    }
}
