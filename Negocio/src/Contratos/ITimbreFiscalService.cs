/*
 * Declares the service for fiscal stamp records, with the shared temp-table CRUD, origin-scoped
 * deletes, single-model lookup by uuid and origin, origin filtering and async insert.
 */
using Common.src.Contractos.CRUD;
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades;
using Common.src.Model;
using System.Collections.Generic;

namespace Negocio.src.Contratos
{
    public interface ITimbreFiscalService
           : IMasterService_CFDI<TimbreFiscal, TimbreFiscalModel>
           , IMasterServiceTemp<TimbreFiscal, TimbreFiscalModel>
           , IGetUUIDTipoProcedencia<TimbreFiscalModel> //Este metodo se utiliza para el adaptador
           , CRUD.Find.IGetListWhereProcedencia<TimbreFiscalModel>
           , IAddAsync<TimbreFiscal> //Add: devuelve el Id con InserID
    {
        /// <summary>
        /// Picks one stamp from the supplied collection by uuid and origin.
        /// </summary>
        TimbreFiscalModel getListWhereFirstOrDefault(IEnumerable<TimbreFiscalModel> ListaTimbreFiscal, string uuid, string TipoProcedencia);

        IEnumerable<TimbreFiscalModel> getAllProcedenciaCFDIFull(string procedencia, Common.src.Model.Parametros.ParametrosBusquedaSQL ParametrosBusquedaSQL);
    }
}
