/*
 * Defines a class whose only member is an empty parameterless constructor.
 */
namespace Negocio.src.Agregados.CFDI.Pagos20Adapter
{
    public class LoadPagoImpuestosP
    {
        public LoadPagoImpuestosP()
        {

        }
    }
}
