/*
 * Loads local tax records, together with their transferred and withheld detail lists, for one
 * source kind and one set of search parameters. It then assembles, per UUID, a local tax model
 * with the matching detail lists attached. loadAll must run before extraer; otherwise extraer
 * returns null. The three services can be injected, and each missing one is built from the
 * connection and configuration.
 */
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Impuestos_locales;
using Common.src.Model.Parametros;
using Negocio.src.Contratos;
using Negocio.src.Contratos.Impuesto_locales;
using Negocio.src.Contratos.Impuesto_locales2;
using Negocio.src.Servicio.Impuestos_locales;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Reporteador.src.Mapping.Adaptadores.Local
{
    public class LocalAdapter
    {
        #region Variables
        private readonly IImpuestoLocalService _impuestoLocalService;
        /// <summary>
        /// The loaded lists and the withheld service belong to each instance; a loadAll() on one
        /// adapter replaces only the data that it reads.
        /// </summary>
        private IEnumerable<ImpuestoLocalModel> _impuestoLocalModels = null;
        private String _tipoProcedencia;

        //lista traslados y retenidos
        private IEnumerable<ImpuestoLocalTrasladadoModel> _impuestoLocalTrasladado;
        private IEnumerable<ImpuestoLocalRetenidoModel> _impuestoLocalRetenidos;

        //services
        private IImpuestoLocalTrasladadoService _trasladadosService;

        private IImpuestoLocalRetenidoService _retenidosService;

        private ParametrosBusquedaSQL _parametrosBusquedaSQL;
        #endregion

        #region Constructres
        public LocalAdapter(IDbConnection connection,
            Configuracion configuracion,
            TipoProcedencia tipoProcedencia,
            ParametrosBusquedaSQL parametrosBusquedaSQL,
            IImpuestoLocalService timbreFiscal = null,
            IImpuestoLocalRetenidoService retenidosService = null,
            IImpuestoLocalTrasladadoService trasladadosService = null)
        {
            // The source kind is converted to its string form once; all three services receive
            // this string.
            _tipoProcedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(tipoProcedencia);
            _parametrosBusquedaSQL = parametrosBusquedaSQL;

            // The timbreFiscal argument supplies the IImpuestoLocalService.
            _impuestoLocalService = timbreFiscal ?? new ImpuestoLocalService(connection, configuracion);
            _retenidosService = retenidosService ?? new ImpuestoLocalRetenidoService(connection, configuracion);
            this._trasladadosService = trasladadosService ?? new ImpuestoLocalTrasladadoService(connection, configuracion);
        }
        #endregion

        #region Metodos
        /// <summary>
        /// Three queries run in sequence with the same source string and the same search
        /// parameters.
        /// </summary>
        public void loadAll()
        {
            _impuestoLocalModels = _impuestoLocalService.getAllProcedenciaCFDIFull(_tipoProcedencia, _parametrosBusquedaSQL);
            //traslados y retenidos
            _impuestoLocalRetenidos = _retenidosService.getAllProcedenciaCFDIFull(this._tipoProcedencia, _parametrosBusquedaSQL);
            _impuestoLocalTrasladado = _trasladadosService.getAllProcedenciaCFDIFull(this._tipoProcedencia, _parametrosBusquedaSQL);
        }

        public ImpuestoLocalModel extraer(string uuid)
        {
            ImpuestoLocalModel impuestos_locales = null;
            try
            {
                if(null != _impuestoLocalModels)
                {
                    // An empty main list skips the lookup, so extraer returns null. Count() may
                    // enumerate the whole sequence.
                    if(_impuestoLocalModels.Count() > 0)
                    {
                        impuestos_locales = _impuestoLocalService.getListWhereFirstOrDefault(
                            _impuestoLocalModels, uuid, _tipoProcedencia);
                    }
                    
                    // The detail lists are attached only when a main record was found for the
                    // UUID.
                    if(null != impuestos_locales)
                    {
                        if(null != _impuestoLocalTrasladado)
                        {
                            // If a detail list is null or empty, the property keeps whatever value
                            // the returned model already had.
                            if(_impuestoLocalTrasladado.Count() > 0)
                            {
                                // The detail rows are matched by UUID, by the main record's
                                // IdGuidImpuestoLocal and by the source kind, then assigned onto
                                // the returned model.
                                impuestos_locales.ImpuestoLocalTraslados = _trasladadosService
                                            .getListWhereUUIDAndIdGuidImpuestosLocalAndTipoProcedencia(_impuestoLocalTrasladado, uuid, impuestos_locales?.IdGuidImpuestoLocal, _tipoProcedencia);
                            }
                                
                        }
                        if(null != _impuestoLocalRetenidos)
                        {
                            if(_impuestoLocalRetenidos.Count()  > 0)
                            {
                                impuestos_locales.ImpuestoLocalRetenidos = _retenidosService
                                            .getListWhereUUIDAndIdGuidImpuestosLocalAndTipoProcedencia(_impuestoLocalRetenidos, uuid, impuestos_locales?.IdGuidImpuestoLocal, _tipoProcedencia);
                            }
                                
                        }
                    }
                    
                }
            }
            catch (Exception)
            {
                // Exceptions are rethrown unchanged.
                throw;
            }
            return impuestos_locales;
        }

        /// <summary>
        /// Clears only the main list; the transferred and withheld lists stay loaded.
        /// ToList() builds a copy, so Clear() empties that copy and not the source.
        /// </summary>
        public void Dispose()
        {
            if(null!= _impuestoLocalModels)
            {
                _impuestoLocalModels.ToList().Clear();
                _impuestoLocalModels = null;
                GC.WaitForPendingFinalizers(); GC.Collect(GC.MaxGeneration);
            }
        }
        #endregion
    }
}
