using System;
using System.Collections.Generic;
using System.Data;
using AccesoDatos.src.Contratos.Certificados;
using AccesoDatos.src.Repositorios.Certificados;
using Common.src.Entidades.Certificados;
using Common.src.Model.Certificados;
using Common.src.Utilerias;
using Negocio.Contractos;
using Negocio.src.Mappers.Certificados;

namespace Negocio.src.Contratos.Certificados
{
    /// <summary>
    /// Contract of KeyService: the public operations its callers use through the interface.
    /// </summary>
    public interface IKeyService
    {
        int add(KeyModel value);
        bool delete(string Value);
        bool deleteAll();
        KeyModel get(string id);
        IEnumerable<KeyModel> getAll();
        bool update(KeyModel value);
    }
}
