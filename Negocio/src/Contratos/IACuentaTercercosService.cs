/*
 * Declares the operations on ACuentaTerceros records. add and addAsync take the ACuentaTerceros
 * entity, while get, the lists and update work on ACuentaTercerosModel. Records are removed by
 * UUID, by UUID with procedencia, by procedencia, or all at once.
 */
using Common.src.Contractos.CRUD.Add;
using Negocio.src.Mapping.CFDIApi;
using System.Collections.Generic;
using System.Data;
using Common.src.Entidades;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using AccesoDatos.src.Repositorios;
using AccesoDatos.src.Contratos;
using Common.src.Utilerias;
using System.Threading.Tasks;

namespace Negocio.src.Contratos
{
    /// <summary>
    /// Contract of ACuentaTercercosService: the public operations its callers use through the interface.
    /// </summary>
    public interface IACuentaTercercosService
    {
        int add(ACuentaTerceros value);
        Task<int> addAsync(ACuentaTerceros value);
        bool delete(string uuid, string procedencia);
        bool delete(string uuid);
        bool deleteAll();
        bool deleteByProcedencia(string procedencia);
        ACuentaTercerosModel get(string id);
        IEnumerable<ACuentaTercerosModel> getAll();
        IEnumerable<ACuentaTercerosModel> getAllProcedenciaCFDI(string procedencia);
        /// <summary>
        /// Despite its name, this returns a single model for the UUID and procedencia pair, not a
        /// sequence.
        /// </summary>
        ACuentaTercerosModel getListByUUIDAndProcedenciaCFDI(string uuid, string procedencia);
        bool update(ACuentaTercerosModel value);
    }
}
