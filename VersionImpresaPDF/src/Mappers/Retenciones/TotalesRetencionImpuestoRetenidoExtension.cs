/*
 * Copies one withheld-tax total of a withholding receipt (its base, tax, amount and payment type)
 * into a print model. If an exception occurs, it is logged and the model comes back with only the
 * fields read before it.
 */
using Common.src.Model.Retencion;
using System;

namespace VersionImpresaPDF.src.Mappers.Retenciones
{
    public class TotalesRetencionImpuestoRetenidoExtension
    {
        /// <summary>
        /// Maps one withheld-tax total. Unlike the sibling mappers, this one does not set
        /// Procedencia or UUID.
        /// </summary>
        public static TotalesRetencionImpuestoRetenidoModel MapingCFDIToModel(CFDI.src.TotalesImpuestoRetenido impuesto)
        {
            TotalesRetencionImpuestoRetenidoModel impuestoModel = new TotalesRetencionImpuestoRetenidoModel();
            try
            {
                // Nothing is null-guarded, so a null impuesto throws on this first read and none
                // of the four fields are set.
                impuestoModel.BaseRet = impuesto.getBaseRet();
                impuestoModel.ImpuestoRet = impuesto.getImpuestoRet();
                impuestoModel.MontoRet = impuesto.getMontoRet();
                impuestoModel.TipoPagoRet = impuesto.getTipoPagoRet();
            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear Los totales de impuestos retenidos | " + e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return impuestoModel;
        }
    }
}
