/*
 * Stores ImpuestosRetenidosLocales through ICRUD_CFDI and IAddAsync. It adds one listing by
 * procedencia and ParametrosBusquedaSQL, whose orderBy defaults to "ASC" when omitted.
 */
using Common.src.Contratos.CRUD;
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades.ImpuestosLocales;
using Common.src.Model.Parametros;
using System.Collections.Generic;

namespace AccesoDatos.src.Contratos.Impuestos_locales
{
    public interface IImpuestoLocalRetenidoRepository :
        ICRUD_CFDI<ImpuestosRetenidosLocales>,
        IAddAsync<ImpuestosRetenidosLocales>
    {
        IEnumerable<ImpuestosRetenidosLocales> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC");

    }
}
