/*
 * Covers OtroCargo records with the same shape: both add methods take the OtroCargo entity and
 * return an int, every delete variant and update return a bool, and the reading methods hand back
 * OtrosCargosModel, either one at a time or as an IEnumerable.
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
    /// Contract of OtrosCargosService: the public operations its callers use through the interface.
    /// </summary>
    public interface IOtrosCargosService
    {
        int add(OtroCargo value);
        Task<int> addAsync(OtroCargo value);
        /// <summary>
        /// Calling delete with one or two strings picks between this overload and the uuid-only
        /// one.
        /// </summary>
        bool delete(string uuid, string procedencia);
        bool delete(string uuid);
        bool deleteAll();
        bool deleteByProcedencia(string procedencia);
        OtrosCargosModel get(string id);
        IEnumerable<OtrosCargosModel> getAll();
        IEnumerable<OtrosCargosModel> getAllProcedenciaCFDI(string procedencia);
        OtrosCargosModel getListByUUIDAndProcedenciaCFDI(string uuid, string procedencia);
        bool update(OtrosCargosModel value);
    }
}
