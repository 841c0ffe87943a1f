/*
 * Fetches EmisorModel records through an emisor service, caches the chosen set on the adapter, and
 * resolves one record per UUID. The two quick lookups search that cache with the stored source
 * type. The slow lookup asks the service directly and needs no loader. Dispose drops the cache,
 * and after that the quick lookups return null until a loader runs again.
 */
using Common.src.Model.Configuraciones;
using Negocio.src.Contratos;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Negocio.Servicio;
using Common.src.Entidades;
using Negocio.src.Mappers.Listados;
using Common.src.Model;
using Common.src.Model.Parametros;

namespace Reporteador.src.Impl.Adaptadores.Emisor
{
    /// <summary>
    /// Three loaders fill the same set with different scopes: search-limited, whole source,
    /// or every source. Call exactly one before the quick lookups.
    /// </summary>
    public class EmisorAdapter : IDisposable
    {
        private readonly IEmisorService? _emisorService;
        private string? _tipoProcedencia;
        private ParametrosBusquedaSQL? _parametrosBusquedaSQL;
        /// <summary>
        /// Per instance, so the scope chosen by the last loader applies only to this adapter.
        /// </summary>
        private IEnumerable<EmisorModel>? _emisores = null;

        public EmisorAdapter(IDbConnection connection, Configuracion configuracion,
            Common.src.Enum.TipoProcedencia tipoProcedencia,
            ParametrosBusquedaSQL parametrosBusquedaSQL,
            IEmisorService emisorService = null)
        {
            // Converted once to its numeric-string form, which every service call below receives.
            _tipoProcedencia = Common.src.Enum.ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(tipoProcedencia);
            _parametrosBusquedaSQL = parametrosBusquedaSQL;
            // If the caller supplies a service, it replaces the default one, and the connection
            // and configuration are then not used.
            _emisorService = emisorService  ?? new EmisorService(connection, configuracion);
        }

        public void loadAll()
        {
            _emisores = _emisorService.getAllProcedenciaCFDIFull(_tipoProcedencia, _parametrosBusquedaSQL);
        }

        public void loadAllProcedencia()
        {
            _emisores = _emisorService.getAllProcedenciaCFDI(_tipoProcedencia);
        }

        public void loadAllSinProcedencia()
        {
            _emisores = _emisorService.getAll(); 
        }

        /// <summary>
        /// Returns null when no loader has run. Otherwise the service's SinProcedencia lookup picks
        /// the match from the cached set and is still given the source type.
        /// </summary>
        public EmisorModel? extraerQuickSinProcedencia(string uuid)
        {
            EmisorModel? r = null;
            try
            {
                if (_emisores != null)
                {
                    r = _emisorService.getListWhereFirstOrDefaultSinProcedencia(_emisores, uuid, _tipoProcedencia);
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {

            }

            return r;
        }

        public EmisorModel? extraerQuick(string uuid)
        {
            EmisorModel? r = null;
            try
            {
                if (_emisores != null)
                {
                    r = _emisorService.getListWhereFirstOrDefault(_emisores, uuid, _tipoProcedencia);
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {

            }

            return r;
        }

        public EmisorModel? extraerSlow(string uuid)
        {
            EmisorModel? r = null;
            try
            {
                // Does not read the cached set, so it works before any loader and after Dispose.
                // The service resolves the UUID and source type on its own.
                r = _emisorService.getListWhereFirstOrDefault(uuid, _tipoProcedencia);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {

            }

            return r;
        }
        public void Dispose()
        {
            if (_emisores != null)
            {
                _emisores.ToList().Clear();
                // Clearing the reference is what makes later quick lookups return null.
                _emisores = null;
            }
        }
    }
}
