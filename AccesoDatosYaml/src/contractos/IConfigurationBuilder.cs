using Common.src.Model.Configuraciones;

namespace Common.src.contractos
{
    /// <summary>
    /// Stores a configuration under a key.
    /// </summary>
    public interface IConfigurationBuilder
    {
        void Add(string clave, Configuracion configuracion);
    }
}
