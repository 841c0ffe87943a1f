/*
 * Declares operations for ComercioEmisores entities, which enter through add or addAsync returning
 * int and Task<int>, and for ComercioEmisorModel, which get, getAll and getAllProcedenciaCFDI
 * return and update accepts; the four delete methods return bool and are keyed by uuid,
 * procedencia, both or none.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.ComponentModel.DataAnnotations;
using Common.src.Entidades.Comercio_Exterior;
using Common.src.Model.Configuraciones;
using Common.src.Model.Comercio_Exterior;
using Common.src.Utilerias;
using Negocio.src.Mapping.CFDIApi.Comercio_Exterior;
using AccesoDatos.src.Contratos.Comercio_Exterior;
using AccesoDatos.src.Repositorios.Comercio_Exterior;

namespace Negocio.src.Contratos.Comercio_Exterior
{
    /// <summary>
    /// Contract of ComercioEmisorService: the public operations its callers use through the interface.
    /// </summary>
    public interface IComercioEmisorService
    {
        int add(ComercioEmisores value);
        Task<int> addAsync(ComercioEmisores value);
        bool delete(string uuid, string procedencia);
        bool delete(string uuid);
        bool deleteAll();
        bool deleteByProcedencia(string procedencia);
        ComercioEmisorModel get(string uuid);
        IEnumerable<ComercioEmisorModel> getAll();
        IEnumerable<ComercioEmisorModel> getAllProcedenciaCFDI(string procedencia);
        /// <summary>
        /// Takes the model type, not the ComercioEmisores entity that add accepts.
        /// </summary>
        bool update(ComercioEmisorModel value);
    }
}
