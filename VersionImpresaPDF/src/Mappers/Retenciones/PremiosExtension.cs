using Common.src.Model.Retencion;
using System;

namespace VersionImpresaPDF.src.Mappers.Retenciones
{
    public class PremiosExtension
    {
        /// <summary>
        /// Maps the prizes complement. Nothing is guarded except EntidadFederativa, so a null
        /// premios throws on the first line and the model stays empty.
        /// </summary>
        public static PremioModel MapingCFDIToModel(CFDI.src.Complementos.Premios.Premios premios)
        {
            PremioModel predMod = new PremioModel();
            try
            {
                predMod.Version = premios.getVersion();
                predMod.EntidadFederativa = premios?.getEntidadFederativa();
                predMod.MontTotPago = premios.getMontTotPago();
                predMod.MontTotPagoGrav = premios.getMontTotPagoGrav();
                predMod.MontTotPagoExent = premios.getMontTotPagoExent();
                predMod.Procedencia = "";
                predMod.UUID = "";
            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear los Premios | " + e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return predMod;
        }
    }
}
