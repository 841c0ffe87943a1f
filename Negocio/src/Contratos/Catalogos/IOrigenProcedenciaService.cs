/*
 * Delete and update by origin string, each reporting a bool; the update also takes
 * origenProcedenciaTodos.
 */
namespace Negocio.src.Contratos.Catalogos
{
    public interface IOrigenProcedenciaService
    {
        bool deleteByOrigenProcedencia(string origenProcedencia);

        bool updateByOrigenProcedencia(string origenProcedencia, string origenProcedenciaTodos);
    }
}
