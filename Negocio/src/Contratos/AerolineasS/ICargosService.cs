/*
 * Lists what callers can do with cargo records: add and addAsync accept the Cargo entity and
 * return an int, while get, getAll, getAllProcedenciaCFDI, getListByUUIDAndProcedenciaCFDI and
 * update work with CargosModel, so data is written as one type and read back as another.
 */
using AccesoDatos.src.Contratos.AerolineasR;
using AccesoDatos.src.Repositorios.AerolineasRepo;
using Common.src.Entidades.AerolineasE;
using Common.src.Model.AerolineasM;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Negocio.src.Mapping.CFDIApi.AerolineaE;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Contratos.AerolineasS
{
    /// <summary>
    /// Contract of CargosService: the public operations its callers use through the interface.
    /// </summary>
    public interface ICargosService
    {
        int add(Cargo value);
        Task<int> addAsync(Cargo value);
        bool delete(string uuid, string procedencia);
        bool delete(string uuid);
        bool deleteAll();
        bool deleteByProcedencia(string procedencia);
        CargosModel get(string id);
        IEnumerable<CargosModel> getAll();
        IEnumerable<CargosModel> getAllProcedenciaCFDI(string procedencia);
        /// <summary>
        /// Returns a single CargosModel for the uuid and procedencia pair.
        /// </summary>
        CargosModel getListByUUIDAndProcedenciaCFDI(string uuid, string procedencia);
        bool update(CargosModel value);
    }
}
