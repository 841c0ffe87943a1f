/*
 * Declares the TotalesRetencionImpuestoRetenido repository contract by combining CFDI and generic
 * CRUD, UUID-and-procedencia lookup, procedencia listing and async add.
 */
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.Entidades.Retenciones;
using Common.src.Model.Parametros;
using System.Collections.Generic;

namespace AccesoDatos.src.Contratos.Retencion
{
    public interface ITotalesRetencionImpuestoRetenidoRepository : ICRUD_CFDI<TotalesRetencionImpuestoRetenido>, ICRUD<TotalesRetencionImpuestoRetenido>, IFindFirstUUIDAndProcedencia<TotalesRetencionImpuestoRetenido>, IFindListProcedencia<TotalesRetencionImpuestoRetenido>, IAddAsync<TotalesRetencionImpuestoRetenido>
    {
        /// <summary>
        /// This adds a procedencia search filtered by ParametrosBusquedaSQL; orderBy defaults to
        /// "ASC".
        /// </summary>
        IEnumerable<TotalesRetencionImpuestoRetenido> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC");
    }
}
