/*
 * Declares the service for CFDIRelacionados blocks, built on the shared temp-table CRUD with
 * origin-scoped deletes, a single-record lookup by uuid and origin, origin filtering and async
 * insert.
 */
using Common.src.Entidades;
using Common.src.Model;
using Common.src.Contractos.CRUD;
using Common.src.Contractos.CRUD.Add;
using System.Collections.Generic;
using Common.src.Enum;

namespace Negocio.src.Contratos
{
    public interface ICFDIRelacionadosService
           : IMasterService_CFDI<CFDIRelacionados, CFDIRelacionadosModel>
           , IMasterServiceTemp<CFDIRelacionados, CFDIRelacionadosModel>
           ,  IGetUUIDTipoProcedencia<CFDIRelacionadosModel> //Este metodo se utiliza para el adaptador
           ,  CRUD.Find.IGetListWhereProcedencia<CFDIRelacionadosModel>
           , IAddAsync<CFDIRelacionados> //Add: devuelve el Id con InserID
    {
        /// <summary>
        /// Takes the parent comprobantes and an origin given as the TipoProcedencia enum, not the
        /// string the other lookups here use.
        /// </summary>
        IEnumerable<CFDIRelacionadosModel> getAllWhereListUUIDAndTipoProcedencia(IEnumerable<ComprobanteModel> comprobanteModel, Common.src.Enum.TipoProcedencia tipoProcedencia);
        IEnumerable<CFDIRelacionadosModel> getAllProcedenciaCFDIFull(string procedencia, Common.src.Model.Parametros.ParametrosBusquedaSQL ParametrosBusquedaSQL);
    }
}
