using AccesoDatos.src.Contratos;
using Common.Contratos;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Negocio.Servicio;
using Negocio.src.Contratos;
using Negocio.src.Contratos.CRUD.Find;
using Negocio.src.Mappers.Listados;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Reporteador.src.Impl.Adaptadores.Concepto.Impuesto.Trasladado
{
    /// <summary>
    /// Adapter intermedio facilitador para el acceso a datos para la extracción de la información correpondiente al comprobante relacionado de un CFDI
    /// </summary>
    public class ConceptoTrasladadoAdapter : IDisposable
    {
        /// <summary>
        /// Either the injected service or one built on the connection, so tests can supply their
        /// own.
        /// </summary>
        private readonly IConceptoTrasladadoService _conceptoTrasladadoService;
        private readonly Configuracion configuracion;
        /// <summary>
        /// Cache owned by this instance. Dispose on this instance clears it.
        /// </summary>
        private IEnumerable<ConceptoImpuestoTrasladadoModel> _conceptoImpuestosTrasladados;

        private string _tipoProcedencia;

        public ConceptoTrasladadoAdapter(IDbConnection connection, TipoProcedencia tipoProcedencia, Configuracion configuracion,
            IConceptoTrasladadoService conceptoTrasladadoService = null)
        {
            // The procedencia string must be set before the load below, because the load uses it.
            _tipoProcedencia = tipoProcedencia.parceTipoProcedenciaToStringnumero();
            // A null argument falls back to the concrete service on the given connection.
            _conceptoTrasladadoService = conceptoTrasladadoService != null ? conceptoTrasladadoService :
                new ConceptoTrasladadoService(connection, configuracion: configuracion);
            // All transferred concept taxes for this procedencia are read once. Each extraer call
            // then filters in memory.
            _conceptoImpuestosTrasladados = _conceptoTrasladadoService.getAllProcedenciaCFDI(_tipoProcedencia);
            this.configuracion = configuracion;
        }
        /// <summary>
        /// Extrae un IEnumerable de objetos ConceptoImpuestoTrasladadoModel mediante un idConcepto y un uuid.
        /// </summary>
        /// <param name="idConcepto"></param>
        /// <param name="uuid"></param>
        /// <returns>"IEnumerable<ConceptoImpuestoTrasladadoModel>"</returns>
        /// <exception cref="AdvertenciaException"></exception>
        public IEnumerable<ConceptoImpuestoTrasladadoModel> extraer(String idConcepto, String uuid)
        {
            IEnumerable<ConceptoImpuestoTrasladadoModel> list = null;
            try
            {
                list = _conceptoTrasladadoService.getListWhereUUIDAndIdConceptoAndTipoProcedencia(_conceptoImpuestosTrasladados, uuid, idConcepto, _tipoProcedencia);
            }
            catch (Exception)
            {
                // Rethrows without wrapping, so the stack trace is preserved.
                throw;
            }
            return list;
        }

        public void Dispose()
        {
            if (_conceptoImpuestosTrasladados != null)
            {
                _conceptoImpuestosTrasladados.ToList().Clear();
                // After this, extraer passes a null cache to the service.
                _conceptoImpuestosTrasladados = null;
            }
        }
    }
}
