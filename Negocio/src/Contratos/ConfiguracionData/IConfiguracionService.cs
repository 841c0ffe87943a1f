/*
 * Single operation that saves a Configuracion and returns nothing.
 */
using Common.src.Model.Configuraciones;
using Negocio.Contractos;

namespace Negocio.src.Contratos.ConfiguracionData
{
    public interface IConfiguracionService
    {
        void save(Configuracion configuracion);
    }

}
