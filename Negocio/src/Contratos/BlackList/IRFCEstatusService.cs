/*
 * consultar returns nothing, so the parameterless isRFCEstatus and isLCO can only report state
 * held by the implementation.
 */
using Common.src.Model.BlackList;

namespace Negocio.src.Contratos.BlackList
{
    public interface IRFCEstatusService
    {
        void consultar(ParametrosBlackListModel parametros);

        bool isRFCEstatus();

        bool isLCO();
    }
}
