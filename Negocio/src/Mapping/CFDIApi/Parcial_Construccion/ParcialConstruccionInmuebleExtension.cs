/*
 * Maps the Inmueble node of the partial construction complement to the ParcialConstruccionInmueble
 * entity or model, and converts between entity and model with AutoMapper. The CFDI paths copy nine
 * address fields through getters, and only the entity path records origin and real identifiers.
 * Failures are logged and swallowed, but the fallbacks differ. The CFDI mappers and
 * MapingModelToEntities return an instance, while MapingEntitiesToModel and the list converter
 * return null.
 */
using AutoMapper;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Parcial_Construccion;
using System;
using System.Collections.Generic;

namespace Negocio.src.Mapping.CFDIApi.Parcial_Construccion
{
    public static class ParcialConstruccionInmuebleExtension
    {
        /// <summary>
        /// Unlike ParcialConstruccionExtension, this takes no comprobante GUID. The link to the
        /// complement is idGuidParcialConstruccion, which comes before uuid and must not be swapped
        /// with it, since both are strings.
        /// </summary>
        public static Common.src.Entidades.Parciales_Constrsuccion.ParcialConstruccionInmueble MapingCFDIToModel(this CFDI.src.Complementos.Servicio_Parciales_Construccion.Inmueble InmuebleCFDI, string idGuidParcialConstruccion, string uuid, TipoProcedencia TipoProcedencia)
        {
            Common.src.Entidades.Parciales_Constrsuccion.ParcialConstruccionInmueble ModelR = new Common.src.Entidades.Parciales_Constrsuccion.ParcialConstruccionInmueble();
            try
            {
                // If a getter throws, the earlier address fields stay set, and the later ones plus
                // origin and identifiers stay at their defaults.
                ModelR.Calle = InmuebleCFDI.getCalle();
                ModelR.NumeroExterior = InmuebleCFDI.getNumeroExterior();
                ModelR.NumeroInterior = InmuebleCFDI.getNumeroInterior();
                ModelR.Colonia = InmuebleCFDI.getColonia();
                ModelR.Localidad = InmuebleCFDI.getLocalidad();
                ModelR.Referencia = InmuebleCFDI.getReferencia();
                ModelR.Municipio = InmuebleCFDI.getMunicipio();
                ModelR.Estado = InmuebleCFDI.getEstado();
                ModelR.CodigoPostal = InmuebleCFDI.getCodigoPostal();
                ModelR.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                // This value matches the IdGuidParcialConstruccion that
                // ParcialConstruccionExtension stores on the complement entity, which is what ties
                // this inmueble row to that row.
                ModelR.IdGuidParcialConstruccion = idGuidParcialConstruccion;
                ModelR.UUID = uuid;

            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear el complemento servicios parciales construccion inmueble | " + e.Message, TipoLog.LOG_INFO);
            }

            return ModelR;
        }

        /// <summary>
        /// Model overload: copies the same nine address fields but records no origin.
        /// </summary>
        public static ParcialConstruccionInmuebleModel MapingCFDIToModel(this CFDI.src.Complementos.Servicio_Parciales_Construccion.Inmueble InmuebleCFDI)
        {
            ParcialConstruccionInmuebleModel ModelR = new ParcialConstruccionInmuebleModel();
            try
            {
                ModelR.Calle = InmuebleCFDI.getCalle();
                ModelR.NumeroExterior = InmuebleCFDI.getNumeroExterior();
                ModelR.NumeroInterior = InmuebleCFDI.getNumeroInterior();
                ModelR.Colonia = InmuebleCFDI.getColonia();
                ModelR.Localidad = InmuebleCFDI.getLocalidad();
                ModelR.Referencia = InmuebleCFDI.getReferencia();
                ModelR.Municipio = InmuebleCFDI.getMunicipio();
                ModelR.Estado = InmuebleCFDI.getEstado();
                ModelR.CodigoPostal = InmuebleCFDI.getCodigoPostal();
                // Both identifiers are set to empty strings instead of the values the entity
                // overload receives. A caller that needs them must assign them afterwards.
                ModelR.IdGuidParcialConstruccion = "";
                ModelR.UUID = "";
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear el complemento servicios parciales construccion inmueble | " + e.Message, TipoLog.LOG_INFO);
            }

            return ModelR;
        }

        public static Common.src.Entidades.Parciales_Constrsuccion.ParcialConstruccionInmueble MapingModelToEntities(this ParcialConstruccionInmuebleModel model)
        {
            Common.src.Entidades.Parciales_Constrsuccion.ParcialConstruccionInmueble entidad = new Common.src.Entidades.Parciales_Constrsuccion.ParcialConstruccionInmueble();
            try
            {
                // The configuration is rebuilt on every call. On an exception, the empty entity
                // created above is returned after logging.
                var config = new MapperConfiguration(
                    cfg => cfg.CreateMap<ParcialConstruccionInmuebleModel, Common.src.Entidades.Parciales_Constrsuccion.ParcialConstruccionInmueble>());
                var mapper = config.CreateMapper();
                entidad = mapper.Map<ParcialConstruccionInmuebleModel, Common.src.Entidades.Parciales_Constrsuccion.ParcialConstruccionInmueble>(model);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear el complemento servicios parciales construccion inmueble | " + e.Message, TipoLog.LOG_INFO);
            }
            return entidad;
        }

        public static IEnumerable<ParcialConstruccionInmuebleModel> MapingIEnumerableEntitiesToModel(this IEnumerable<Common.src.Entidades.Parciales_Constrsuccion.ParcialConstruccionInmueble> entidad)
        {
            // Returns null on failure rather than an empty sequence, so callers must test for null
            // before enumerating.
            IEnumerable<ParcialConstruccionInmuebleModel> listaComplemento = null;
            try
            {
                // One configuration per call is applied to each element of the sequence.
                var config = new MapperConfiguration(
            cfg => cfg.CreateMap<Common.src.Entidades.Parciales_Constrsuccion.ParcialConstruccionInmueble, ParcialConstruccionInmuebleModel>());
                var mapper = config.CreateMapper();
                listaComplemento = mapper.Map<IEnumerable<ParcialConstruccionInmuebleModel>>(entidad);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear el complemento servicios parciales construccion inmueble | " + e.Message, TipoLog.LOG_INFO);
            }
            return listaComplemento;
        }

        public static ParcialConstruccionInmuebleModel MapingEntitiesToModel(this Common.src.Entidades.Parciales_Constrsuccion.ParcialConstruccionInmueble inmueble)
        {
            // This starts as null, so unlike the other single-object converters, a failed mapping
            // returns null here. Callers must check the result before using it.
            ParcialConstruccionInmuebleModel model = null;
            try
            {
                // The configuration is built fresh on each call, as in the other converters in
                // this class.
                var config = new MapperConfiguration(
                     cfg => cfg.CreateMap<Common.src.Entidades.Parciales_Constrsuccion.ParcialConstruccionInmueble, ParcialConstruccionInmuebleModel>());
                var mapper = config.CreateMapper();
                model = mapper.Map<Common.src.Entidades.Parciales_Constrsuccion.ParcialConstruccionInmueble, ParcialConstruccionInmuebleModel>(inmueble);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear el complemento servicios parciales construccion inmueble | " + e.Message, TipoLog.LOG_INFO);
            }
            return model;
        }
    }
}
