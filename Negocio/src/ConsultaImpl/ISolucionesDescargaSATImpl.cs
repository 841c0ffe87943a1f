/*
 * Declares a single consultar operation that takes no arguments and returns nothing.
 */
namespace Negocio.src.ConsultaImpl
{
    public interface ISolucionesDescargaSATImpl
    {
        void consultar();
    }
}
