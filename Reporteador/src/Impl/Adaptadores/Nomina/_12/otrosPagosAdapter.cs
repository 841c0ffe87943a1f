/*
 * Loads other-payment records together with employment subsidy and balance compensation records
 * for one origin type and serves them per receipt. loadAll fills all three caches and must run
 * before any extraction method. The compensation and subsidy methods filter their own cache in
 * memory by UUID. extraer passes all three caches to the payment service to build one receipt's
 * result. getEncabezados queries the service directly with the key mode turned into a flag.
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
    public class OtrosPagosAdapter : IDisposable
    {
        private IOtrosPagoService _otrosPagosService;
        private IEnumerable<OtroPagoModel> _otrosPagos;

        private ISubsidioAlEmpleoService _subsidioAlEmpleadoService;
        private ICompensacionSaldosAFavorService _compensacionSaldosAFavorService;

        /// <summary>
        /// Both are filled by loadAll; calling extraerCompensacion or extraerSubsidio before that
        /// makes Where throw ArgumentNullException on the null source.
        /// </summary>
        private IEnumerable<CompensacionSaldosFavorModel> _compensacion;
        private IEnumerable<SubsidioAlEmpleoModel> _subsidios;

        private string _tipoProcedencia;
        private readonly ParametrosBusquedaSQL parametrosBusquedaSQL;

        public OtrosPagosAdapter(IDbConnection connection, TipoProcedencia tipoProcedencia, Configuracion configuracion, ParametrosBusquedaSQL parametrosBusquedaSQL, IOtrosPagoService otrosPagosService = null, ISubsidioAlEmpleoService subsidioEmpleadoService = null, ICompensacionSaldosAFavorService compensacionSaldosAFavorService = null)
        {
            _tipoProcedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(tipoProcedencia);
            // A null service argument makes the adapter build a default service on the shared
            // connection and configuration.
            _otrosPagosService = otrosPagosService ?? new OtrosPagoService(connection, configuracion);
            _subsidioAlEmpleadoService = subsidioEmpleadoService ?? new SubsidioAlEmpleoService(connection, configuracion);
            _compensacionSaldosAFavorService = compensacionSaldosAFavorService ?? new CompensacionSaldosAFavorService(connection, configuracion);
            this.parametrosBusquedaSQL = parametrosBusquedaSQL;
        }

        public void loadAll()
        {
            _otrosPagos = _otrosPagosService.getAllProcedenciaCFDIFull(_tipoProcedencia, parametrosBusquedaSQL);
            _subsidios = _subsidioAlEmpleadoService.getAllProcedenciaCFDIFull(_tipoProcedencia, parametrosBusquedaSQL);
            _compensacion = _compensacionSaldosAFavorService.getAllProcedenciaCFDIFull(_tipoProcedencia, parametrosBusquedaSQL);
        }

        public IEnumerable<OtroPagoModel> getEncabezados(TipoclaveNomina tipoclaveNomina)
        {
            // Starts true, so any mode other than internal key behaves like external key.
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
            // Ascending order is fixed by the literal argument.
            return _otrosPagosService.findAllProcedenciaClaveFull(_tipoProcedencia, cleanClave, parametrosBusquedaSQL,"ASC");
        }

        public IEnumerable<CompensacionSaldosFavorModel> extraerCompensacion(string idNomina, string uuid)
        {
            IEnumerable<CompensacionSaldosFavorModel> result = null;
            try
            {
                // Matches on UUID alone; idNomina is not used. The filter is deferred, and a
                // receipt with no match yields an empty sequence, not null.
                result = _compensacion.Where(x => x.UUID == uuid);
            }
            catch (Exception)
            {
                throw;
            }

            return result;
        }

        public IEnumerable<SubsidioAlEmpleoModel> extraerSubsidio(string idNomina, string uuid)
        {
            IEnumerable<SubsidioAlEmpleoModel> result = null;
            try
            {
                // Same rule as the compensation filter: UUID only, deferred, and empty when
                // nothing matches.
                result = _subsidios.Where(x => x.UUID == uuid);
            }
            catch (Exception)
            {
                throw;
            }

            return result;
        }
        public IEnumerable<OtroPagoModel> extraer(string idNomina, string uuid)
        {
            IEnumerable<OtroPagoModel> result = null;
            try
            {
                // The subsidy and compensation caches are passed along with the payments, and uuid
                // comes before idNomina here.
                result = _otrosPagosService.getListWhereUUIDAndIdGuidAndTipoProcedencia(_otrosPagos,uuid, idNomina, _tipoProcedencia, _subsidios, _compensacion);
            }
            catch (Exception)
            {
                throw;
            }

            return result;
        }

        public void Dispose()
        {
            // Only the payment cache is released; the subsidy and compensation caches stay
            // referenced after disposal.
            if (_otrosPagos != null)
            {
                _otrosPagos.ToList().Clear();
                _otrosPagos = null;
            }

        }
    }
}
