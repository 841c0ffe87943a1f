/*
 * Combines ICRUD_CFDI, IFindFirstUUIDRelacionAndUUIDAndProcedencia, IFindListProcedencia and
 * IAddAsync for Deducciones and adds findAllProcedenciaFull, which takes a procedencia and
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
    public interface IDeduccionesRepository :
        ICRUD_CFDI<Deducciones>,
        IFindFirstUUIDRelacionAndUUIDAndProcedencia<Deducciones>,
        IFindListProcedencia<Deducciones>,
        IAddAsync<Deducciones>
    {
        IEnumerable<Deducciones> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC");
    }
}
