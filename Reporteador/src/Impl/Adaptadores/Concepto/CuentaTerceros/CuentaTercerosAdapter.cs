using AccesoDatos.src.Contratos;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Model.ConceptoPorCuentaParte;
using Negocio.src.Contratos;
using Negocio.src.Servicio.CFDI.Comprobante.ConceptoCuentasPorPagar;
using System.Collections.Generic;
using System.Data;

namespace Reporteador.src.Impl.Adaptadores.Concepto.CuentaTerceros
{
    /// <summary>
    /// Adapter intermedio facilitador para el acceso a datos para la extracción de la información correpondiente al comprobante relacionado de un CFDI
    /// </summary>
    public class CuentaTercerosAdapter
    {
        private IConceptoPorCuentaTerceroService _conceptoPorCuentaTerceroService;

        private readonly Configuracion configuracion;
        /// <summary>
        /// Static, so all instances share it, and each construction replaces it.
        /// </summary>
        private static IEnumerable<PorCuentaTerceroModel> _porCuentaTerceroModels;

        private string _tipoProcedencia;

        public CuentaTercerosAdapter(IDbConnection connection, TipoProcedencia tipoProcedencia, Configuracion configuracion)
        {
            _conceptoPorCuentaTerceroService = new ConceptoPorCuentaTerceroService(connection, configuracion: configuracion);
            _tipoProcedencia = tipoProcedencia.parceTipoProcedenciaToStringnumero();
            // This runs with the procedencia field assigned from the constructor parameter.
            _porCuentaTerceroModels = _conceptoPorCuentaTerceroService.getAllProcedenciaCFDI(_tipoProcedencia);

            this.configuracion = configuracion;
        }
    }
}
