/*
 * Declares the service for fiscal-legend blocks, with the shared temp-table CRUD, origin-scoped
 * deletes, single-model lookup by uuid and origin, origin filtering and async insert.
 */
using Common.src.Contractos.CRUD;
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades;
using Common.src.Model;
using System.Collections.Generic;

namespace Negocio.src.Contratos
{
    public interface ILeyendasFiscalesService
           : IMasterService_CFDI<LeyendasFiscales, LeyendasFiscalesModel>
           , IMasterServiceTemp<LeyendasFiscales, LeyendasFiscalesModel>
           , IGetUUIDTipoProcedencia<LeyendasFiscalesModel> //Este metodo se utiliza para el adaptador
           , CRUD.Find.IGetListWhereProcedencia<LeyendasFiscalesModel>
           , IAddAsync<LeyendasFiscales> //Add: devuelve el Id con InserID
    {
        /// <summary>
        /// Picks one block from the supplied collection by uuid and origin.
        /// </summary>
        LeyendasFiscalesModel getListWhereFirstOrDefault(IEnumerable<LeyendasFiscalesModel> ListaLeyenda,string uuid, string TipoProcedencia);
    }
}
