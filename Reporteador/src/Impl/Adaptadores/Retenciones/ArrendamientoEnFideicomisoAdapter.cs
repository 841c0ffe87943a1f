/*
 * Holds the trust leasing complements of one search, so report code can fetch the one for a
 * receipt without a query per receipt. The constructor fixes the procedencia text and the search
 * parameters. loadAll fetches the full set from the service once, both extraer methods search that
 * set by uuid, and Dispose drops it. Lookups run before loadAll or after Dispose see no list.
 */
using Common.src.Model.Configuraciones;
using Common.src.Model.Retencion;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Common.src.Enum;
using Negocio.src.Contratos.Retencion;
using Negocio.src.Servicio.Retencion;

namespace Reporteador.src.Impl.Adaptadores.Retenciones
{
    /// <summary>
    /// Adapter for the trust leasing (arrendamiento en fideicomiso) complement of the withholding CFDIs, like PremiosAdapter: loadAll, then
    /// lookups by receipt identifier, then Dispose.
    /// </summary>
    public class ArrendamientoEnFideicomisoAdapter
    {
        private readonly IArrendamientoEnFideicomisoService _service;
        private String _tipoProcedencia;
        private Common.src.Model.Parametros.ParametrosBusquedaSQL _parametrosBusquedaSQL;
        /// <summary>
        /// Null until loadAll runs, and null again after Dispose.
        /// </summary>
        private IEnumerable<ArrendamientoEnFideicomisoModel> _lista = null;

        public ArrendamientoEnFideicomisoAdapter(
            IDbConnection connection,
            Configuracion configuracion,
            TipoProcedencia tipoProcedencia,
            Common.src.Model.Parametros.ParametrosBusquedaSQL parametrosBusquedaSQL,
            IArrendamientoEnFideicomisoService service = null)
        {
            // Procedencia is turned into its numeric string once here and reused by every load and
            // lookup.
            _tipoProcedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(tipoProcedencia);
            _parametrosBusquedaSQL = parametrosBusquedaSQL;
            // A service can be passed in; otherwise one is built over the given connection and
            // configuration.
            _service = service ?? new ArrendamientoEnFideicomisoService(connection, configuracion);
        }

        public void loadAll()
        {
            _lista = _service.getAllProcedenciaCFDIFull(_tipoProcedencia, _parametrosBusquedaSQL);
        }

        public ArrendamientoEnFideicomisoModel extraerQuick(String uuid)
        {
            return _service.getListWhereFirstOrDefault(_lista, uuid, _tipoProcedencia);
        }

        public ArrendamientoEnFideicomisoModel extraerSlow(String uuid)
        {
            ArrendamientoEnFideicomisoModel resultado = null;
            // extraerSlow answers null itself when nothing is loaded, while extraerQuick passes
            // the list to the service as it is.
            if (_lista != null)
            {
                resultado = _service.getListWhereFirstOrDefault(_lista, uuid, _tipoProcedencia);
            }
            return resultado;
        }

        public void Dispose()
        {
            _lista = null;
        }
    }
}
