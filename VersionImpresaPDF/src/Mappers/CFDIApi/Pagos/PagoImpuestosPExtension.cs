/*
 * Builds a PagoImpuesto entity or model from an ImpuestosP complement node by setting both tax
 * totals to zero. The long overload adds the UUID, the procedence string and the payment and tax
 * GUIDs, just as PagoImpuestoExtension does for its own source type.
 */
using AutoMapper;
using Common.Loggin;
using Common.src.Entidades.Pago;
using Common.src.Enum;
using Common.src.Model.Pago;
using System;

namespace VersionImpresaPDF.src.Mappers.CFDIApi.Pagos
{
    public class PagoImpuestosPExtension
    {

        /// <summary>
        /// Mapinear de CFDI a Entidad
        /// </summary>
        /// <param name="impuestoCFDI"></param>
        /// <returns></returns>
        public static PagoImpuesto MapingCFDIToModel(CFDI.src.Complementos.Pagos.ImpuestosP impuestoCFDI, string uuid
                                                     , string IdGuidPago, TipoProcedencia TipoProcedencia
                                                     , string IdGuidPagoImpuesto)
        {
            PagoImpuesto p = new PagoImpuesto();
            try
            {
                // Both totals are assigned zero whatever impuestoCFDI contains. A null
                // impuestoCFDI does not throw here, so this entity is always fully populated from
                // the other arguments.
                p.TotalImpuestoTrasladados = 0;
                p.TotalImpuestoRetenidos = 0;
                p.UUID = uuid;
                p.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                p.IdGuidPago = IdGuidPago;
                p.IdGuidPagoImpuesto = IdGuidPagoImpuesto;
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Pago ImpuestosP | " + e.Message, TipoLog.LOG_INFO);
            }
            return p;
        }

        /// <summary>
        /// Mapinear de CFDI a Model
        /// </summary>
        /// <param name="impuestoCFDI"></param>
        /// <returns></returns>
        public static PagoImpuestoModel MapingCFDIToModel(CFDI.src.Complementos.Pagos.ImpuestosP impuestoCFDI)
        {
            // The same zero totals are set on the model, so its result does not depend on the
            // argument either.
            PagoImpuestoModel p = new PagoImpuestoModel();
            try
            {
                p.TotalImpuestoTrasladados = 0;
                p.TotalImpuestoRetenidos = 0;
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear PagoImpuesto | " + e.Message, TipoLog.LOG_INFO);
            }
            return p;
        }
    }
}
