/*
 * Combines ICRUD_CFDI, IFindFirstUUIDRelacionAndUUIDAndProcedencia and IAddAsync for
 * CompensacionSaldosFavor and adds findAllProcedenciaFull, which takes a procedencia plus
 * ParametrosBusquedaSQL and uses "ASC" for orderBy when the caller leaves it out.
 */
using AccesoDatos.Entities.Nomina.Nomina12;
using Common.src.Contratos.CRUD;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD.Find;
using Common.src.Model.Parametros;
using System.Collections.Generic;

namespace AccesoDatos.Contratos.Nomina.Nomina12
{
    public interface ICompensacionSaldosAFavorRepository :
        ICRUD_CFDI<CompensacionSaldosFavor>,
        IFindFirstUUIDRelacionAndUUIDAndProcedencia<CompensacionSaldosFavor>,        
        IAddAsync<CompensacionSaldosFavor>
    {
        IEnumerable<CompensacionSaldosFavor> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC");
    }
}
