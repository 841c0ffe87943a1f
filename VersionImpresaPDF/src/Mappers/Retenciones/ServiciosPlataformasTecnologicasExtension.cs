using Common.src.Model.Retencion;
using System;

namespace VersionImpresaPDF.src.Mappers.Retenciones
{
    public class ServiciosPlataformasTecnologicasExtension
    {
        /// <summary>
        /// Maps the totals of the digital platform services complement. Version, Periodicidad and
        /// NumServ tolerate null, but the first monetary total does not.
        /// </summary>
        public static ServiciosPlataformasTecnologicaModel MapingCFDIToModel(CFDI.src.Complementos.ServiciosPlataformasTecnologicas.ServiciosPlataformasTecnologicas serviciosPlataformas)
        {
            ServiciosPlataformasTecnologicaModel serTecno = new ServiciosPlataformasTecnologicaModel();
            try
            {
                serTecno.Version = serviciosPlataformas?.getVersion();
                serTecno.Periodicidad = serviciosPlataformas?.getPeriodicidad();
                serTecno.NumServ = serviciosPlataformas?.getNumServ();
                // A null argument throws here, so every total stays at its default and Procedencia
                // and UUID remain unset.
                serTecno.MonTotServSIVA = serviciosPlataformas.getMonTotServSIVA();
                serTecno.TotalIVATrasladado = serviciosPlataformas.getTotalIVATrasladado();
                serTecno.TotalIVARetenido = serviciosPlataformas.getTotalIVARetenido();
                serTecno.TotalISRRetenido = serviciosPlataformas.getTotalISRRetenido();
                serTecno.DifIVAEntregadoPrestServ = serviciosPlataformas.getDifIVAEntregadoPrestServ();
                serTecno.MonTotalporUsoPlataforma = serviciosPlataformas.getMonTotalporUsoPlataforma();
                serTecno.MonTotalContribucionGubernamental = serviciosPlataformas.getMonTotalContribucionGubernamental();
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
