/*
 * Loads ConceptoModel rows for the given comprobantes and one source type through a
 * ConceptoService, keeps them in memory, and answers per-UUID lookups from that list. Run one of
 * the two loaders before any lookup. The loaders differ only in the service query that fills the
 * list; loadAll uses the JoinCuentaTerceros variant. Both lookups filter the same loaded list and
 * return null while nothing is loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.src.Enum;
using Common.src.Model;
using System.Data;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;

namespace Reporteador.src.Impl.Adaptadores.Concepto
{
    public class ConceptosAdapter 
    {
        private readonly IDbConnection? _connection;
        private readonly Configuracion? _configuracion;
        private readonly Common.src.Enum.TipoProcedencia _tipoProcedencia;
        private readonly IEnumerable<ComprobanteModel>? _comprobantes;
        /// <summary>
        /// Filled by whichever loader ran last and null until then, which both lookups treat as
        /// nothing to search.
        /// </summary>
        private List<ConceptoModel>? _conceptoModels;
        public ConceptosAdapter(IDbConnection connection, Configuracion configuracion, Common.src.Enum.TipoProcedencia tipoProcedencia, 
            ParametrosBusquedaSQL parametrosBusquedaSQL, 
            IEnumerable<ComprobanteModel>? comprobantes)
        {
            _connection = connection;
            _configuracion = configuracion;
            _tipoProcedencia = tipoProcedencia;
            _comprobantes = comprobantes;
        }
        public void loadAll()
        {
            _conceptoModels = extraerConceptos();
        }
        public void loadAllPersonalizado()
        {
            _conceptoModels = extraerConceptosPersonalizado();
        }
        private List<ConceptoModel>? extraerConceptosPersonalizado()
        {
            // The service gets only the connection and configuration, and every other constructor
            // argument is null.
            Negocio.src.Contratos.IConceptoService service = new Negocio.Servicio.ConceptoService(
                   _connection,
                   _configuracion,
                   null,
                   null,
                   null,
                   null,
                   null,
                   null,
                   null
                   );
            // The query is scoped to the comprobantes given to the constructor plus the source
            // type. ToList materialises the result once, so each lookup enumerates the in-memory
            // list.
            return service.getAllWhereListUUIDAndTipoProcedencia(_comprobantes, _tipoProcedencia).ToList();
        }
        private List<ConceptoModel>? extraerConceptos()
        {

            Negocio.src.Contratos.IConceptoService service = new Negocio.Servicio.ConceptoService(
                _connection,
                _configuracion,
                null,
                null,
                null,
                null,
                null,
                null,
                null);
            return service.getAllWhereListUUIDAndTipoProcedenciaJoinCuentaTerceros(_comprobantes, _tipoProcedencia).ToList();
        }
        public IEnumerable<ConceptoModel>? extraerQuick(string uuid)
        {
            IEnumerable<ConceptoModel>? r = null;
            if (_conceptoModels != null)
            {
                // UUID matches by substring, so a short value such as a prefix can match several
                // concepts. Procedencia must equal the numeric-string form of the source type. The
                // filter is deferred and only runs when the caller enumerates the result.
                r = _conceptoModels.Where(x => x.UUID.Contains(uuid) && x.Procedencia == Common.src.Enum.ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(_tipoProcedencia));
            }
            return r;
        }
        public IEnumerable<ConceptoModel>? extraerSlow(string uuid)
        {
            IEnumerable<ConceptoModel>? r = null;
            if (_conceptoModels != null)
            {
                r = _conceptoModels.Where(x => x.UUID.Contains(uuid) && x.Procedencia == Common.src.Enum.ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(_tipoProcedencia));
            }
            return r;
        }

    }
}
