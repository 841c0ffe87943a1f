/*
 * Declares the service for transferred taxes, with the shared temp-table CRUD, origin-scoped
 * deletes, lookup by related uuid plus uuid and origin, and async insert. Unlike the comprobante,
 * emisor and concepto services, it lists no IGetListWhereProcedencia.
 */
using Common.src.Contractos.CRUD;
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades;
using Common.src.Model;
using System.Collections.Generic;

namespace Negocio.src.Contratos
{
    public interface IImpuestoTrasladadoService
              : IMasterService_CFDI<ImpuestosTrasladados, ImpuestosTrasladadosModel>
              ,IMasterServiceTemp<ImpuestosTrasladados, ImpuestosTrasladadosModel>
              , IGetListUUIDRelacionUUIDProcedencia<ImpuestosTrasladadosModel>
              , IAddAsync<ImpuestosTrasladados> //Add: devuelve el Id con InserID
    {
        /// <summary>
        /// "Tabla Temporal: Usada para el adaptador"
        /// </summary>
        IEnumerable<ImpuestosTrasladadosModel> getListWhereUUIDAndTipoProcedencia(IEnumerable<ImpuestosTrasladadosModel> impuestosTrasladados, string uuid, string TipoProcedencia);
    }
}
