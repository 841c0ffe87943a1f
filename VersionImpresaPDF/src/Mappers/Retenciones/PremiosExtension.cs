/*
 * Copies a Premios complement's version, EntidadFederativa and payment totals into a model, logs
 * any failure and returns whatever was copied.
 */
using Common.src.Model.Retencion;
using System;

namespace VersionImpresaPDF.src.Mappers.Retenciones
{
    public class PremiosExtension
    {
        public static PremioModel MapingCFDIToModel(CFDI.src.Complementos.Premios.Premios premios)
        {
            PremioModel premioModel = new PremioModel();
            try
            {
                // Version is read without a null check, so a null premios throws here, before the
                // null-conditional read on the next line. The result is then entirely at its
                // defaults.
                premioModel.Version = premios.getVersion();
                premioModel.EntidadFederativa = premios?.getEntidadFederativa();
                premioModel.MontTotPago = premios.getMontTotPago();
                premioModel.MontTotPagoGrav = premios.getMontTotPagoGrav();
                premioModel.MontTotPagoExent = premios.getMontTotPagoExent();
                premioModel.Procedencia = "";
                premioModel.UUID = "";
            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear los Premios | " + e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return premioModel;
        }
    }
}
