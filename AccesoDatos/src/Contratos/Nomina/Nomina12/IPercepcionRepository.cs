/*
 * Declares data access for Percepcion rows with the shared CFDI CRUD, listings by UUID relation
 * and by procedencia, and async insert. It adds a plain and a clave-aware parameterised search.
 */
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using AccesoDatos.Entities.Nomina.Nomina12;
using Common.src.Model.Parametros;
using System.Collections.Generic;

namespace AccesoDatos.Contratos.Nomina.Nomina12
{
    public interface IPercepcionRepository :
        ICRUD_CFDI<Percepcion>,
        IFindListUUIDRelacionAndProcedencia<Percepcion>,
        IFindListProcedencia<Percepcion>,
        IAddAsync<Percepcion>

    {

        IEnumerable<Percepcion> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC");
        
        /// <summary>
        /// Here claveNomina is a required bool placed before orderBy, unlike the optional trailing
        /// isClaveSAT flag in IOtrosPagoRepository.
        /// </summary>
        IEnumerable<Percepcion> findAllProcedenciaClaveFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, bool claveNomina, string orderBy = "ASC");

    }
}
