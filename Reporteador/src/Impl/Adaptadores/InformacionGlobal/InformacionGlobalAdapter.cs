/*
 * Looks up the InformacionGlobalModel for a UUID from a set that a service loads for one source
 * type and the search parameters given at construction. loadAll must run before either lookup.
 * Until then, and after Dispose, both lookups return null. Both lookups call the service the same
 * way on the loaded set.
 */
using Common.src.Model.Configuraciones;
using Negocio.src.Contratos;
using Negocio.src.Servicio.CFDI.Comprobante;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Common.src.Model;
using Common.src.Model.Parametros;

namespace Reporteador.src.Impl.Adaptadores.InformacionGlobal
{
    public class InformacionGlobalAdapter : IDisposable
    {
        private readonly IInformacionGlobalService? _informacionGlobalService;
        private string? _tipoProcedencia; 
        private ParametrosBusquedaSQL? _parametrosBusquedaSQL; 
        public InformacionGlobalAdapter(IDbConnection connection, Configuracion configuracion,
            Common.src.Enum.TipoProcedencia tipoProcedencia,
            ParametrosBusquedaSQL parametrosBusquedaSQL,
            IInformacionGlobalService globalService = null)
        {
            _parametrosBusquedaSQL = parametrosBusquedaSQL; 
            // Stored in its numeric-string form, the value that both the loader and the lookups
            // pass to the service.
            _tipoProcedencia = Common.src.Enum.ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(tipoProcedencia);
            // When no service is passed in, a default one is built from the connection and
            // configuration.
            _informacionGlobalService = globalService ?? new InformacionGlobalService(connection, configuracion);
        } 
        public void loadAll()
        {
            // Replaces any earlier set, and the stored search parameters are passed along with the
            // source type.
            _globales = _informacionGlobalService.getAllProcedenciaCFDIFull(_tipoProcedencia, _parametrosBusquedaSQL);
        } 
        /// <summary>
        /// Per instance, so only this instance's loadAll decides what it searches, and Dispose
        /// empties it for this instance only.
        /// </summary>
        private IEnumerable<InformacionGlobalModel>? _globales = null;
        public InformacionGlobalModel? extraerQuick(string uuid)
        {
            InformacionGlobalModel? r = null;
            try
            {
                if (_globales != null)
                {
                    // The service picks the single result for the UUID and source type out of the
                    // loaded set.
                    r = _informacionGlobalService.getListWhereFirstOrDefault(_globales, uuid, _tipoProcedencia);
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
        public InformacionGlobalModel? extraerSlow(string uuid)
        {
            InformacionGlobalModel? r = null;
            try
            {
                if (_globales != null)
                {
                    r = _informacionGlobalService.getListWhereFirstOrDefault(_globales, uuid, _tipoProcedencia);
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
        public void Dispose()
        {
            if (_globales != null)
            {
                _globales.ToList().Clear();
                // Clearing the reference makes both lookups return null until loadAll runs again.
                _globales = null;
            }
        }
    }
}
