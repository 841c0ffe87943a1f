/*
 * Combines ICRUD_CFDI, IFindFirstUUIDAndProcedencia, IFindListProcedencia and IAddAsync for
 * CFDIRelacionados and adds two queries that take ParametrosBusquedaSQL, one of them also narrowed
 * by procedencia.
 */
using Common.src.Contratos.CRUD;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD.Find;
using Common.src.Entidades;
using Common.src.Model.Parametros;
using System.Collections.Generic;

namespace AccesoDatos.Contratos
{
    public interface ICFDIRelacionadosRepository :
        ICRUD_CFDI<CFDIRelacionados>,
        IFindFirstUUIDAndProcedencia<CFDIRelacionados>,
        IFindListProcedencia<CFDIRelacionados>,
        IAddAsync<CFDIRelacionados>
    {
        /// <summary>
        /// orderBy is optional in both queries and is "ASC" when the caller omits it.
        /// </summary>
        IEnumerable<CFDIRelacionados> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC");

        IEnumerable<CFDIRelacionados> findAllFull(ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC");
    }
}
