/*
 * Converts a CFDI ImpuestosP payment taxes node into a PagoImpuesto entity carrying payment
 * identifiers and origin, or into a bare PagoImpuestoModel. Both paths set the transferred and
 * withheld totals to zero. Any exception is logged and swallowed, so callers always get an object
 * back.
 */
using AutoMapper;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Pago;
using System;

namespace Negocio.src.Mapping.CFDIApi.Pagos
{
    public static class PagoImpuestosPExtension
    {
        /// <summary>
        ///     Metodo para mapear la entidad impuestos de API a model BS
        /// </summary>
        /// <param name="impuestoCFDI">Entidad que contiene la entidad impuestos desde el API</param>
        public static Common.src.Entidades.Pago.PagoImpuesto MapingCFDIToModel(this CFDI.src.Complementos.Pagos.ImpuestosP impuestoCFDI, string uuid, string IdGuidPago, TipoProcedencia TipoProcedencia, string IdGuidPagoImpuesto)
        {
            Common.src.Entidades.Pago.PagoImpuesto PagoImpuest = new Common.src.Entidades.Pago.PagoImpuesto();
            try
            {
                PagoImpuest.TotalImpuestoTrasladados = 0;
                PagoImpuest.TotalImpuestoRetenidos = 0;
                PagoImpuest.UUID = uuid;
                // Procedencia is stored as the string that ParseTipoProcedencia produces from the
                // enum, the same conversion the other entity mappers use.
                PagoImpuest.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                PagoImpuest.IdGuidPago = IdGuidPago;
                PagoImpuest.IdGuidPagoImpuesto = IdGuidPagoImpuesto;
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Pago ImpuestosP | " + e.Message, TipoLog.LOG_INFO);
            }


            return PagoImpuest;
        }

        /// <summary>
        /// Model overload: only the zeroed totals are set. UUID, origin and the two GUIDs exist
        /// only on the entity path above.
        /// </summary>
        public static PagoImpuestoModel MapingCFDIToModel(this CFDI.src.Complementos.Pagos.ImpuestosP impuestoCFDI)
        {
            PagoImpuestoModel model = new PagoImpuestoModel();
            try
            {
                model.TotalImpuestoTrasladados = 0;
                model.TotalImpuestoRetenidos =0;
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear PagoImpuesto | " + e.Message, TipoLog.LOG_INFO);
            }


            return model;
        }
    }
}
