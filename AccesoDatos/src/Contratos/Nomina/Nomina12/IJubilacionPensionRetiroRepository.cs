/*
 * Combines ICRUD_CFDI, IFindFirstUUIDRelacionAndUUIDAndProcedencia and IAddAsync for
 * JubilacionPensionRetiro and adds findAllProcedenciaFull, which takes a procedencia plus
 * ParametrosBusquedaSQL and uses "ASC" for orderBy when the caller omits it.
 */
using AccesoDatos.Entities.Nomina.Nomina12;
using Common.src.Contratos.CRUD;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD.Find;
using Common.src.Model.Parametros;
using System.Collections.Generic;

namespace AccesoDatos.Contratos.Nomina.Nomina12
{
    public interface IJubilacionPensionRetiroRepository :
        ICRUD_CFDI<JubilacionPensionRetiro>,
        IFindFirstUUIDRelacionAndUUIDAndProcedencia<JubilacionPensionRetiro>,        
        IAddAsync<JubilacionPensionRetiro>
    {
        IEnumerable<JubilacionPensionRetiro> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC");
    }
}
