using Common.src.Entidades.Certificados;
using System;
using System.Collections.Generic;

namespace AccesoDatos.src.Contratos.Certificados
{
    /// <summary>
    /// Operations of CerRepository.
    /// </summary>
    public interface ICerRepository
    {
        int add(Cer value);
        bool delete(String IdFirma);
        bool deleteAll();
        IEnumerable<Cer> findAll();
        Cer findOne(String IdFirma);
        bool update(Cer instance);
    }
}
