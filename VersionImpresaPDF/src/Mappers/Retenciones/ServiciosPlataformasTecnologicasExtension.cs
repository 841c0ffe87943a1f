/*
 * Copies the version, periodicity, service count and seven money totals of the digital-platform
 * services complement into its print model, with one getter per field. Every read is null-guarded,
 * so a missing complement alone never throws. Any exception from a getter or setter is logged, and
 * the partly filled model is still returned.
 */
using Common.src.Model.Retencion;
using System;

namespace VersionImpresaPDF.src.Mappers.Retenciones
{
    public class ServiciosPlataformasTecnologicasExtension
    {
        /// <summary>
        /// Maps the totals of the digital platform services complement. A null complement gives
        /// null Version, Periodicidad and NumServ and zero totals.
        /// </summary>
        public static ServiciosPlataformasTecnologicaModel MapingCFDIToModel(CFDI.src.Complementos.ServiciosPlataformasTecnologicas.ServiciosPlataformasTecnologicas serviciosPlataformas)
        {
            ServiciosPlataformasTecnologicaModel serTecno = new ServiciosPlataformasTecnologicaModel();
            try
            {
                serTecno.Version = serviciosPlataformas?.getVersion();
                serTecno.Periodicidad = serviciosPlataformas?.getPeriodicidad();
                serTecno.NumServ = serviciosPlataformas?.getNumServ();
                // When the complement is null, the conditional access gives no value and ?? 0
                // turns it into zero. Otherwise the getter's result passes through unchanged. The
                // same pattern repeats for each total below.
                serTecno.MonTotServSIVA = serviciosPlataformas?.getMonTotServSIVA() ?? 0;
                serTecno.TotalIVATrasladado = serviciosPlataformas?.getTotalIVATrasladado() ?? 0;
                serTecno.TotalIVARetenido = serviciosPlataformas?.getTotalIVARetenido() ?? 0;
                serTecno.TotalISRRetenido = serviciosPlataformas?.getTotalISRRetenido() ?? 0;
                serTecno.DifIVAEntregadoPrestServ = serviciosPlataformas?.getDifIVAEntregadoPrestServ() ?? 0;
                serTecno.MonTotalporUsoPlataforma = serviciosPlataformas?.getMonTotalporUsoPlataforma() ?? 0;
                serTecno.MonTotalContribucionGubernamental = serviciosPlataformas?.getMonTotalContribucionGubernamental() ?? 0;
                serTecno.Procedencia = "";
                serTecno.UUID = "";
            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear el ServiciosPlataformasTecnologica | " + e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return serTecno;
        }
    }
}
