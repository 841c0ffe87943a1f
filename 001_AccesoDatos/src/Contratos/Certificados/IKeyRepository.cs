using AccesoDatos.Utilerias;
using Common.Loggin;
using Common.src.Entidades.Certificados;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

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
