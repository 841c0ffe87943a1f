/*
 * Combines ICRUD_CFDI, IFindFirstUUIDRelacionAndUUIDAndProcedencia, IFindListProcedencia and
 * IAddAsync for Empleado and adds findAllProcedenciaFull, which takes a procedencia and
 * ParametrosBusquedaSQL, with orderBy defaulting to "ASC".
 */
using AccesoDatos.Entities.Nomina.Nomina12;
using Common.src.Contratos.CRUD;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD.Find;
using Common.src.Model.Parametros;
using System.Collections.Generic;

namespace AccesoDatos.Contratos.Nomina.Nomina12
{
    public interface INominaEmpleadoRepository :
        ICRUD_CFDI<Empleado>,
        IFindFirstUUIDRelacionAndUUIDAndProcedencia<Empleado>,
        IFindListProcedencia<Empleado>,
        IAddAsync<Empleado>
    {
        IEnumerable<Empleado> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC");
    }
}
