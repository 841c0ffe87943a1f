/*
 * Declares the service for related-CFDI rows: the shared temp-table CRUD, deletes by uuid and
 * origin, lookup by related uuid plus own uuid and origin, origin filtering and async insert, plus
 * three list queries.
 */
using Common.src.Entidades;
using Common.src.Model;
using Common.src.Contractos.CRUD.Add;
using System.Collections.Generic;

namespace Negocio.src.Contratos
{
    public interface ICFDIRelacionadoService :
             IMasterService_CFDI<CFDIRelacionado, CFDIRelacionadoModel>
             , IMasterServiceTemp<CFDIRelacionado, CFDIRelacionadoModel>
             , IGetListUUIDRelacionUUIDProcedencia<CFDIRelacionadoModel>
              , CRUD.Find.IGetListWhereProcedencia<CFDIRelacionadoModel>
             , IAddAsync<CFDIRelacionado> //Add: devuelve el Id con InserID
    {
        List<CFDIRelacionadoModel> getListWhereUUIDAndIdProcedenciaAndTipoProcedencia(IEnumerable<CFDIRelacionadoModel> cfdiRelacionado, string uuid, string idCFDIRelacionados, string TipoProcedencia);
        /// <summary>
        /// Variant of the call above that takes no TipoProcedencia argument, only the collection,
        /// uuid and idCFDIRelacionados.
        /// </summary>
        List<CFDIRelacionadoModel> getListWhereUUIDAndIdProcedenciaSinTipoProcedencia(IEnumerable<CFDIRelacionadoModel> cfdiRelacionado, string uuid, string idCFDIRelacionados);
        List<CFDIRelacionadoModel> getListWhereUUIDAndTipoProcedencia(string uuid, string TipoProcedencia);
    }
}
