using Common.Contratos;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Negocio.Servicio;
using Negocio.src.Contratos;
using Negocio.src.Contratos.CRUD.Find;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Reporteador.src.Impl.Adaptadores.Concepto.Impuesto.Retenio
{
    /// <summary>
    /// Adapter intermedio facilitador para el acceso a datos para la extracción de la información correpondiente al comprobante relacionado de un CFDI
    /// </summary>
    public class ConceptoRetenidoAdapter : IDisposable
    {
        /// <summary>
        /// Either the injected service or one built on the connection.
        /// </summary>
        private readonly IConceptoRetenidoService _conceptoRetenidoService;
        private readonly Configuracion configuracion;
        /// <summary>
        /// Per-instance cache. Each adapter loads its own, and its Dispose clears only this one.
        /// </summary>
        private IEnumerable<ConceptoImpuestoRetenidoModel> _impuestosRetenidos;

        private string _tipoProcedencia;

        public ConceptoRetenidoAdapter(IDbConnection connection, TipoProcedencia tipoProcedencia, Configuracion configuracion,
            IConceptoRetenidoService conceptoRetenidooService = null)
        {
            // The numeric procedencia string is needed by the load below, so it is set first.
            _tipoProcedencia = tipoProcedencia.parceTipoProcedenciaToStringnumero();
            _conceptoRetenidoService = conceptoRetenidooService != null ? conceptoRetenidooService :
                new ConceptoRetenidoService(connection, configuracion: configuracion);
            // All withheld concept taxes for this procedencia are loaded once. Each extraer call
            // then filters this cache.
            _impuestosRetenidos = _conceptoRetenidoService.getAllProcedenciaCFDI(_tipoProcedencia);
            this.configuracion = configuracion;
        }
        /// <summary>
        /// Extrae un IEnumerable de objetos ConceptoImpuestoRetenidoModel mediante un idConcepto y un uuid.
        /// </summary>
        /// <param name="idConcepto"></param>
        /// <param name="uuid"></param>
        /// <returns>"IEnumerable<ConceptoImpuestoRetenidoModel>"</returns>
        /// <exception cref="AdvertenciaException"></exception>
        public IEnumerable<ConceptoImpuestoRetenidoModel> extraer(String idConcepto, String uuid)
        {
            IEnumerable<ConceptoImpuestoRetenidoModel> list = null;
            try
            {
                list = _conceptoRetenidoService.getListWhereUUIDAndIdConceptoAndTipoProcedencia(_impuestosRetenidos,
                    uuid, idConcepto, _tipoProcedencia);
            }
            catch (Exception)
            {
                // Rethrows unchanged, so the original stack trace is kept.
                throw;
            }
            return list;
        }

        public void Dispose()
        {
            if (_impuestosRetenidos != null)
            {
                _impuestosRetenidos.ToList().Clear();
                // Nulls this instance's cache. Later extraer calls hand null to the service.
                _impuestosRetenidos = null;
            }
        }
    }
}
