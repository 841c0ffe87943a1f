/*
 * Converts the private-school tuition complement between the parsed CFDI object, the stored
 * InstitucionesEducativasPrivadas entity and InstitucionesEducativasPrivadasModel. Two CFDI
 * overloads copy the six complement fields by hand. One ties the result to a concept id, a receipt
 * UUID and an origin code, and the other leaves those links as empty strings. The model and entity
 * paths build a one-map AutoMapper configuration on each call. Every method logs any exception at
 * LOG_INFO and returns instead of throwing. What comes back on failure differs: a new entity from
 * the entity paths, null from the model and collection paths.
 */
using AutoMapper;
using Common.Loggin;
using Common.src.Entidades.Instituciones_Educativas_Privadas;
using Common.src.Enum;
using Common.src.Model.Instituciones_Educativas_Privadas;
using System;
using System.Collections.Generic;

namespace Negocio.src.Mapping.CFDIApi.Instituciones_Educativas_Privadas
{
    public static class InstitucionesEducativasPrivadasExtension
    {
        /// <summary>
        /// Links the entity to its concept through idConcepto and to the receipt through uuid, both
        /// copied as given.
        /// </summary>
        public static Common.src.Entidades.Instituciones_Educativas_Privadas.InstitucionesEducativasPrivadas MapingCFDIToModel(this CFDI.src.Complementos.InstitucionesEducativasPrivadas.InstitucionesEducativasPrivadas institucionesEducativasPrivadas,
            string idConcepto, string uuid, TipoProcedencia TipoProcedencia, Guid guid)
        {
            Common.src.Entidades.Instituciones_Educativas_Privadas.InstitucionesEducativasPrivadas intitucion = new Common.src.Entidades.Instituciones_Educativas_Privadas.InstitucionesEducativasPrivadas();
            try
            {
                intitucion.Version = institucionesEducativasPrivadas.getVersion();
                intitucion.CURP = institucionesEducativasPrivadas.getCURP();
                intitucion.NombreAlumno = institucionesEducativasPrivadas.getNombreAlumno();
                intitucion.NivelEducativo = institucionesEducativasPrivadas.getNivelEducativo();
                intitucion.RfcPago = institucionesEducativasPrivadas.getRfcPago();
                intitucion.AutRVOE = institucionesEducativasPrivadas.getAutRVOE();
                // The origin enum is converted by ParseTipoProcedencia before it is stored, in the
                // same way as the other complement mappers.
                intitucion.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                intitucion.IdGuidConcepto = idConcepto;
                intitucion.UUID = uuid;
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear el complemento servicios InstitucionesEducativasPrivadas | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            // If any getter throws, the fields after it stay unset and the partial entity is
            // returned.
            return intitucion;
        }
        /// <summary>
        /// This parameterless overload copies the same six fields, but it never sets Procedencia
        /// and it makes the concept id and UUID empty strings. The result therefore carries no link
        /// to a concept or a receipt.
        /// </summary>
        public static Common.src.Entidades.Instituciones_Educativas_Privadas.InstitucionesEducativasPrivadas MapingCFDIToModel(this CFDI.src.Complementos.InstitucionesEducativasPrivadas.InstitucionesEducativasPrivadas institucionesEducativasPrivadas)
        {
            Common.src.Entidades.Instituciones_Educativas_Privadas.InstitucionesEducativasPrivadas intitucion = new Common.src.Entidades.Instituciones_Educativas_Privadas.InstitucionesEducativasPrivadas();
            try
            {
                intitucion.Version = institucionesEducativasPrivadas.getVersion();
                intitucion.CURP = institucionesEducativasPrivadas.getCURP();
                intitucion.NombreAlumno = institucionesEducativasPrivadas.getNombreAlumno();
                intitucion.NivelEducativo = institucionesEducativasPrivadas.getNivelEducativo();
                intitucion.RfcPago = institucionesEducativasPrivadas.getRfcPago();
                intitucion.AutRVOE = institucionesEducativasPrivadas.getAutRVOE();
                // These ids are set to empty strings rather than left at null.
                intitucion.IdGuidConcepto = "";
                intitucion.UUID = "";
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear el complemento servicios ACuentaTerceroModel | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return intitucion;
        }

        /// <summary>
        /// Maps the model back to an entity. On failure the empty entity created first is returned.
        /// </summary>
        public static Common.src.Entidades.Instituciones_Educativas_Privadas.InstitucionesEducativasPrivadas MapingModelToEntities(this InstitucionesEducativasPrivadasModel model)
        {
            Common.src.Entidades.Instituciones_Educativas_Privadas.InstitucionesEducativasPrivadas inmueble = new Common.src.Entidades.Instituciones_Educativas_Privadas.InstitucionesEducativasPrivadas();
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    // Only members with matching names are copied, and the configuration is
                    // rebuilt on every call.
                    cfg.CreateMap<InstitucionesEducativasPrivadasModel, Common.src.Entidades.Instituciones_Educativas_Privadas.InstitucionesEducativasPrivadas>();
                });
                IMapper mapper = config.CreateMapper();
                inmueble = mapper.Map<InstitucionesEducativasPrivadasModel, Common.src.Entidades.Instituciones_Educativas_Privadas.InstitucionesEducativasPrivadas>(model);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear el complemento servicios InstitucionesEducativasPrivadas | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return inmueble;
        }
        /// <summary>
        /// Returns null when mapping fails, since the result starts as null, so callers should
        /// check it before iterating.
        /// </summary>
        public static IEnumerable<InstitucionesEducativasPrivadasModel> MapingIEnumerableEntitiesToModel(this IEnumerable<Common.src.Entidades.Instituciones_Educativas_Privadas.InstitucionesEducativasPrivadas> entidad)
        {
            IEnumerable<InstitucionesEducativasPrivadasModel> model = null;
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<Common.src.Entidades.Instituciones_Educativas_Privadas.InstitucionesEducativasPrivadas, InstitucionesEducativasPrivadasModel>();
                });
                IMapper mapper = config.CreateMapper();
                // The element map registered above is applied to each item of the sequence.
                model = mapper.Map<IEnumerable<InstitucionesEducativasPrivadasModel>>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear el complemento servicios InstitucionesEducativasPrivadas | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return model;
        }
        /// <summary>
        /// Unlike the other single-item mappers in this file, the result starts as null, so a
        /// failure returns null rather than an empty model.
        /// </summary>
        public static InstitucionesEducativasPrivadasModel MapingEntitiesToModel(this Common.src.Entidades.Instituciones_Educativas_Privadas.InstitucionesEducativasPrivadas inmueble)
        {
            InstitucionesEducativasPrivadasModel inmuebleModel = null;
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<Common.src.Entidades.Instituciones_Educativas_Privadas.InstitucionesEducativasPrivadas, InstitucionesEducativasPrivadasModel>();
                });
                IMapper mapper = config.CreateMapper();
                inmuebleModel = mapper.Map<Common.src.Entidades.Instituciones_Educativas_Privadas.InstitucionesEducativasPrivadas, InstitucionesEducativasPrivadasModel>(inmueble);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear el complemento servicios InstitucionesEducativasPrivadas | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return inmuebleModel;
        }
    }
}
