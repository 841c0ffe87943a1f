/*
 * Provides ImpuestosLocales with ICRUD_CFDI and IAddAsync, plus a single procedencia listing
 * taking ParametrosBusquedaSQL and an orderBy that defaults to "ASC".
 */
using Common.src.Contratos.CRUD;
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades.ImpuestosLocales;
using Common.src.Model.Parametros;
using System.Collections.Generic;

namespace AccesoDatos.src.Contratos.Impuestos_locales
{
    public interface IImpuestosLocalRepository:
        ICRUD_CFDI<ImpuestosLocales>,
        IAddAsync<ImpuestosLocales>
    {
        IEnumerable<ImpuestosLocales> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC");
    }
}
