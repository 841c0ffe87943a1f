/*
 * Copies the retention period, MesIni, MesFin and Ejercicio, from a CFDI.Periodo into either the
 * Periodo persistence entity or PeriodoModel. It also converts between that entity and the model
 * using per-call AutoMapper configurations. Only the entity overload carries the document uuid and
 * the origin code. Every method logs failures through LoggerService with the period prefix and
 * returns a fallback object or null rather than throwing.
 */
using AutoMapper;
using Common.Loggin;
using Common.src.Entidades.Retenciones;
using Common.src.Enum;
using Common.src.Model.Retencion;
using System;
using System.Collections.Generic;

namespace Negocio.src.Mapping.Retencion
{
    /// <summary>
    /// Extension para el mapeo de las clases tipo EF
    /// </summary>
    public static class PeriodoExtension
    {
        #region Mapeo del CFDI a los modelos..

        /// <summary>
        /// Returns the Periodo entity tied to the given document uuid, with Procedencia derived
        /// from TipoProcedencia.
        /// </summary>
        public static Common.src.Entidades.Retenciones.Periodo
            MapingCFDIToModel(this CFDI.Periodo periodo,
            string uuid, TipoProcedencia TipoProcedencia)
        {
            Common.src.Entidades.Retenciones.Periodo periodoModel = new Common.src.Entidades.Retenciones.Periodo();

            try
            {
                // A null periodo throws here, so the entity comes back with defaults in every
                // field.
                periodoModel.MesIni = periodo.getMesIni();
                periodoModel.MesFin = periodo.getMesFin();
                periodoModel.Ejercicio = periodo.getEjercicio();
                // UUID and Procedencia are set only after all three getters succeed.
                periodoModel.UUID = uuid;
                periodoModel.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
            }
            catch (Exception Ex)
            {
                LoggerService.LogError("Error en mapear el Periodo | " + Ex.Message);
            }

            return periodoModel;
        }


        /// <summary>
        /// Model overload: copies the same three values and leaves UUID and Procedencia as empty
        /// strings.
        /// </summary>
        public static Common.src.Model.Retencion.PeriodoModel
            MapingCFDIToModel(this CFDI.Periodo periodo)
        {
            Common.src.Model.Retencion.PeriodoModel periodoModel = new Common.src.Model.Retencion.PeriodoModel();

            try
            {
                periodoModel.MesIni = periodo.getMesIni();
                periodoModel.MesFin = periodo.getMesFin();
                periodoModel.Ejercicio = periodo.getEjercicio();
                // Skipped when a getter above throws, in which case the model's own defaults
                // remain.
                periodoModel.Procedencia = "";
                periodoModel.UUID = "";
            }
            catch (Exception Ex)
            {
                LoggerService.LogError("Error en mapear el Periodo | " + Ex.Message);
            }

            return periodoModel;
        }
        #endregion

        #region mapeo del modelo a las entidades..
        public static Common.src.Entidades.Retenciones.Periodo
            MapingModelToEntities(this PeriodoModel model)
        {
            // Blank entity returned when mapping fails.
            Common.src.Entidades.Retenciones.Periodo
            periodo = new Common.src.Entidades.Retenciones.Periodo(); ;

            IMapper mapper;

            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<PeriodoModel
                    , Common.src.Entidades.Retenciones.Periodo>());
                mapper = config.CreateMapper();
                // Copies name-matched properties; entity members that have no counterpart in the
                // model keep their defaults.
                periodo = mapper.Map<PeriodoModel, Common.src.Entidades.Retenciones.Periodo>(model);
            }
            catch (Exception Ex)
            {
                LoggerService.LogError("Error en mapear el Periodo | " + Ex.Message);
            }

            return periodo;

        }
        #endregion

        #region mapeo de las entidades a los modelos..
        public static IEnumerable<PeriodoModel>
            MapingIEnumerableEntitiesToModel(this IEnumerable<Common.src.Entidades.Retenciones.Periodo> entidad)
        {
            // Null collection fallback when an exception is caught.
            IEnumerable<PeriodoModel> periodoModel = null;
            IMapper mapper;

            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Common.src.Entidades.Retenciones.Periodo, PeriodoModel>());
                mapper = config.CreateMapper();
                // AutoMapper expands the element map into the sequence mapping.
                periodoModel = mapper.Map<IEnumerable<PeriodoModel>>(entidad);
            }
            catch (Exception Ex)
            {
                LoggerService.LogError("Error en mapear el Periodo | " + Ex.Message);
            }
            return periodoModel;
        }

        public static PeriodoModel
            MapingEntitiesToModel(this Common.src.Entidades.Retenciones.Periodo periodo)
        {
            // Null on failure, unlike the blank-entity fallback of MapingModelToEntities.
            PeriodoModel periodoModel = null;

            IMapper mapper;

            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Common.src.Entidades.Retenciones.Periodo, PeriodoModel>());
                mapper = config.CreateMapper();
                periodoModel = mapper.Map<Common.src.Entidades.Retenciones.Periodo, PeriodoModel>(periodo);
            }
            catch (Exception Ex)
            {
                LoggerService.LogError("Error en mapear el Periodo | " + Ex.Message);
            }

            return periodoModel;
        }
        #endregion
    }
}
