/*
 * Copies the Intereses complement's flags and amounts into a model. A failure is logged and the
 * partly filled model is returned.
 */
using Common.src.Model.Retencion;
using System;

namespace VersionImpresaPDF.src.Mappers.Retenciones
{
    public class InteresesExtension
    {
        public static InteresModel MapingCFDIToModel(CFDI.src.Complementos.Intereses.Intereses intereses)
        {
            InteresModel interesModel = new InteresModel();
            try
            {
                // The first four reads tolerate a null intereses and yield null, but
                // getMontIntNominal below dereferences it directly. Null input therefore ends with
                // those four fields null and the rest at their defaults.
                interesModel.Version = intereses?.getVersion();
                interesModel.SistFinanciero = intereses?.getSistFinanciero();
                interesModel.RetiroAORESRetInt = intereses?.getRetiroAORESRetInt();
                interesModel.OperFinancDerivad = intereses?.getOperFinancDerivad();
                interesModel.MontIntNominal = intereses.getMontIntNominal();
                interesModel.MontIntReal = intereses.getMontIntReal();
                interesModel.Perdida = intereses.getPerdida();
                // Procedencia and UUID are set to empty strings only when every read above
                // succeeded.
                interesModel.Procedencia = "";
                interesModel.UUID = "";
            }catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear los Intereses | " + e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return interesModel;
        }
    }
}
