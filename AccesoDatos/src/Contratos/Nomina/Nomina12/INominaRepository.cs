/*
 * Combines ICRUD_CFDI, IFindListUUIDAndProcedencia, IFindListProcedencia and IAddAsync for the
 * Nomina entity and adds findAllProcedenciaFull, with orderBy defaulting to "ASC".
 */
using AccesoDatos.Entities.Nomina.Nomina12;
using Common.src.Contratos.CRUD;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD.Find;
using Common.src.Model.Parametros;
using System.Collections.Generic;

namespace AccesoDatos.Contratos.Nomina.Nomina12
{
    /// <summary>
    /// The entity is written in full because, inside this namespace, a bare Nomina would resolve to
    /// the namespace AccesoDatos.Contratos.Nomina.
    /// </summary>
    public interface INominaRepository :
        ICRUD_CFDI<Entities.Nomina.Nomina12.Nomina>,
        IFindListUUIDAndProcedencia<Entities.Nomina.Nomina12.Nomina>,
        IFindListProcedencia<Entities.Nomina.Nomina12.Nomina>,
        IAddAsync<Entities.Nomina.Nomina12.Nomina>
    {
        IEnumerable<Entities.Nomina.Nomina12.Nomina> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC");
    }
}
