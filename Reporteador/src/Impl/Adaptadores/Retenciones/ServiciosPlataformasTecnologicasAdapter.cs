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
    /// Adapter for the digital-platform services complement. Load with loadAll, look records up by
    /// receipt identifier, then call Dispose.
    /// </summary>
    public class ServiciosPlataformasTecnologicasAdapter
    {
        private readonly IServiciosPlataformasTecnologicasService _serviciosPlataformasTecnologicasService;
        private String _tipoProcedencia;
        /// <summary>
        /// Per instance, so loading or disposing through one instance changes only what it sees.
        /// </summary>
        private IEnumerable<ServiciosPlataformasTecnologicaModel> _serviciosPlataformas = null;
        private ParametrosBusquedaSQL _parametrosBusquedaSQL;

        public ServiciosPlataformasTecnologicasAdapter(
            IDbConnection connection,
            Configuracion configuracion,
            TipoProcedencia tipoProcedencia,
            ParametrosBusquedaSQL parametrosBusquedaSQL,
            IServiciosPlataformasTecnologicasService dividendoService = null)
        {

            // The origin converted to its string form and reused for both loading and filtering
            // lookups.
            _tipoProcedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(tipoProcedencia);
            _parametrosBusquedaSQL = parametrosBusquedaSQL;

            // The injected service wins. Otherwise the obsolete constructor is used with a null
            // repository, and its warning is suppressed around that call only.
            _serviciosPlataformasTecnologicasService = dividendoService ??
            #pragma warning disable CS0618 // El tipo o el miembro están obsoletos
                                        new ServiciosPlataformasTecnologicasService(connection: connection,
                                               configuracion: configuracion,
                                               serviciosPlataformasTecnologicasRepository: null);
            #pragma warning restore CS0618 // El tipo o el miembro están obsoletos
        }


        /// <summary>
        /// Metodo que carga todos los datos de la tabla con cierta procedencia
        /// </summary>
        public void loadAll()
        {
            // Replaces this instance's collection with all records for this origin that match the given
            // filters.
            _serviciosPlataformas = _serviciosPlataformasTecnologicasService.getAllProcedenciaCFDIFull(_tipoProcedencia, _parametrosBusquedaSQL);
        }


        /// <summary>
        /// Metodo que optine los datos de la tabla con filtro de procedencia
        /// </summary>
        /// <param name="uuid">Identificador del comprobante</param>
        /// <returns>Retorna un modelo con los datos de la tabla</returns>
        public ServiciosPlataformasTecnologicaModel extraerQuick(String uuid)
        {
            ServiciosPlataformasTecnologicaModel resultado = null;

            try
            {
                // A null collection, before loading or after Dispose, makes the lookup return null
                // without calling the service.
                if (_serviciosPlataformas != null)
                {
                    resultado = _serviciosPlataformasTecnologicasService.getListWhereFirstOrDefault(_serviciosPlataformas, uuid, _tipoProcedencia);
                }
            }
            catch (Exception)
            {

                throw;
            }
            return resultado;
        }

        /// <summary>
        /// Same guard and call as extraerQuick, so the two always agree.
        /// </summary>
        public ServiciosPlataformasTecnologicaModel extraerSlow(String uuid)
        {
            ServiciosPlataformasTecnologicaModel resultado = null;

            try
            {
                if (_serviciosPlataformas != null)
                {
                    resultado = _serviciosPlataformasTecnologicasService.getListWhereFirstOrDefault(_serviciosPlataformas, uuid, _tipoProcedencia);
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
            // Running this twice does no harm, because the field is set to null.
            if (_serviciosPlataformas != null)
            {
                _serviciosPlataformas.ToList().Clear();
                _serviciosPlataformas = null;
            }
        }

    }
}
