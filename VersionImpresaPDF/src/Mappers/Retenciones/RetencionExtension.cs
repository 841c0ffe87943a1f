/*
 * Flattens a parsed Retencion document into a RetencionModel: issuer and receiver RFC and name,
 * dates, total, stamp data, status, folio and file path. Reads run in order inside one try. The
 * first exception is logged and leaves every later field unset.
 */
using Common.src.Model.Retencion;
using System;

namespace VersionImpresaPDF.src.Mappers.Retenciones
{
    public class RetencionExtension
    {
        public static Common.src.Model.RetencionModel MapingModel(API.CFDI.src.Retenciones.Retencion retencion)
        {
            Common.src.Model.RetencionModel retencionModel = new Common.src.Model.RetencionModel();
            try
            {
                // The date is turned into text with ToString and later parsed back by
                // Convert.ToDateTime, both under the current culture. The argument is already a
                // string, so the pattern in string.Format has no effect, and a null argument
                // becomes an empty string.
                var fechaEmision = string.Format("{0:yyyy-MM-dd 00:00:00}", retencion != null ? retencion.getFecha().ToString() : null);
                var fechaCertificacion = string.Format("{0:yyyy-MM-dd 00:00:00}", retencion?.getTimbreFiscal()?.getFechaTimbrado().ToString());
                retencionModel.Version = retencion?.getVersion() ?? "";
                retencionModel.RFC_Emisor = retencion?.getEmisor()?.getRFC()?.getRFC();
                retencionModel.RazonSocialEmisor = retencion?.getEmisor()?.getNombre();
                retencionModel.RFC_Receptor = retencion?.getReceptor()?.getRFC()?.getRFC();
                retencionModel.RazonSocialReceptor = retencion?.getReceptor()?.getNombre();
                // When there is no stamp, fechaCertificacion is the empty string and
                // Convert.ToDateTime throws. All later fields then stay unset.
                retencionModel.FechaCertificacion =  Convert.ToDateTime(fechaCertificacion);
                retencionModel.FechaEmision = Convert.ToDateTime(fechaEmision);
                retencionModel.PacCertificador = retencion.getTimbreFiscal()?.getRFCProovedorCertificador()?.getRFC();
                // Total is the operation total from the Totales node.
                retencionModel.Total = retencion.getTotales().getMontoTotOperacion();
                // Tipo is a fixed label, the same for every retention.
                retencionModel.Tipo = "Retención";
                retencionModel.Estatus = retencion?.Estatus;
                // URL and Path both take the same PathFull value.
                retencionModel.URL = retencion.PathFull;
                retencionModel.Path = retencion.PathFull;
                // Every hyphen is removed from the stamp UUID, so a value written as AB-CD is
                // stored as ABCD.
                retencionModel.UUID = retencion?.getTimbreFiscal()?.getUUID()?.getUUIDMayusculas().Replace("-", "");
                retencionModel.Serie = retencion?.getFolioFiscal()?.getSerie();
                retencionModel.CveRetenc = retencion?.getCveRetenc();
                retencionModel.DescRetenc = retencion?.getDescRetenc();
                retencionModel.Sello = retencion.getSello();
                retencionModel.NoCertificado = retencion.getNumeroCertificado();
                retencionModel.Folio = retencion?.getFolioInt();
                retencionModel.LugarExpedicion = retencion?.getLugarExpRetenc();
                retencionModel.FechaCancelacion = retencion.FechaCancelacion.ToString();

            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear los retenciones | " + e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return retencionModel;
        }
    }
}
