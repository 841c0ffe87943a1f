/*
 * Copies the InteresesHipotecarios complement's credit, balance, interest totals and contract
 * number into a model. Reads run in order inside one try, so the first failure is logged and
 * leaves the remaining fields at their defaults.
 */
using Common.src.Model.Retencion;
using System;

namespace VersionImpresaPDF.src.Mappers.Retenciones
{
    public class InteresesHipotecariosExtension
    {
        public static InteresesHipotecariosModel MapingCFDIToModel(CFDI.src.Complementos.InteresesHipotecarios.InteresesHipotecarios intereses)
        {
            InteresesHipotecariosModel ihm = new InteresesHipotecariosModel();
            try
            {
                // Only Version and CreditoDeInstFinanc use null-conditional reads. A null input
                // reaches getSaldoInsoluto and throws, so every other field stays unset.
                ihm.Version = intereses?.getVersion();
                ihm.CreditoDeInstFinanc = intereses?.getCreditoDeInstFinanc();
                ihm.SaldoInsoluto = intereses.getSaldoInsoluto();
                ihm.PropDeducDelCredit = intereses.getPropDeducDelCredit();
                ihm.MontTotIntNominalesDev = intereses.getMontTotIntNominalesDev();
                ihm.MontTotIntNominalesDevYPag = intereses.getMontTotIntNominalesDevYPag();
                ihm.MontTotIntRealPagDeduc = intereses.getMontTotIntRealPagDeduc();
                ihm.NumContrato = intereses.getNumContrato();
                // Procedencia and UUID get empty strings only when the full copy succeeds.
                ihm.Procedencia = "";
                ihm.UUID = "";
            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear los InteresesHipotecarios | " + e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return ihm;
        }
    }
}
