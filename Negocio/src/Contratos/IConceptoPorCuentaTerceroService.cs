/*
 * Declares the operations on PorCuentaTercero records, in the same shape as the ACuentaTerceros
 * contract. add and addAsync take the PorCuentaTercero entity, reads and update work on
 * PorCuentaTerceroModel, and deletes go by UUID, by UUID with procedencia, by procedencia, or all.
 */
using System.Data;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using Common.src.Entidades;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Common.src.Model.ConceptoPorCuentaParte;
using Negocio.src.Mapping.CFDIApi;
using AccesoDatos.src.Contratos;
using AccesoDatos.src.Repositorios;

namespace Negocio.src.Contratos
{
    /// <summary>
    /// Contract of ConceptoPorCuentaTerceroService: the public operations its callers use through the interface.
    /// </summary>
    public interface IConceptoPorCuentaTerceroService
    {
        int add(PorCuentaTercero value);
        Task<int> addAsync(PorCuentaTercero value);
        bool delete(string uuid, string procedencia);
        bool delete(string uuid);
        bool deleteAll();
        bool deleteByProcedencia(string procedencia);
        PorCuentaTerceroModel get(string id);
        IEnumerable<PorCuentaTerceroModel> getAll();
        /// <summary>
        /// Lists every model of one procedencia; the lookup below narrows to one UUID as well and
        /// returns a single model.
        /// </summary>
        IEnumerable<PorCuentaTerceroModel> getAllProcedenciaCFDI(string procedencia);
        PorCuentaTerceroModel getListByUUIDAndProcedenciaCFDI(string uuid, string procedencia);
        bool update(PorCuentaTerceroModel value);
    }
}
