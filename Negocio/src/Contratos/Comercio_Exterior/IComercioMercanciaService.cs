/*
 * Declares operations for ComercioMercancia records: the entity is passed to add or addAsync,
 * which yield int and Task<int>, while ComercioMercanciaModel is returned by get, getAll and
 * getAllProcedenciaCFDI and accepted by update; the four bool deletes differ only in whether they
 * take uuid, procedencia, both or neither.
 */
using AccesoDatos.src.Contratos.Comercio_Exterior;
using AccesoDatos.src.Repositorios.Comercio_Exterior;
using Common.src.Entidades.Comercio_Exterior;
using Common.src.Model;
using Common.src.Model.Comercio_Exterior;
using Common.src.Model.Configuraciones;
using Negocio.src.Mapping.CFDIApi.Comercio_Exterior;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Contratos.Comercio_Exterior
{
    /// <summary>
    /// Contract of ComercioMercanciaService: the public operations its callers use through the interface.
    /// </summary>
    public interface IComercioMercanciaService
    {
        int add(ComercioMercancia value);
        Task<int> addAsync(ComercioMercancia value);
        bool delete(string uuid, string procedencia);
        bool delete(string uuid);
        bool deleteAll();
        bool deleteByProcedencia(string procedencia);
        ComercioMercanciaModel get(string uuid);
        IEnumerable<ComercioMercanciaModel> getAll();
        IEnumerable<ComercioMercanciaModel> getAllProcedenciaCFDI(string procedencia);
        bool update(ComercioMercanciaModel value);
    }
}
