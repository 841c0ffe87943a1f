/*
 * Copies a retention period's MesIni, MesFin and Ejercicio into a model and sets its Procedencia
 * and UUID to empty strings.
 */
using Common.src.Model.Retencion;
using System;

namespace VersionImpresaPDF.src.Mappers.Retenciones
{
    public class PeriodoExtension
    {
        public static PeriodoModel MapingCFDIToModel(CFDI.Periodo periodo)
        {
            PeriodoModel periodoModel = new PeriodoModel();
            try
            {
                // A null periodo throws here. The error is logged and an empty model is returned.
                periodoModel.MesIni = periodo.getMesIni();
                periodoModel.MesFin = periodo.getMesFin();
                periodoModel.Ejercicio = periodo.getEjercicio();
                periodoModel.Procedencia = "";
                periodoModel.UUID = "";
            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear el Periodo | " + e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return periodoModel;
        }
    }
}
