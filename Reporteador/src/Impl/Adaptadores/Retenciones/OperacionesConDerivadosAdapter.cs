using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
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
    /// Adapter for the derivatives-operations complement. Call loadAll once, look records up by
    /// receipt identifier with extraerQuick or extraerSlow, then call Dispose to drop the loaded
    /// data.
    /// </summary>
    public class OperacionesConDerivadosAdapter
    {
        private readonly IOperacionesConDerivadosService _operacionesConDerivadosService;
        private String _tipoProcedencia;
        /// <summary>
        /// Per instance, so each adapter holds its own loaded set. A loadAll or Dispose on one
        /// instance replaces or drops only that instance's data.
        /// </summary>
        private IEnumerable<OperacionesConDerivadosModel> _operacionesConDerivados = null;
        private ParametrosBusquedaSQL _parametrosBusquedaSQL;

        public OperacionesConDerivadosAdapter(
            IDbConnection connection,
            Configuracion configuracion,
            TipoProcedencia tipoProcedencia,
            ParametrosBusquedaSQL parametrosBusquedaSQL,
            IOperacionesConDerivadosService service = null)
        {


            // The origin is kept in string form, and the same value is passed to both the load and
            // every lookup.
            _tipoProcedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(tipoProcedencia);
            _parametrosBusquedaSQL = parametrosBusquedaSQL;

            // An injected service takes precedence. Only when none is given is the obsolete
            // service constructor used, with its warning suppressed here and a null repository.
            _operacionesConDerivadosService = service ??
            #pragma warning disable CS0618 // El tipo o el miembro están obsoletos
                                        new OperacionesConDerivadosService(connection: connection,
                                               configuracion: configuracion,
                                               repository: null);
            #pragma warning restore CS0618 // El tipo o el miembro están obsoletos
        }


        /// <summary>
        /// Metodo que carga todos los datos de la tabla con cierta procedencia
        /// </summary>
        public void loadAll()
        {
            // Replaces this instance's data with every record for this origin that matches the search
            // filters.
            _operacionesConDerivados = _operacionesConDerivadosService.getAllProcedenciaCFDIFull(_tipoProcedencia, _parametrosBusquedaSQL);
        }


        /// <summary>
        /// Metodo que optine los datos de la tabla con filtro de procedencia
        /// </summary>
        /// <param name="uuid">Identificador del comprobante</param>
        /// <returns>Retorna un modelo con los datos de la tabla</returns>
        public OperacionesConDerivadosModel extraerQuick(String uuid)
        {
            OperacionesConDerivadosModel resultado = null;

            try
            {
                // This checks the service, not the data, so the lookup also runs before loadAll
                // and after Dispose, passing a null collection to the service.
                if (_operacionesConDerivadosService != null)
                {
                    resultado = _operacionesConDerivadosService.getListWhereFirstOrDefault(_operacionesConDerivados, uuid, _tipoProcedencia);
                }
            }
            catch (Exception)
            {

                // Rethrows with the original stack trace intact.
                throw;
            }
            return resultado;
        }

        /// <summary>
        /// The body is the same as extraerQuick, so both lookups return the same record for a given
        /// identifier.
        /// </summary>
        public OperacionesConDerivadosModel extraerSlow(String uuid)
        {
            OperacionesConDerivadosModel resultado = null;

            try
            {
                if (_operacionesConDerivadosService != null)
                {
                    resultado = _operacionesConDerivadosService.getListWhereFirstOrDefault(_operacionesConDerivados, uuid, _tipoProcedencia);
                }
            }
            catch (Exception)
            {

                throw;
            }
            return resultado;
        }

        /// <summary>
        /// Limpia la tabla
        /// </summary>
        public void Dispose()
        {
            // Running this twice does no harm, because the field is null after the first call.
            if (_operacionesConDerivados != null)
            {
                _operacionesConDerivados.ToList().Clear();
                _operacionesConDerivados = null;
            }
        }

    }
}
