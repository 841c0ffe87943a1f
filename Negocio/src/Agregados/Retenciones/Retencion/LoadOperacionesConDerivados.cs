/*
 * Maps an operations-with-derivatives retention complement to one OperacionesConDerivado entity,
 * tagged with a UUID and the origin type, and stores it through the derivatives service. There are
 * no child rows, so each call adds at most one row. In both methods a failure is logged with its
 * message and not rethrown, so the caller goes on as if the load had succeeded.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using System;
using System.Data;
using System.Threading.Tasks;
using Negocio.src.Contratos.Pagos;
using CFDI.src.Complementos.Premios;
using Negocio.src.Mapping.Retencion;
using Negocio.src.Contratos.Retencion;
using Negocio.src.Servicio.Retencion;
using Common.src.Entidades.Retenciones;
using Common.src.Model.Retencion;

namespace Negocio.src.Agregados.Retenciones.Retencion
{
    public class LoadOperacionesConDerivados
    {
        private IDbConnection _conection;
        private Contratos.Retencion.IOperacionesConDerivadosService _operacionesConDerivadosService;
        public LoadOperacionesConDerivados(IDbConnection connection, Configuracion configuracion, Contratos.Retencion.IOperacionesConDerivadosService service = null)
        {
            _conection = connection;
            // An injected service replaces the default OperacionesConDerivadosService built on
            // this connection and configuration.
            _operacionesConDerivadosService = service ?? new OperacionesConDerivadosService(_conection, configuracion);
        }
        /// <summary>
        /// Cargar en la Base de Datos la informacion de OperacionesConDerivados
        /// </summary>
        /// <returns></returns>
        public void load(global::CFDI.src.Complementos.OperacionesConDerivados.OperacionesConDerivados premios, TipoProcedencia TipoProcedencia, string uuid)
        {
            try
            {
                // Mapping runs inside the try, so an exception from the mapper is logged in the
                // same way as a failed insert.
                OperacionesConDerivado operacion = OperacionesConDerivadosExtension.MapingCFDIToModel(premios, uuid, TipoProcedencia);
                _operacionesConDerivadosService.add(operacion);
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError("Error en cargar los datos dde los OperacionesConDerivados | " + ex.Message, TipoLog.LOG_INFO);
            }
        }
        /// <summary>
        /// Cargar Asyncrono en la Base de Datos la informacion del OperacionesConDerivados
        /// </summary>
        /// <returns></returns>
        public async Task loadAsync(global::CFDI.src.Complementos.OperacionesConDerivados.OperacionesConDerivados operaciones, TipoProcedencia TipoProcedencia, string UUID, string uuid)
        {
            try
            {
                // The row is keyed by UUID, the third argument. The insert is awaited inside the
                // try so that its failure reaches the catch.
                OperacionesConDerivado operacion = OperacionesConDerivadosExtension.MapingCFDIToModel(operaciones, UUID, TipoProcedencia);
                await _operacionesConDerivadosService.addAsync(operacion);
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError("Error en cargar los datos de los OperacionesConDerivados | " + ex.Message, TipoLog.LOG_INFO);
            }
        }
    }
}
