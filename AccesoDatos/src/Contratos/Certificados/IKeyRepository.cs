using Common.src.Entidades.Certificados;
using System.Collections.Generic;

namespace AccesoDatos.src.Contratos.Certificados
{
    /// <summary>
    /// Operations of KeyRepository.
    /// </summary>
    public interface IKeyRepository
    {
        int add(Key value);
        bool delete(string IdFirma);
        bool deleteAll();
        IEnumerable<Key> findAll();
        Key findOne(string IdFirma);
        bool update(Key instance);
    }
}
