using AccesoDatos.src.Contratos.Certificados;
using AccesoDatos.src.Repositorios.Certificados;
using Common.src.Entidades.Certificados;
using Common.src.Model.Certificados;
using Common.src.Utilerias;
using Negocio.Contractos;
using Negocio.src.Mappers.Certificados;
using System;
using System.Collections.Generic;
using System.Data;

namespace Negocio.src.Contratos.Certificados
{
    /// <summary>
    /// Contract of CerService: the public operations its callers use through the interface.
    /// </summary>
    public interface ICerService
    {
        int add(CerModel value);
        bool delete(string Value);
        bool deleteAll();
        CerModel get(string id);
        IEnumerable<CerModel> getAll();
        bool update(CerModel value);
    }
}
