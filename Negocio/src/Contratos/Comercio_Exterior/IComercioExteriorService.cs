/*
 * Declares operations for ComercioExterior records: add and addAsync take the ComercioExterior
 * entity and return int and Task<int>, the four delete methods return bool, and get, getAll,
 * getAllProcedenciaCFDI and update use ComercioExteriorModel, so callers write one type and read
 * or update another.
 */
using AccesoDatos.src.Contratos.Comercio_Exterior;
using AccesoDatos.src.Repositorios.Comercio_Exterior;
using Common.src.Entidades.Comercio_Exterior;
using Common.src.Model.Comercio_Exterior;
using Common.src.Utilerias;
using Negocio.src.Contratos;
using Negocio.src.Contratos.CRUD.Find;
using Negocio.src.Mapping.CFDIApi.Comercio_Exterior;
using Common.src.Model.Configuraciones;
using System;
using System.Collections.Generic;
using Common.src.Contractos.CRUD.Add;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Contratos.Comercio_Exterior
{
    /// <summary>
    /// Contract of ComercioExteriorService: the public operations its callers use through the interface.
    /// </summary>
    public interface IComercioExteriorService
    {
        int add(ComercioExterior value);
        /// <summary>
        /// Returns Task&lt;int&gt; where add returns a plain int.
        /// </summary>
        Task<int> addAsync(ComercioExterior value);
        bool delete(string uuid, string procedencia);
        bool delete(string uuid);
        bool deleteAll();
        bool deleteByProcedencia(string procedencia);
        ComercioExteriorModel get(string uuid);
        IEnumerable<ComercioExteriorModel> getAll();
        IEnumerable<ComercioExteriorModel> getAllProcedenciaCFDI(string procedencia);
        bool update(ComercioExteriorModel value);
    }
}
