using Common.Contratos;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Model.ConceptoPorCuentaParte;
using Negocio.Servicio;
using Negocio.src.Contratos;
using Negocio.src.Contratos.CRUD.Find;
using Negocio.src.Servicio.CFDI.Comprobante.ConceptoCuentasPorPagar;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Reporteador.src.Impl.Adaptadores.Concepto.CuentaTerceros.Impuestos.Retenidos
{
    /// <summary>
    /// Adapter intermedio facilitador para el acceso a datos para la extracción de la información correpondiente al comprobante relacionado de un CFDI
    /// </summary>
    public class TerceroRetenidoAdapter : IDisposable
    {
        /// <summary>
        /// Either the injected service or one created on the connection.
        /// </summary>
        private readonly IConceptoPorCuentaTerceroRetenidoService _conceptoRetenidoService;
        private readonly Configuracion configuracion;
        /// <summary>
        /// Cache of third-party withheld taxes for this instance. It is loaded on
        /// construction and cleared by Dispose.
        /// </summary>
        private IEnumerable<PorCuentaTerceroRetenidoModel> _impuestosRetenidos;

        private string _tipoProcedencia;

        public TerceroRetenidoAdapter(IDbConnection connection, TipoProcedencia tipoProcedencia, Configuracion configuracion,
            IConceptoPorCuentaTerceroRetenidoService conceptoRetenidooService = null)
        {
            // Must be set before the load, because the load uses the numeric procedencia.
            _tipoProcedencia = tipoProcedencia.parceTipoProcedenciaToStringnumero();
            _conceptoRetenidoService = conceptoRetenidooService != null ? conceptoRetenidooService :
                new ConceptoPorCuentaTerceroRetenidoService(connection, configuracion: configuracion);
            // Loaded once here. extraer only filters this set in memory.
            _impuestosRetenidos = _conceptoRetenidoService.getAllProcedenciaCFDI(_tipoProcedencia);
            this.configuracion = configuracion;
        }
        /// <summary>
        /// Extrae un IEnumerable de objetos PorCuentaTerceroRetenidoModel mediante un idConcepto y un uuid.
        /// </summary>
        /// <param name="idConcepto"></param>
        /// <param name="uuid"></param>
        /// <returns>"IEnumerable<PorCuentaTerceroRetenidoModel>"</returns>
        /// <exception cref="AdvertenciaException"></exception>
        public IEnumerable<PorCuentaTerceroRetenidoModel> extraer(String idConcepto, String uuid)
        {
            IEnumerable<PorCuentaTerceroRetenidoModel> list = null;
            try
            {
                list = _conceptoRetenidoService.getListWhereUUIDAndIdConceptoAndTipoProcedencia(_impuestosRetenidos,
                    uuid, idConcepto, _tipoProcedencia);
            }
            catch (Exception)
            {
                // Rethrows unchanged, so the stack trace is preserved.
                throw;
            }
            return list;
        }

        public void Dispose()
        {
            if (_impuestosRetenidos != null)
            {
                _impuestosRetenidos.ToList().Clear();
                // Nulls this instance's cache.
                _impuestosRetenidos = null;
            }
        }
    }
}
