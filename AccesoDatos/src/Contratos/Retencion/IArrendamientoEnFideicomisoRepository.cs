/*
 * Declares the ArrendamientoEnFideicomiso repository by combining CFDI-specific and generic CRUD,
 * a first-match lookup by UUID and procedencia, a procedencia list lookup and async add. It also
 * adds a parameterised procedencia search.
 */
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.Entidades.Retenciones;
using Common.src.Model.Parametros;
using System.Collections.Generic;

namespace AccesoDatos.src.Contratos.Retencion
{
    public interface IArrendamientoEnFideicomisoRepository : ICRUD_CFDI<ArrendamientoEnFideicomiso>, ICRUD<ArrendamientoEnFideicomiso>, IFindFirstUUIDAndProcedencia<ArrendamientoEnFideicomiso>, IFindListProcedencia<ArrendamientoEnFideicomiso>, IAddAsync<ArrendamientoEnFideicomiso>
    {
        /// <summary>
        /// orderBy falls back to "ASC" when callers omit it.
        /// </summary>
        IEnumerable<ArrendamientoEnFideicomiso> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC");
    }
}
