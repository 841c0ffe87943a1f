using AccesoDatos.src.Contratos;
using Common.Contratos;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Model.ConceptoPorCuentaParte;
using Negocio.Servicio;
using Negocio.src.Contratos;
using Negocio.src.Contratos.CRUD.Find;
using Negocio.src.Mappers.Listados;
using Negocio.src.Servicio.CFDI.Comprobante.ConceptoCuentasPorPagar;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Reporteador.src.Impl.Adaptadores.Concepto.CuentaTerceros.Impuestos.Trasladados
{
    /// <summary>
    /// Adapter intermedio facilitador para el acceso a datos para la extracción de la información correpondiente al comprobante relacionado de un CFDI
    /// </summary>
    public class TerceroTrasladadoAdapter : IDisposable
    {
        /// <summary>
        /// Either the injected service or one created on the connection.
        /// </summary>
        private readonly IConceptoPorCuentaTerceroTrasladadoService _conceptoTrasladadoService;
        private readonly Configuracion configuracion;
        /// <summary>
        /// Per-instance cache of third-party transferred taxes. Construction
        /// fills it, and Dispose clears it for this instance.
        /// </summary>
        private IEnumerable<PorCuentaTerceroTrasladadoModel> _conceptoImpuestosTrasladados;

        private string _tipoProcedencia;

        public TerceroTrasladadoAdapter(IDbConnection connection, TipoProcedencia tipoProcedencia, Configuracion configuracion,
            IConceptoPorCuentaTerceroTrasladadoService conceptoTrasladadoService = null)
        {
            // Set before the load, because the load filters by this numeric procedencia string.
            _tipoProcedencia = tipoProcedencia.parceTipoProcedenciaToStringnumero();
            _conceptoTrasladadoService = conceptoTrasladadoService != null ? conceptoTrasladadoService :
                new ConceptoPorCuentaTerceroTrasladadoService(connection, configuracion: configuracion);
            // One read per adapter. Every extraer call afterwards filters this in-memory set.
            _conceptoImpuestosTrasladados = _conceptoTrasladadoService.getAllProcedenciaCFDI(_tipoProcedencia);
            this.configuracion = configuracion;
        }
        /// <summary>
        /// Extrae un IEnumerable de objetos PorCuentaTerceroTrasladadoModel mediante un idConcepto y un uuid.
        /// </summary>
        /// <param name="idConcepto"></param>
        /// <param name="uuid"></param>
        /// <returns>"IEnumerable<PorCuentaTerceroTrasladadoModel>"</returns>
        /// <exception cref="AdvertenciaException"></exception>
        public IEnumerable<PorCuentaTerceroTrasladadoModel> extraer(String idConcepto, String uuid)
        {
            IEnumerable<PorCuentaTerceroTrasladadoModel> list = null;
            try
            {
                list = _conceptoTrasladadoService.getListWhereUUIDAndIdConceptoAndTipoProcedencia(_conceptoImpuestosTrasladados, uuid, idConcepto, _tipoProcedencia);
            }
            catch (Exception)
            {
                // Plain rethrow, so the stack trace survives.
                throw;
            }
            return list;
        }

        public void Dispose()
        {
            if (_conceptoImpuestosTrasladados != null)
            {
                _conceptoImpuestosTrasladados.ToList().Clear();
                // Releases this adapter's cache. Later extraer calls pass null to the service.
                _conceptoImpuestosTrasladados = null;
            }
        }
    }
}
