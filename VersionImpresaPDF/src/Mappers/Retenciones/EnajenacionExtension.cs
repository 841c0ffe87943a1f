/*
 * Copies the EnajenaciondeAcciones complement's version, contract, gain and loss into a model,
 * logs any failure and returns the partly filled model.
 */
using Common.src.Model.Retencion;
using System;

namespace VersionImpresaPDF.src.Mappers.Retenciones
{
    public class EnajenacionExtension
    {
        public static EnajenacionModel MapingCFDIToModel(CFDI.src.Complementos.EnajenaciondeAcciones.EnajenaciondeAcciones enajenaciondeAcciones)
        {
            EnajenacionModel enajenacion = new EnajenacionModel();
            try
            {
                // A null input throws here, before the null-conditional read below can take
                // effect, so the whole model stays at its defaults.
                enajenacion.Version = enajenaciondeAcciones.getVersion();
                enajenacion.ContratoIntermediacion = enajenaciondeAcciones?.getContratoIntermediacion();
                enajenacion.Ganancia = enajenaciondeAcciones.getGanancia();
                enajenacion.Perdida = enajenaciondeAcciones.getPerdida();
                // Procedencia and UUID are set to empty strings only when no earlier getter threw.
                enajenacion.Procedencia = "";
                enajenacion.UUID = "";
            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear los enajenaciones | " + e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return enajenacion;
        }
    }
}
