/*
 * Caches the employer records for one origin type and returns the record that belongs to a given
 * receipt. The service is injected or built on the given connection. loadAll fills the cache, and
 * extraer then has the service choose the match from it by UUID, payroll id and origin code.
 * Dispose releases the cache.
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
    public class PatronAdapter : IDisposable
    {
        private INominaPatronService _patronService;
        /// <summary>
        /// Null until loadAll runs; extraer passes it on without checking.
        /// </summary>
        private IEnumerable<PatronModel> _patron;

        private string _tipoProcedencia;
        private readonly ParametrosBusquedaSQL parametrosBusquedaSQL;

        public PatronAdapter(IDbConnection connection, TipoProcedencia tipoProcedencia, Configuracion configuracion, ParametrosBusquedaSQL parametrosBusquedaSQL, INominaPatronService patronService = null)
        {
            _tipoProcedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(tipoProcedencia);
            _patronService = patronService ?? new NominaPatronService(connection, configuracion);
            this.parametrosBusquedaSQL = parametrosBusquedaSQL;
        }

        public void loadAll()
        {
            _patron = _patronService.getAllProcedenciaCFDIFull(_tipoProcedencia, parametrosBusquedaSQL);
        }

        public PatronModel extraer(string idNomina, string uuid)
        {
            PatronModel result = null;
            try
            {
                // The service receives uuid before idNomina, the reverse of this method's
                // parameter order.
                result = _patronService.getListWhereUUIDAndIdConceptoAndTipoProcedencia(_patron, uuid, idNomina, _tipoProcedencia);
            }
            catch (Exception)
            {
                throw;
            }

            return result;
        }

        public void Dispose()
        {
            if (_patron != null)
            {
                _patron.ToList().Clear();
                _patron = null;
            }

        }
    }
}
