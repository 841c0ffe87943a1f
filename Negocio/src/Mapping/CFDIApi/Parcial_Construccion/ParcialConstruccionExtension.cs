/*
 * Maps the CFDI ServicioParcialesConstruccion complement to the ParcialConstruccion entity or
 * model, and converts entities and models with AutoMapper. The CFDI paths read getVersion and
 * getNumPerLicoAut. The entity path adds its own GUID, the UUID, IdGuidComprobante and the origin.
 * Exceptions are logged, not rethrown. Single conversions return an empty or partly filled object,
 * and the list conversion returns null.
 */
using AutoMapper;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Parcial_Construccion;
using System;
using System.Collections.Generic;

namespace Negocio.src.Mapping.CFDIApi.Parcial_Construccion
{
    public static class ParcialConstruccionExtension
    {
        /// <summary>
        /// idGuidParcialConstruccion, uuid and idGuidComprobante are all strings, so a swapped
        /// argument still compiles. Keep this order in every caller.
        /// </summary>
        public static Common.src.Entidades.Parciales_Constrsuccion.ParcialConstruccion MapingCFDIToModel(this CFDI.src.Complementos.Servicio_Parciales_Construccion.ServicioParcialesConstruccion parcialesConstruccion, string idGuidParcialConstruccion, string uuid, TipoProcedencia TipoProcedencia, string idGuidComprobante)
        {
            Common.src.Entidades.Parciales_Constrsuccion.ParcialConstruccion ModelR = new Common.src.Entidades.Parciales_Constrsuccion.ParcialConstruccion();

            try
            {
                // If a getter throws, the later fields, including the GUIDs and UUID, stay
                // unassigned, since the catch only logs.
                ModelR.version = parcialesConstruccion.getVersion();
                ModelR.numeroPerLicoAut = parcialesConstruccion.getNumPerLicoAut();
                // The Inmueble mapper stores a field with this same name, so its rows can be
                // joined to this one when callers pass the same value to both.
                ModelR.IdGuidParcialConstruccion = idGuidParcialConstruccion;
                ModelR.UUID = uuid;
                ModelR.IdGuidComprobante = idGuidComprobante;
                ModelR.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);

            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear el complemento servicios parciales construccion | " + e.Message, TipoLog.LOG_INFO);
            }

            return ModelR;
        }

        /// <summary>
        /// Model overload: only Version and NumeroPerLicoAut are filled, with no identifiers or
        /// origin.
        /// </summary>
        public static ParcialConstruccionModel MapingCFDIToModel(this CFDI.src.Complementos.Servicio_Parciales_Construccion.ServicioParcialesConstruccion parcialCFDI)
        {
            ParcialConstruccionModel parcialConstruccion = new ParcialConstruccionModel();
            try
            {

                parcialConstruccion.Version = parcialCFDI.getVersion();
                parcialConstruccion.NumeroPerLicoAut = parcialCFDI.getNumPerLicoAut();

            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear el complemento servicios parciales construccion | " + e.Message, TipoLog.LOG_INFO);
            }

            return parcialConstruccion;
        }

        public static Common.src.Entidades.Parciales_Constrsuccion.ParcialConstruccion MapingModelToEntities(this ParcialConstruccionModel model)
        {
            Common.src.Entidades.Parciales_Constrsuccion.ParcialConstruccion entidad = new Common.src.Entidades.Parciales_Constrsuccion.ParcialConstruccion();
            try
            {
                // The configuration is rebuilt on every call. On an exception, the empty entity
                // created above is returned.
                var config = new MapperConfiguration(
                    cfg => cfg.CreateMap<ParcialConstruccionModel, Common.src.Entidades.Parciales_Constrsuccion.ParcialConstruccion>());
                var mapper = config.CreateMapper();
                entidad = mapper.Map<ParcialConstruccionModel, Common.src.Entidades.Parciales_Constrsuccion.ParcialConstruccion>(model);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear el complemento servicios parciales construccion | " + e.Message, TipoLog.LOG_INFO);
            }
            return entidad;
        }

        public static ParcialConstruccionModel MapingEntitiesToModel(this Common.src.Entidades.Parciales_Constrsuccion.ParcialConstruccion entidad)
        {
            ParcialConstruccionModel ParcialConstruccion = new ParcialConstruccionModel();
            try
            {
                // This is the reverse direction with the same per-call configuration. A failure
                // returns the empty model created above.
                var config = new MapperConfiguration(
                    cfg => cfg.CreateMap<Common.src.Entidades.Parciales_Constrsuccion.ParcialConstruccion, ParcialConstruccionModel>());
                var mapper = config.CreateMapper();
                ParcialConstruccion = mapper.Map<Common.src.Entidades.Parciales_Constrsuccion.ParcialConstruccion, ParcialConstruccionModel>(entidad);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear el complemento servicios parciales construccion | " + e.Message, TipoLog.LOG_INFO);
            }
            return ParcialConstruccion;
        }
        /// <summary>
        /// Returns null, not an empty sequence, if mapping throws, so callers must handle null.
        /// </summary>
        public static IEnumerable<ParcialConstruccionModel> MapingIEnumerableEntitiesToModel(this IEnumerable<Common.src.Entidades.Parciales_Constrsuccion.ParcialConstruccion> entidad)
        {
            IEnumerable<ParcialConstruccionModel> listaComplemento = null;
            try
            {
                // One configuration per call covers every element in the sequence.
                var config = new MapperConfiguration(
            cfg => cfg.CreateMap<Common.src.Entidades.Parciales_Constrsuccion.ParcialConstruccion, ParcialConstruccionModel>());
                var mapper = config.CreateMapper();
                listaComplemento = mapper.Map<IEnumerable<ParcialConstruccionModel>>(entidad);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear el complemento servicios parciales construccion | " + e.Message, TipoLog.LOG_INFO);
            }
            return listaComplemento;
        }
    }
}
