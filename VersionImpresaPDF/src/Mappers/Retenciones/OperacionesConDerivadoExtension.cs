/*
 * Copies an OperacionesConDerivados complement's version, MontGanAcum and MontPerdDed into a model
 * and logs any failure.
 */
using Common.src.Model.Retencion;
using System;

namespace VersionImpresaPDF.src.Mappers.Retenciones
{
    public class OperacionesConDerivadoExtension
    {
        public static OperacionesConDerivadosModel MapingCFDIToModel(CFDI.src.Complementos.OperacionesConDerivados.OperacionesConDerivados operaciones)
        {
            OperacionesConDerivadosModel operacionesConDerivados = new OperacionesConDerivadosModel();
            try
            {
                // This read has no null check, so a null operaciones throws here and the ?? 0
                // fallbacks below are not reached in that case.
                operacionesConDerivados.Version = operaciones.getVersion();
                // The null-conditional call yields a nullable result, and ?? 0 turns null into
                // zero. After a full copy neither amount is null.
                operacionesConDerivados.MontGanAcum = operaciones?.getMontGanAcum() ?? 0;
                operacionesConDerivados.MontPerdDed = operaciones?.getMontPerdDed() ?? 0;
                operacionesConDerivados.Procedencia = "";
                operacionesConDerivados.UUID = "";
            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear los Operaciones con derivados | " + e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return operacionesConDerivados;
        }
    }
}
