/*
 * Converts share-disposal retention data between three shapes: the CFDI EnajenaciondeAcciones
 * complement, the persistence entity Common.src.Entidades.Retenciones.Enajenacion, and
 * EnajenacionModel. The CFDI overloads copy values by hand through the complement's getters. The
 * model and entity conversions match properties by name through an AutoMapper configuration built
 * anew on each call, so no state is kept between calls. Each method catches any exception, logs
 * its message through LoggerService and still returns a fallback value, so callers never see the
 * exception itself.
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
    public static class EnajenacionExtension
    {
        #region Mapeo del CFDI a los modelos..

        /// <summary>
        /// Despite its name, this overload returns the persistence entity, stamped with the
        /// caller's uuid and an origin code derived from TipoProcedencia. On failure it returns the
        /// partly filled entity, never null.
        /// </summary>
        public static Common.src.Entidades.Retenciones.Enajenacion
            MapingCFDIToModel(this CFDI.src.Complementos.EnajenaciondeAcciones.EnajenaciondeAcciones enajenaciondeAcciones ,
            string uuid, TipoProcedencia TipoProcedencia)
        {
            Common.src.Entidades.Retenciones.Enajenacion enajenacionModel = new Common.src.Entidades.Retenciones.Enajenacion();

            try
            {
                // If enajenaciondeAcciones is null, this first getter throws and the catch logs
                // it. Every field then keeps its default, including UUID and Procedencia.
                enajenacionModel.Version = enajenaciondeAcciones.getVersion();
                enajenacionModel.ContratoIntermediacion = enajenaciondeAcciones?.getContratoIntermediacion();
                enajenacionModel.Ganancia = enajenaciondeAcciones.getGanancia();
                enajenacionModel.Perdida = enajenaciondeAcciones.getPerdida();
                // UUID and Procedencia are assigned last, so an exception in any getter above
                // leaves them unset as well.
                enajenacionModel.UUID = uuid;
                enajenacionModel.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
            }
            catch (Exception Ex)
            {
                LoggerService.LogError("Error en mapear los enajenaciones | " + Ex.Message);
            }

            return enajenacionModel;
        }


        /// <summary>
        /// Returns the model with no document context: Procedencia and UUID become empty strings
        /// instead of caller-supplied values.
        /// </summary>
        public static Common.src.Model.Retencion.EnajenacionModel
            MapingCFDIToModel(this CFDI.src.Complementos.EnajenaciondeAcciones.EnajenaciondeAcciones enajenaciondeAcciones)
        {
            Common.src.Model.Retencion.EnajenacionModel enajenacionModel = new Common.src.Model.Retencion.EnajenacionModel();

            try
            {
                enajenacionModel.Version = enajenaciondeAcciones.getVersion();
                enajenacionModel.ContratoIntermediacion = enajenaciondeAcciones?.getContratoIntermediacion();
                enajenacionModel.Ganancia = enajenaciondeAcciones.getGanancia();
                enajenacionModel.Perdida = enajenaciondeAcciones.getPerdida();
                enajenacionModel.Procedencia = "";
                enajenacionModel.UUID = "";
            }
            catch (Exception Ex)
            {
                LoggerService.LogError("Error en mapear los enajenaciones | " + Ex.Message);
            }

            return enajenacionModel;
        }
        #endregion

        #region mapeo del modelo a las entidades..
        /// <summary>
        /// Copies an EnajenacionModel into a new entity by AutoMapper name matching. The
        /// configuration is never validated, so entity members with no same-named model property
        /// keep their defaults.
        /// </summary>
        public static Common.src.Entidades.Retenciones.Enajenacion
            MapingModelToEntities(this EnajenacionModel model)
        {
            // Preset to a blank entity so that a failed configuration or map hands back this
            // instance rather than null.
            Common.src.Entidades.Retenciones.Enajenacion
            enajenacion = new Common.src.Entidades.Retenciones.Enajenacion(); ;

            IMapper mapper;

            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<EnajenacionModel
                    , Common.src.Entidades.Retenciones.Enajenacion>());
                mapper = config.CreateMapper();
                enajenacion = mapper.Map<EnajenacionModel, Common.src.Entidades.Retenciones.Enajenacion>(model);
            }
            catch (Exception Ex)
            {
                LoggerService.LogError("Error en mapear los enajenaciones | " + Ex.Message);
            }

            return enajenacion;

        }
        #endregion

        #region mapeo de las entidades a los modelos..
        /// <summary>
        /// Maps a sequence of entities to models; enajHis stays null if configuration or mapping
        /// throws.
        /// </summary>
        public static IEnumerable<EnajenacionModel>
            MapingIEnumerableEntitiesToModel(this IEnumerable<Common.src.Entidades.Retenciones.Enajenacion> entidad)
        {
            IEnumerable<EnajenacionModel> enajHis = null;
            IMapper mapper;

            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Common.src.Entidades.Retenciones.Enajenacion, EnajenacionModel>());
                mapper = config.CreateMapper();
                // Only the element map is declared; AutoMapper derives the collection mapping from
                // it.
                enajHis = mapper.Map<IEnumerable<EnajenacionModel>>(entidad);
            }
            catch (Exception Ex)
            {
                LoggerService.LogError("Error en mapear los enajenaciones | " + Ex.Message);
            }
            return enajHis;
        }

        public static EnajenacionModel
            MapingEntitiesToModel(this Common.src.Entidades.Retenciones.Enajenacion enajenacion)
        {
            // Unlike MapingModelToEntities, the fallback here is null, so a logged failure reaches
            // the caller as a null model.
            EnajenacionModel enajenacionModel = null;

            IMapper mapper;

            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Common.src.Entidades.Retenciones.Enajenacion, EnajenacionModel>());
                mapper = config.CreateMapper();
                enajenacionModel = mapper.Map<Common.src.Entidades.Retenciones.Enajenacion, EnajenacionModel>(enajenacion);
            }
            catch (Exception Ex)
            {
                LoggerService.LogError("Error en mapear los enajenaciones | " + Ex.Message);
            }

            return enajenacionModel;
        }
        #endregion
    }
}
