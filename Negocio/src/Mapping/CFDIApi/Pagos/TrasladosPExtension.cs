/*
 * Copies a transferred-tax line of a payment (TrasladoP) into either a stored
 * PagoImpuestoTrasladado entity or a PagoImpuestoTrasladadoModel. It reads the CFDI object's
 * properties directly instead of using AutoMapper. Both methods log any exception at LOG_INFO and
 * return the object they started with.
 */
using AutoMapper;
using Common.Loggin;
using Common.src.Entidades.Pago;
using Common.src.Enum;
using Common.src.Model.Pago;
using System;

namespace Negocio.src.Mapping.CFDIApi.Pagos
{
    public static class TrasladosPExtension
    {
        /// <summary>
        /// The entity form records tax, factor, rate, amount and base. It also adds the origin
        /// code, the receipt UUID and the id of the parent payment-tax row supplied by the caller.
        /// </summary>
        public static PagoImpuestoTrasladado MapingCFDIToModel(this CFDI.src.Complementos.Pagos.TrasladoP pagoImpuestoTrasladadoCFDI, string uuid, TipoProcedencia TipoProcedencia, string IdGuidPagoImpuesto)
        {
            PagoImpuestoTrasladado pagoImpuestoTrasladado = new PagoImpuestoTrasladado();
            try
            {
                pagoImpuestoTrasladado.Impuesto = pagoImpuestoTrasladadoCFDI.ImpuestoP;
                pagoImpuestoTrasladado.TipoFactor = pagoImpuestoTrasladadoCFDI.TipoFactorP;
                // The rate is stored as text. If the source value is numeric, Convert.ToString
                // formats it with the current culture, so the decimal separator depends on the
                // machine's settings.
                pagoImpuestoTrasladado.TasaCouta = Convert.ToString(pagoImpuestoTrasladadoCFDI.TasaOCuotaP);
                pagoImpuestoTrasladado.Importe = pagoImpuestoTrasladadoCFDI.ImporteP;
                pagoImpuestoTrasladado.Base = pagoImpuestoTrasladadoCFDI.BaseP;
                pagoImpuestoTrasladado.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                pagoImpuestoTrasladado.UUID = uuid;
                pagoImpuestoTrasladado.IdGuidPagoImpuesto = IdGuidPagoImpuesto;
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear PagoImpuestoTrasladado | " + ex.Message, TipoLog.LOG_INFO);
            }
            return pagoImpuestoTrasladado;
        }


        /// <summary>
        /// The model form copies only tax, factor type, rate and amount.
        /// </summary>
        public static PagoImpuestoTrasladadoModel MapingCFDIToModel(this CFDI.src.Complementos.Pagos.TrasladoP pagoImpuestoTrasladadoCFDI)
        {
            PagoImpuestoTrasladadoModel model = new PagoImpuestoTrasladadoModel();
            try
            {
                model.Impuesto = pagoImpuestoTrasladadoCFDI.ImpuestoP;
                model.TipoFactor = pagoImpuestoTrasladadoCFDI.TipoFactorP;
                model.TasaCouta = Convert.ToString(pagoImpuestoTrasladadoCFDI.TasaOCuotaP);
                model.Importe = pagoImpuestoTrasladadoCFDI.ImporteP;
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear TrasladadosP | " + ex.Message, TipoLog.LOG_INFO);
            }
            return model;
        }
    }
}
