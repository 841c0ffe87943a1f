/*
 * Declares the Dividendo repository contract, joining CFDI and generic CRUD, UUID-and-procedencia
 * lookup, procedencia listing and async add with a parameterised procedencia search.
 */
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.Entidades.Retenciones;
using Common.src.Model.Parametros;
using System.Collections.Generic;

namespace AccesoDatos.src.Contratos.Retencion
{
    public interface IDividendoRepository : ICRUD_CFDI<Dividendo>, ICRUD<Dividendo>, IFindFirstUUIDAndProcedencia<Dividendo>, IFindListProcedencia<Dividendo>, IAddAsync<Dividendo>
    {
        IEnumerable<Dividendo> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC");
    }
}
