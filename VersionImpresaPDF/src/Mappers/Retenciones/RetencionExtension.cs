using Common.src.Model.Retencion;
using System;

namespace VersionImpresaPDF.src.Mappers.Retenciones
{
    public class RetencionExtension
    {
        /// <summary>
        /// Builds the header model of a withholding receipt. The dates are truncated to midnight
        /// and the UUID is normalized.
        /// </summary>
        public static Common.src.Model.RetencionModel MapingModel(API.CFDI.src.Retenciones.Retencion retencion)
        {
            Common.src.Model.RetencionModel retenPres = new Common.src.Model.RetencionModel();
            try
            {
                // The value passed to the format is already a string, so the yyyy-MM-dd format is
                // not applied. The date text is then re-parsed with Convert.ToDateTime, which uses
                // the current culture.
                var date1 = string.Format("{0:yyyy-MM-dd 00:00:00}", retencion != null ? retencion.getFecha().ToString() : null);
                var date2 = string.Format("{0:yyyy-MM-dd 00:00:00}", retencion?.getTimbreFiscal()?.getFechaTimbrado().ToString());
                retenPres.Version = retencion?.getVersion() ?? "";
                retenPres.RFC_Emisor = retencion?.getEmisor()?.getRFC()?.getRFC();
                retenPres.RazonSocialEmisor = retencion?.getEmisor()?.getNombre();
                retenPres.RFC_Receptor = retencion?.getReceptor()?.getRFC()?.getRFC();
                retenPres.RazonSocialReceptor = retencion?.getReceptor()?.getNombre();
                // When there is no stamp, date2 is the empty string and Convert.ToDateTime throws.
                // All later fields then stay unset.
                retenPres.FechaCertificacion =  Convert.ToDateTime(date2);
                retenPres.FechaEmision = Convert.ToDateTime(date1);
                retenPres.PacCertificador = retencion.getTimbreFiscal()?.getRFCProovedorCertificador()?.getRFC();
                retenPres.Total = retencion.getTotales().getMontoTotOperacion();
                retenPres.Tipo = "Retención";
                retenPres.Estatus = retencion?.Estatus;
                retenPres.URL = retencion.PathFull;
                retenPres.Path = retencion.PathFull;
                // The uppercase UUID has its hyphens removed, so the printed UUID is 32 characters
                // with no separators.
                retenPres.UUID = retencion?.getTimbreFiscal()?.getUUID()?.getUUIDMayusculas().Replace("-", "");
                retenPres.Serie = retencion?.getFolioFiscal()?.getSerie();
                retenPres.CveRetenc = retencion?.getCveRetenc();
                retenPres.DescRetenc = retencion?.getDescRetenc();
                retenPres.Sello = retencion.getSello();
                retenPres.NoCertificado = retencion.getNumeroCertificado();
                retenPres.Folio = retencion?.getFolioInt();
                retenPres.LugarExpedicion = retencion?.getLugarExpRetenc();
                // The cancellation date is stored as text in its default string form.
                retenPres.FechaCancelacion = retencion.FechaCancelacion.ToString();

            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear los retenciones | " + e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return retenPres;
        }
    }
}
