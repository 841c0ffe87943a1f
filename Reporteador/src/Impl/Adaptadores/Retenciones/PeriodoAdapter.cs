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
    /// Adapter for the periods complement. Call loadAll, then look up by receipt identifier, then
    /// call Dispose.
    /// </summary>
    public class PeriodoAdapter
    {
        private readonly IPeriodoService _periodoService;
        private String _tipoProcedencia;
        /// <summary>
        /// Per instance, so loading or clearing from one instance affects only that instance.
        /// </summary>
        private IEnumerable<PeriodoModel> _Periodos = null;
        private ParametrosBusquedaSQL _parametrosBusquedaSQL;

        public PeriodoAdapter(
            IDbConnection connection,
            Configuracion configuracion,
            TipoProcedencia tipoProcedencia,
            ParametrosBusquedaSQL parametrosBusquedaSQL,
            IPeriodoService periodoService = null)
        {

            // The origin's string form, used both to load the data and to filter each lookup.
            _tipoProcedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(tipoProcedencia);
            _parametrosBusquedaSQL = parametrosBusquedaSQL;

            // A service passed in is used as is. Otherwise the obsolete constructor builds one
            // with a null repository.
            _periodoService = periodoService ??
            #pragma warning disable CS0618 // El tipo o el miembro están obsoletos
                                        new PeriodoService(connection: connection,
                                               configuracion: configuracion,
                                               peridoRepository: null);
            #pragma warning restore CS0618 // El tipo o el miembro están obsoletos
        }


        /// <summary>
        /// Metodo que carga todos los datos de la tabla con cierta procedencia
        /// </summary>
        public void loadAll()
        {
            // Overwrites this instance's set with the records for this origin and these filters.
            _Periodos = _periodoService.getAllProcedenciaCFDIFull(_tipoProcedencia, _parametrosBusquedaSQL);
        }


        /// <summary>
        /// Metodo que optine los datos de la tabla con filtro de procedencia
        /// </summary>
        /// <param name="uuid">Identificador del comprobante</param>
        /// <returns>Retorna un modelo con los datos de la tabla</returns>
        public PeriodoModel extraerQuick(String uuid)
        {
            PeriodoModel resultado = null;

            try
            {
                // Until loadAll has run, or after Dispose, this returns null without calling the
                // service.
                if (_Periodos != null)
                {
                    resultado = _periodoService.getListWhereFirstOrDefault(_Periodos, uuid, _tipoProcedencia);
                }
            }
            catch (Exception)
            {

                throw;
            }
            return resultado;
        }

        /// <summary>
        /// Identical to extraerQuick, and it has the same null result when no data is loaded.
        /// </summary>
        public PeriodoModel extraerSlow(String uuid)
        {
            PeriodoModel resultado = null;

            try
            {
                if (_Periodos != null)
                {
                    resultado = _periodoService.getListWhereFirstOrDefault(_Periodos, uuid, _tipoProcedencia);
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
            // Safe to call again, since the field is left null.
            if (_Periodos != null)
            {
                _Periodos.ToList().Clear();
                _Periodos = null;
            }
        }

    }
}
