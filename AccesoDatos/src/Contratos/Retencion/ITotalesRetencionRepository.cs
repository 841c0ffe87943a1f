/*
 * Declares the TotalesRetencion repository contract: CFDI and generic CRUD, first-match lookup by
 * UUID and procedencia, procedencia listing, async add, and a parameterised procedencia search.
 */
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.Entidades.Retenciones;
using Common.src.Model.Parametros;
using System.Collections.Generic;

namespace AccesoDatos.src.Contratos.Retencion
{
    public interface ITotalesRetencionRepository : ICRUD_CFDI<TotalesRetencion>, ICRUD<TotalesRetencion>, IFindFirstUUIDAndProcedencia<TotalesRetencion>, IFindListProcedencia<TotalesRetencion>, IAddAsync<TotalesRetencion>
    {
        IEnumerable<TotalesRetencion> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC");
    }
}
