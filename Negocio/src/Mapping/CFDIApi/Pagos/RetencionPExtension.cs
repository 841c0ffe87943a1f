/*
 * Maps a CFDI RetencionP node to the PagoImpuestoRetenido entity or its model by copying ImpuestoP
 * and ImporteP into Impuesto and Importe. The entity overload also records UUID, origin and a tax
 * GUID. Both overloads log any exception and still return the object.
 */
using AutoMapper;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Pago;
using System;

namespace Negocio.src.Mapping.CFDIApi.Pagos
{
    public static class RetencionPExtension
    {
        /// <summary>
        ///     Metodo para mapear la entidad retenciones de API a model BS
        /// </summary>
        /// <param name="pagoImpuestoRetenidoCFDI">Entidad que contiene la entidad retenciones desde el API</param>
        public static Common.src.Entidades.Pago.PagoImpuestoRetenido MapingCFDIToModel(this CFDI.src.Complementos.Pagos.RetencionP pagoImpuestoRetenidoCFDI, string uuid, TipoProcedencia TipoProcedencia, string IdGuidPagoImpuesto)
        {
            Common.src.Entidades.Pago.PagoImpuestoRetenido pagoImpuestoRetenido = new Common.src.Entidades.Pago.PagoImpuestoRetenido();
            try
            {
                pagoImpuestoRetenido.Impuesto = pagoImpuestoRetenidoCFDI.ImpuestoP;
                pagoImpuestoRetenido.Importe = pagoImpuestoRetenidoCFDI.ImporteP;
                // Origin is kept in the string form from ParseTipoProcedencia rather than as the
                // enum.
                pagoImpuestoRetenido.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                pagoImpuestoRetenido.UUID = uuid;
                // This field has the same name as the IdGuidPagoImpuesto field that the
                // PagoImpuesto mapper fills, so both rows share one key value when callers pass
                // the same GUID.
                pagoImpuestoRetenido.IdGuidPagoImpuesto = IdGuidPagoImpuesto;
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Impuestos RetencionP | " + e.Message, TipoLog.LOG_INFO);
            }

            return pagoImpuestoRetenido;
        }

        /// <summary>
        /// Model overload: only the two amounts are copied, with no identifiers or origin.
        /// </summary>
        public static PagoImpuestoRetenidoModel MapingCFDIToModel(this CFDI.src.Complementos.Pagos.RetencionP pagoImpuestoRetenidoCFDI)
        {
            PagoImpuestoRetenidoModel pagoImpuestoRetenido = new PagoImpuestoRetenidoModel();
            try
            {
                pagoImpuestoRetenido.Impuesto = pagoImpuestoRetenidoCFDI.ImpuestoP;
                pagoImpuestoRetenido.Importe = pagoImpuestoRetenidoCFDI.ImporteP;
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Impuestos RetencionP | " + e.Message, TipoLog.LOG_INFO);
            }

            return pagoImpuestoRetenido;
        }
    }
}
