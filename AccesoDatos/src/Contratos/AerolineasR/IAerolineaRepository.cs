/*
 * Declares data access for Aerolinea rows tied to a CFDI. It joins the shared CFDI CRUD, lookup by
 * UUID and procedencia, procedencia listing and async insert contracts, and adds one parameterised
 * listing.
 */
using Common.src.Contratos.CRUD;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD.Find;
using Common.src.Entidades.AerolineasE;
using Common.src.Model.Parametros;
using System.Collections.Generic;

namespace AccesoDatos.src.Contratos.AerolineasR
{
    /// <summary>
    /// Aerolineas del CFDI 
    /// </summary>
    public interface IAerolineaRepository :
        ICRUD_CFDI<Aerolinea>,
        IFindFirstUUIDAndProcedencia<Aerolinea>,
        IFindListProcedencia<Aerolinea>,
        IAddAsync<Aerolinea>      
    {
        /// <summary>
        /// Takes a procedencia plus a ParametrosBusquedaSQL set, and orderBy falls back to "ASC"
        /// when the caller omits it.
        /// </summary>
        IEnumerable<Aerolinea> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC");
    }
}
