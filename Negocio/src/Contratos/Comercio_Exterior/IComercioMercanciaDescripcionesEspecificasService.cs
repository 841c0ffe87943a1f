/*
 * Declares operations for ComercioMercanciaDesripcionesEspecificas entities and their
 * ComercioMercanciaDescripcionesEspecifcasModel form: add and addAsync accept the entity and
 * return int or Task<int>, get, getAll, getAllProcedenciaCFDI and update use the model, and four
 * deletions returning bool are keyed by uuid with procedencia, uuid alone, procedencia alone, or
 * nothing.
 */
using AccesoDatos.src.Contratos.Comercio_Exterior;
using AccesoDatos.src.Repositorios.Comercio_Exterior;
using Common.src.Entidades.Comercio_Exterior;
using Common.src.Model.Comercio_Exterior;
using Common.src.Model.Configuraciones;
using Negocio.src.Contratos;
using Negocio.src.Contratos.CRUD.Find;
using Negocio.src.Mapping.CFDIApi.Comercio_Exterior;
using System;
using System.Collections.Generic;
using Common.src.Contractos.CRUD.Add;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Contratos.Comercio_Exterior
{
    /// <summary>
    /// Contract of ComercioMercanciaDescripcionesEspecificasService: the public operations its callers use through the interface.
    /// </summary>
    public interface IComercioMercanciaDescripcionesEspecificasService
    {
        int add(ComercioMercanciaDesripcionesEspecificas value);
        Task<int> addAsync(ComercioMercanciaDesripcionesEspecificas value);
        bool delete(string uuid, string procedencia);
        bool delete(string uuid);
        bool deleteAll();
        bool deleteByProcedencia(string procedencia);
        ComercioMercanciaDescripcionesEspecifcasModel get(string uuid);
        /// <summary>
        /// Returns every model as an IEnumerable, with no filter argument.
        /// </summary>
        IEnumerable<ComercioMercanciaDescripcionesEspecifcasModel> getAll();
        IEnumerable<ComercioMercanciaDescripcionesEspecifcasModel> getAllProcedenciaCFDI(string procedencia);
        /// <summary>
        /// Takes the model, not the entity type that add and addAsync accept.
        /// </summary>
        bool update(ComercioMercanciaDescripcionesEspecifcasModel value);
    }
}
