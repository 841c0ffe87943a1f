/*
 * Declares the CompensacionSaldosFavor contract for Nomina12: the CFDI, temp, uuid-relation and
 * async-add interfaces plus one listing by procedencia.
 */
using Common.src.Contractos.CRUD.Add;
using Common.src.Model.Nomina._1_2;
using Negocio.src.Contratos.CRUD;

using System.Collections.Generic;
using AccesoDatos.Entities.Nomina.Nomina12;
using Common.src.Model.Parametros;

namespace Negocio.src.Contratos.Nomina.Nomina12
{
    public interface ICompensacionSaldosAFavorService :
        IMasterService_CFDI<CompensacionSaldosFavor,
        CompensacionSaldosFavorModel>,
        IMasterServiceTemp<CompensacionSaldosFavor,
        CompensacionSaldosFavorModel>, IGetUUIDRelacionUUIDProcedencia<CompensacionSaldosFavorModel>,
        IAddAsync<CompensacionSaldosFavor>
    {
        /// <summary>
        /// Procedencia is a plain string here, passed next to the ParametrosBusquedaSQL filter.
        /// </summary>
        IEnumerable<CompensacionSaldosFavorModel> getAllProcedenciaCFDIFull(string procedencia, ParametrosBusquedaSQL ParametrosBusquedaSQL);
    }
}
