/*
 * Looks up the withholding totals of a UUID for one source type. The constructor only stores the
 * source type, search parameters and service. loadAll fills the cache with one service read
 * filtered by both values. Each lookup searches that cache through the service and returns null
 * until loadAll runs, and Dispose drops the cache.
 */
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Common.src.Model.Retencion;
using Negocio.src.Contratos.Retencion;
using Negocio.src.Servicio.Retencion;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Reporteador.src.Impl.Adaptadores.Retenciones
{
    /// <summary>
    /// Holds the withholding totals for one source type. Each instance keeps its own cached
    /// list, and a loadAll replaces only that instance's list.
    /// </summary>
    internal class TotalesRetencionAdapter
    {
        private readonly ITotalesRetencionService _totalesRetencionService;
        /// <summary>
        /// Source type string from the constructor, used both in the loadAll read and in every
        /// lookup filter.
        /// </summary>
        private string _tipoProcedencia;
        private IEnumerable<TotalesRetencionModel> _Totales = null;
        private ParametrosBusquedaSQL _parametrosBusquedaSQL;

        public TotalesRetencionAdapter(IDbConnection connection, Configuracion configuracion, TipoProcedencia tipoProcedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, ITotalesRetencionService totalesService = null)
        {
            _tipoProcedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(tipoProcedencia);

            _parametrosBusquedaSQL = parametrosBusquedaSQL;

            _totalesRetencionService = totalesService ?? new TotalesRetencionService(connection, configuracion);
        }

        public void loadAll()
        {
            // Each call replaces the cache with a fresh read, so calling loadAll twice reads
            // twice.
            _Totales = _totalesRetencionService.getAllProcedenciaCFDIFull(_tipoProcedencia, _parametrosBusquedaSQL);
        }

        public TotalesRetencionModel extraerQuick(string uuid)
        {
            TotalesRetencionModel Totales = null;

            try
            {
                // A null cache, before loadAll or after Dispose, gives null without calling the
                // service.
                if (_Totales != null)
                {
                    Totales = _totalesRetencionService.getListWhereFirstOrDefault(_Totales, uuid, _tipoProcedencia);
                }
            }
            catch (Exception)
            {
                throw;
            }

            return Totales;
        }

        public TotalesRetencionModel extraerSlow(string uuid)
        {
            TotalesRetencionModel Totales = null;

            try
            {
                if (_Totales != null)
                {
                    // Searches the same cached list with the same service method as extraerQuick,
                    // so it also needs loadAll first.
                    Totales = _totalesRetencionService.getListWhereFirstOrDefault(_Totales, uuid, _tipoProcedencia);
                }
            }
            catch (Exception)
            {
                throw;
            }

            return Totales;
        }

        /// <summary>
        /// Setting the list to null makes this instance's lookups return null
        /// until the next loadAll.
        /// </summary>
        public void Dispose()
        {
            if (_Totales != null)
            {
                // Nulling the field releases this instance's list.
                if (_Totales != null)
                {
                    _Totales.ToList().Clear();
                    _Totales = null;
                }
            }

        }

    }
}
