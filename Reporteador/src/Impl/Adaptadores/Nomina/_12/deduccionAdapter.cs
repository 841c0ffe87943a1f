/*
 * Loads payroll deduction records for one origin type and regroups one receipt's records into
 * summed report rows. The constructor turns the origin enum into a string code and uses the
 * injected services, or builds default ones on the given connection and configuration. loadAll
 * must run before extraer: extraer passes both cached sets to the service to pick out one
 * receipt's records, then groups them by key or by deduction type. getEncabezados queries the
 * service directly and does not touch the cache. Dispose releases the cached sets.
 */
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Nomina._1_2;
using Common.src.Model.Parametros;
using Negocio.src.Contratos.Nomina.Nomina12;
using Negocio.Servicio.NominaService.Nomina12;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Reporteador.src.Impl.Adaptadores.Nomina._12
{
    public class DeduccionAdapter : IDisposable
    {
        private IDeduccionesService _deduccionesService;
        private IDeduccionService _deduccionService;

        /// <summary>
        /// Both sets are filled by loadAll and read by extraer; until loadAll runs they are null,
        /// and extraer passes them to the service as they are.
        /// </summary>
        private IEnumerable<DeduccionModel> _deduccion;
        private IEnumerable<DeduccionesModel> _deducciones;

        /// <summary>
        /// String code derived once from the origin enum; every service call in the class filters
        /// on it.
        /// </summary>
        private string _tipoProcedencia;

        private readonly Configuracion configuracion;
        private readonly ParametrosBusquedaSQL parametrosBusquedaSQL;

        public DeduccionAdapter(IDbConnection connection, TipoProcedencia tipoProcedencia, Configuracion configuracion, ParametrosBusquedaSQL parametrosBusquedaSQL, IDeduccionesService deduccionesService = null, IDeduccionService deduccionService = null)
        {
            _tipoProcedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(tipoProcedencia);
            // Each service parameter is optional; a null argument makes the adapter build its own
            // service on the shared connection and configuration.
            _deduccionesService = deduccionesService ?? new DeduccionesService(connection, configuracion);
            _deduccionService = deduccionService ?? new DeduccionService(connection, configuracion);
            this.configuracion = configuracion;
            this.parametrosBusquedaSQL = parametrosBusquedaSQL;
        }

        public void loadAll()
        {
            _deducciones = _deduccionesService.getAllProcedenciaCFDIFull(_tipoProcedencia, parametrosBusquedaSQL);
            _deduccion = _deduccionService.getAllProcedenciaCFDIFull(_tipoProcedencia, parametrosBusquedaSQL);
        }

        public IEnumerable<DeduccionModel> getEncabezados(TipoclaveNomina tipoclaveNomina)
        {
            // The flag starts true, so any mode other than internal key behaves like external key.
            bool cleanClave = true;
            switch (tipoclaveNomina)
            {
                case TipoclaveNomina.CLAVE_INTERNA:
                    cleanClave = false;
                    break;
                case TipoclaveNomina.CLAVE_EXTERNA:
                    cleanClave = true;
                    break;
                default:
                    break;
            }
            // Sort order is fixed to ascending by the literal argument.
            return _deduccionService.findAllProcedenciaClaveFull(_tipoProcedencia, cleanClave, parametrosBusquedaSQL, "ASC");
        }

        public IEnumerable<DeduccionModel> extraer(string idNomina, string uuid, TipoclaveNomina tipoclaveNomina)
        {
            IEnumerable<DeduccionModel> result = null;
            try
            {
                // The service receives both cached sets and selects the records that match this
                // payroll id, receipt UUID and origin code.
                var listados = _deduccionService.getListWhereUUIDAndIdGuidAndTipoProcedencia(_deducciones, _deduccion, idNomina, uuid, _tipoProcedencia);

                if (listados != null)
                {
                    switch (tipoclaveNomina)
                    {
                        case TipoclaveNomina.CLAVE_INTERNA:
                            // Internal-key mode gives one row per Clave, with type and concept
                            // taken from the group's first record and amounts summed; for example,
                            // two records with the same Clave and amounts 30 and 20 give one row
                            // of 50.
                            result = from l in listados
                                     group l by l.Clave into s
                                     select new DeduccionModel
                                     {
                                         TipoDeduccion = s.First().TipoDeduccion,
                                         Concepto = s.First().Concepto,
                                         Clave = s.First().Clave,
                                         Importe = s.Sum(c => c.Importe),
                                     };
                                     break;
                        default:
                            // Other modes give one row per deduction type, with the concept taken
                            // from the first record's type code; for example two records of the same
                            // type with 100 and 50 give one row of 150.
                            result = from l in listados
                                     group l by l.TipoDeduccion into s
                                     select new DeduccionModel
                                     {
                                         TipoDeduccion = s.First().TipoDeduccion,
                                         Concepto = Common.src.Enum.TipoDeduccion.parse(s.First().TipoDeduccion),
                                         Clave = s.First().Clave,
                                         Importe = s.Sum(c => c.Importe),
                                     };
                            break;
                    }
                    // The grouping is deferred and runs when the caller enumerates result; its
                    // source was bound when the query was built, so clearing this local does not
                    // change it.
                    listados = null;
                }

            }
            catch (Exception)
            {
                // Rethrows the exception unchanged and keeps its original stack trace.
                throw;
            }

            // Null when the service returned no list, not an empty sequence.
            return result;
        }

        public void Dispose()
        {
            // Releases the caches only when both are loaded; if only one is set, both references
            // stay.
            if (_deduccion != null && _deducciones != null)
            {
                _deduccion.ToList().Clear();
                _deducciones.ToList().Clear();
                _deduccion = null;
                _deducciones = null;
            }

        }
    }
}
