/*
 * Holds one loaded set of comprobantes in memory and finds single ones by UUID. The three load
 * methods each replace the set: one filtered by source kind and search parameters, one for all
 * rows of the source kind, and one without a source filter. The quick lookups search only the
 * loaded set and return null if nothing was loaded. extraerSlow asks the service directly, once
 * per UUID. The source kind is converted to its string form once and used by every call.
 */
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Negocio.src.Contratos;
using Negocio.Servicio;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Reporteador.src.Mapping.Adaptadores.Comprobante
{
    public class ComprobanteAdapter : IDisposable
    {
        #region Variables
        private readonly IComprobanteService _comprobanteService;
        /// <summary>
        /// Per instance, so the last load call of this adapter decides what it searches.
        /// </summary>
        private IEnumerable<ComprobanteModel> comprobantes = null;
        private String _tipoProcedencia;
        private ParametrosBusquedaSQL _parametrosBusquedaSQL;
        #endregion

        #region Constructores
        public ComprobanteAdapter(IDbConnection connection,
            Configuracion configuracion,
            TipoProcedencia tipoProcedencia,
            ParametrosBusquedaSQL parametrosBusquedaSQL,
            IComprobanteService comprobanteService = null)
        {
            // The TipoProcedencia is converted once here; every load and lookup passes this
            // string.
            _tipoProcedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(tipoProcedencia);
            _parametrosBusquedaSQL = parametrosBusquedaSQL;
            _comprobanteService = comprobanteService ?? new ComprobanteService(connection, configuracion);
        }

        #endregion

        #region Metodos
        public void loadAll()
        {
            // This is the only load that applies the search parameters.
            comprobantes = _comprobanteService.getAllProcedenciaCFDIFull(this._tipoProcedencia, _parametrosBusquedaSQL );
        }

        public void loadAllProcedencia()
        {
            comprobantes = _comprobanteService.getAllProcedenciaCFDI(this._tipoProcedencia);
        }

        public void loadAllSinProcedencia()
        {
            // This loads every comprobante without any filter.
            comprobantes = _comprobanteService.getAll();
        }

        /// <summary>
        /// Si se vas abuscar unos UUIDS sin procedencia : dejar procedencia nula
        /// </summary>
        public ComprobanteModel extraerQuickSinProcedencia(string uuid)
        {
            ComprobanteModel comprobante = null;

            try
            {
                // The set is null before any load and after Dispose, so the lookup returns null
                // without querying.
                if(comprobantes != null)
                {
                    comprobante = _comprobanteService.getByFirstOrDefaultSinProcedencia(comprobantes, uuid);
                }
                
            }
            catch (Exception)
            {
                // Exceptions are rethrown unchanged.
                throw;
            }
            return comprobante;
        }
        public ComprobanteModel extraerQuick(string uuid)
        {
            ComprobanteModel comprobante = null;

            try
            {
                if (comprobantes != null)
                {
                    // Unlike the no-source lookup, this one also filters by the stored source
                    // kind.
                    comprobante = _comprobanteService.getByFirstOrDefault(comprobantes, uuid, this._tipoProcedencia);
                }

            }
            catch (Exception)
            {
                throw;
            }
            return comprobante;
        }
        /// <summary>
        /// This ignores the loaded set, so it works before any load, at the cost of one service
        /// call per UUID.
        /// </summary>
        public ComprobanteModel extraerSlow(string uuid)
        {
            ComprobanteModel comprobante = null;

            try
            {
                comprobante = _comprobanteService.getByFirstOrDefault(uuid, this._tipoProcedencia);
            }
            catch (Exception)
            {
                throw;
            }
            return comprobante;
        }

        /// <summary>
        /// Setting the list to null empties it for this adapter only.
        /// </summary>
        public void Dispose()
        {
            if (comprobantes != null)
            {
                comprobantes.ToList().Clear();
                comprobantes = null;
                // The garbage collection is forced only when a set had actually been loaded.
                GC.WaitForPendingFinalizers(); GC.Collect(GC.MaxGeneration);
            }
        }
        #endregion
    }
}
