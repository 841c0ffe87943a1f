/*
 * Stores the totals of a retention document and then its withheld-tax lines. load creates a new
 * GUID, maps the totals with it and the UUID, and adds the row. When getRetenidos() is not empty,
 * it passes the same GUID to LoadTotalesRetencionImpuestoRetenido as the parent key. loadAsync
 * expects the caller to supply that GUID. The child loader is created once in the constructor and
 * shared by both methods. Failures are logged and not rethrown.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using System;
using System.Data;
using System.Threading.Tasks;
using Negocio.src.Contratos.Pagos;
using CFDI.src;
using Negocio.src.Mapping.Retencion;
using Negocio.src.Contratos.Retencion;
using Negocio.src.Servicio.Retencion;
using Common.src.Entidades.Retenciones;
using Common.src.Model.Retencion;

namespace Negocio.src.Agregados.Retenciones.Retencion
{
    public class LoadTotalesRetencion
    {
        private IDbConnection _conection;
        private LoadTotalesRetencionImpuestoRetenido _loadTotalesRetencionImpuestoRetenido;
        private ITotalesRetencionService _totalesRetencionService;


        public LoadTotalesRetencion(IDbConnection connection, Configuracion configuracion, ITotalesRetencionService retencionService = null)
        {
            _conection = connection;
            _totalesRetencionService = retencionService ?? new TotalesRetencionService(_conection, configuracion);
            // The child loader always uses its default service on this connection; an injected
            // service replaces only the totals service.
            _loadTotalesRetencionImpuestoRetenido = new LoadTotalesRetencionImpuestoRetenido(connection, configuracion);
        }

        /// <summary>
        /// Cargar en la Base de Datos la informacion de Totales de la Retencion
        /// </summary>
        /// <returns></returns>
        public void load(global::CFDI.src.TotalesRetencion totalesRetencion, TipoProcedencia tipoProcedencia, string uuid)
        {
            try
            {
                // The same GUID is the key of the totals row and the parent key of every
                // withheld-tax line, which ties them together.
                var idGuidTotales = System.Guid.NewGuid();
                Common.src.Entidades.Retenciones.TotalesRetencion totales = TotalesRetencionExtension.MapingCFDIToModel(totalesRetencion, uuid, idGuidTotales.ToString(), tipoProcedencia);
                _totalesRetencionService.add(totales);
                // An empty retained list skips the child loader entirely.
                if (totalesRetencion.getRetenidos().Count > 0)
                {
                    _loadTotalesRetencionImpuestoRetenido.load(totalesRetencion.getRetenidos(), tipoProcedencia, uuid, idGuidTotales.ToString());
                }
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError("Error en cargar los datos de los totales | " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Cargar Asyncrono en la Base de Datos la informacion de Totales de la Retencion
        /// </summary>
        /// <returns></returns>
        public async Task loadAsync(global::CFDI.src.TotalesRetencion periodoRet, TipoProcedencia TipoProcedencia, string UUID, string idGuidTotales)
        {
            // The async path inserts the totals row and its withheld-tax lines; the caller
            // supplies the identifier.
            try
            {
                // Here idGuidTotales comes from the caller, so the caller chooses the key that the
                // withheld-tax lines will carry.
                Common.src.Entidades.Retenciones.TotalesRetencion totales = TotalesRetencionExtension.MapingCFDIToModel(periodoRet, UUID, idGuidTotales, TipoProcedencia);
                await _totalesRetencionService.addAsync(totales);
                if (periodoRet.getRetenidos().Count > 0)
                {
                    // The withheld-tax lines go through the child loader's synchronous load after
                    // the awaited totals insert. They are all inserted before this method returns.
                    _loadTotalesRetencionImpuestoRetenido.load(periodoRet.getRetenidos(), TipoProcedencia, UUID, idGuidTotales);
                }
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError("Error en cargar los datos de los totales | " + ex.Message, TipoLog.LOG_INFO);
            }
        }

    }
}
