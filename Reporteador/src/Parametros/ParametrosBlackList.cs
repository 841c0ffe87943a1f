/*
 * Wraps one BlackContribuyentesModel so it can be collected in
 * ParametrosReporteBuilder.ParametrosBlackLists.
 */
using Common.src.Model.BlackList;
using Common.src.Model.Catalogos;

namespace Reporteador.src.Parametros
{
    public class ParametrosBlackList
    {
        public Common.src.Model.BlackList.BlackContribuyentesModel Contribuyentes { get; set; }
    }
}
