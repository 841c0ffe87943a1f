/*
 * Copies a Dividendos complement into a flat model. The version comes from the root, most amounts
 * from its DividOUtil child and ProporcionRem from the Remanente child. A getter that throws is
 * logged and leaves all later fields at their defaults.
 */
using Common.src.Model.Retencion;
using System;

namespace VersionImpresaPDF.src.Mappers.Retenciones
{
    public class DividendosExtension
    {
        public static DividendoModel MapingCFDIToModel(CFDI.src.Complementos.Dividendos.Dividendos dividendos)
        {
            DividendoModel divi = new DividendoModel();
            try
            {
                // Version is read without a null check, so a null dividendos fails here and every
                // field stays at its default.
                divi.Version = dividendos.getVersion();
                divi.CveTipDivOUtil = dividendos?.getDividOUtil()?.getCveTipDivOUtil();
                divi.MontDivAcumExt = dividendos.getDividOUtil().getMontDivAcumExt();
                divi.MontDivAcumNal = dividendos.getDividOUtil().getMontDivAcumNal();
                divi.MontISRAcredRetExtranjero = dividendos.getDividOUtil().getMontISRAcredRetExtranjero();
                divi.MontISRAcredRetMexico = dividendos.getDividOUtil().getMontISRAcredRetMexico();
                divi.MontRetExtDivExt = dividendos.getDividOUtil().getMontRetExtDivExt();
                divi.MontISRAcredNal = dividendos.getDividOUtil().getMontISRAcredNal();
                divi.TipoSocDistrDiv = dividendos?.getDividOUtil()?.getTipoSocDistrDiv();
                // Remanente is read last, so a missing DividOUtil node also leaves ProporcionRem
                // unset.
                divi.ProporcionRem = dividendos.getRemanente().getProporcionRem();
            }catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear el Dividendos | " + e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return divi;
        }
    }
}
