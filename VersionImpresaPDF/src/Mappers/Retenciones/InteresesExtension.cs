using Common.src.Model.Retencion;
using System;

namespace VersionImpresaPDF.src.Mappers.Retenciones
{
    public class InteresesExtension
    {
        /// <summary>
        /// Maps the interest complement. The first four fields tolerate a null argument, but the
        /// nominal interest read then throws and stops the mapping.
        /// </summary>
        public static InteresModel MapingCFDIToModel(CFDI.src.Complementos.Intereses.Intereses intereses)
        {
            InteresModel pres = new InteresModel();
            try
            {
                pres.Version = intereses?.getVersion();
                pres.SistFinanciero = intereses?.getSistFinanciero();
                pres.RetiroAORESRetInt = intereses?.getRetiroAORESRetInt();
                pres.OperFinancDerivad = intereses?.getOperFinancDerivad();
                pres.MontIntNominal = intereses.getMontIntNominal();
                pres.MontIntReal = intereses.getMontIntReal();
                pres.Perdida = intereses.getPerdida();
                // Procedencia and UUID are left empty here. This mapper has no origin or UUID to
                // assign.
                pres.Procedencia = "";
                pres.UUID = "";
            }catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear los Intereses | " + e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return pres;
        }
    }
}
