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
    /// Adapter for the prizes complement. The lifecycle is loadAll, then lookups by receipt
    /// identifier, then Dispose.
    /// </summary>
    public class PremiosAdapter
    {
        private readonly IPremioService _premioService;
        private String _tipoProcedencia;
        private Common.src.Model.Parametros.ParametrosBusquedaSQL _parametrosBusquedaSQL;

        /// <summary>
        /// Per instance, so each PremiosAdapter reads and replaces only its own loaded set.
        /// </summary>
        private IEnumerable<PremioModel> _premios = null;

        public PremiosAdapter(
            IDbConnection connection,
            Configuracion configuracion,
            TipoProcedencia tipoProcedencia,
            Common.src.Model.Parametros.ParametrosBusquedaSQL parametrosBusquedaSQL,
            IPremioService premioService = null)
        {

            // The origin in string form, reused for the load and for each lookup's filter.
            _tipoProcedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(tipoProcedencia);
            _parametrosBusquedaSQL = parametrosBusquedaSQL;

            // Prefers the injected service, falling back to the obsolete constructor with a null
            // repository.
            _premioService = premioService ??
            #pragma warning disable CS0618 // El tipo o el miembro están obsoletos
                                        new PremioService(connection: connection,
                                               configuracion: configuracion,
                                               premioRepository: null);
            #pragma warning restore CS0618 // El tipo o el miembro están obsoletos
        }


        /// <summary>
        /// Metodo que carga todos los datos de la tabla con cierta procedencia
        /// </summary>
        public void loadAll()
        {
            // Loads every prize record for this origin that matches the search filters into the
            // field of this instance.
            _premios = _premioService.getAllProcedenciaCFDIFull(_tipoProcedencia, _parametrosBusquedaSQL);
        }


        /// <summary>
        /// Metodo que optine los datos de la tabla con filtro de procedencia
        /// </summary>
        /// <param name="uuid">Identificador del comprobante</param>
        /// <returns>Retorna un modelo con los datos de la tabla</returns>
        public PremioModel extraerQuick(String uuid)
        {
            PremioModel resultado = null;
            try
            {
                // The guard is on the service, so the service is called even when nothing is
                // loaded and receives a null collection.
                if (_premioService != null)
                {
                    resultado = _premioService.getListWhereFirstOrDefault(_premios, uuid, _tipoProcedencia);

                }
            }
            catch (Exception)
            {

                throw;
            }
            return resultado;
        }

        /// <summary>
        /// Unlike extraerQuick, this guards on the loaded data and returns null when nothing has
        /// been loaded.
        /// </summary>
        public PremioModel extraerSlow(String uuid)
        {
            PremioModel resultado = null;
            try
            {
                if (_premios != null)
                {
                    resultado = _premioService.getListWhereFirstOrDefault(_premios, uuid, _tipoProcedencia);
                    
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
            // Leaves the field null, so repeated calls do nothing.
            if (_premios != null)
            {
                _premios.ToList().Clear();
                _premios = null;
            }
        }

    }
}
