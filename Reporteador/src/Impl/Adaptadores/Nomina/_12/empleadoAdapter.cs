/*
 * Caches the employee records for one origin type and returns the record that belongs to a given
 * receipt. loadAll fills the cache through the service, which is built on the given connection
 * unless one is injected. extraer then asks the service to pick the match from that cache. Dispose
 * releases the cache.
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
    public class EmpleadoAdapter : IDisposable
    {
        private INominaEmpleadoService _empleadoService;
        /// <summary>
        /// Null until loadAll runs, and extraer passes it to the service as it is.
        /// </summary>
        private IEnumerable<EmpleadoModel> _empleados;

        private string _tipoProcedencia;

        private readonly ParametrosBusquedaSQL parametrosBusquedaSQL;

        public EmpleadoAdapter(IDbConnection connection, TipoProcedencia tipoProcedencia, Configuracion configuracion, ParametrosBusquedaSQL parametrosBusquedaSQL, INominaEmpleadoService empleadoService = null)
        {
            _tipoProcedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(tipoProcedencia);
            _empleadoService = empleadoService ?? new NominaEmpleadoService(connection, configuracion);
            this.parametrosBusquedaSQL = parametrosBusquedaSQL;
        }

        public void loadAll()
        {
            _empleados = _empleadoService.getAllProcedenciaCFDIFull(_tipoProcedencia, parametrosBusquedaSQL);
        }

        public EmpleadoModel extraer(string idNomina, string uuid)
        {
            EmpleadoModel result = null;
            try
            {
                // The service takes uuid before idNomina, the reverse of this method's parameter
                // order.
                result = _empleadoService.getListWhereUUIDAndIdConceptoAndTipoProcedencia(_empleados, uuid, idNomina, _tipoProcedencia);
            }
            catch (Exception)
            {
                throw;
            }

            return result;
        }

        public void Dispose()
        {
            if (_empleados != null)
            {
                _empleados.ToList().Clear();
                // Dropping the reference lets the loaded records be collected once no caller holds
                // them.
                _empleados = null;
            }

        }
    }
}
