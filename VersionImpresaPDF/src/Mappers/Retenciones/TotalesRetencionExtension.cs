/*
 * Copies the six totals of a retention, from ISRCorrespondiente to UtilidadBimestral, into a model
 * and sets Procedencia and UUID to empty strings. A null total throws at the first read; the error
 * is logged and the empty model is returned.
 */
using Common.src.Model.Retencion;
using System;

namespace VersionImpresaPDF.src.Mappers.Retenciones
{
    public class TotalesRetencionExtension
    {
        public static TotalesRetencionModel MapingCFDIToModel(CFDI.src.TotalesRetencion total)
        {
            TotalesRetencionModel totalModel = new TotalesRetencionModel();
            try
            {
                totalModel.ISRCorrespondiente = total.getISRCorrespondiente();
                totalModel.MontoTotExent = total.getMontoTotExent();
                totalModel.MontoTotGrav = total.getMontoTotGrav();
                totalModel.MontoTotOperacion = total.getMontoTotOperacion();
                totalModel.MontoTotRet = total.getMontoTotRet();
                totalModel.UtilidadBimestral = total.getUtilidadBimestral();
                // Procedencia and UUID are assigned last, so they stay null if any total read
                // threw.
                totalModel.Procedencia = "";
                totalModel.UUID = "";
            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear los totales Retencion | " + e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return totalModel;
        }
    }
}
