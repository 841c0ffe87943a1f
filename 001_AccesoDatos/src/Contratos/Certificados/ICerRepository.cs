using AccesoDatos.Utilerias;
using Common.src.Entidades.Certificados;
using Common.src.Enum;
using Dapper;
using SqlKata.Execution;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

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
