/*
 * Declares the Enajenacion repository contract: CFDI and generic CRUD, first-match lookup by UUID
 * and procedencia, procedencia listing, async add, and a procedencia search taking
 * ParametrosBusquedaSQL.
 */
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.Entidades.Retenciones;
using Common.src.Model.Parametros;
using System.Collections.Generic;

namespace AccesoDatos.src.Contratos.Retencion
{
    public interface IEnajenacionRepositoy : ICRUD_CFDI<Enajenacion>, ICRUD<Enajenacion>, IFindFirstUUIDAndProcedencia<Enajenacion>, IFindListProcedencia<Enajenacion>, IAddAsync<Enajenacion>
    {
        IEnumerable<Enajenacion> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC");
    }
}
