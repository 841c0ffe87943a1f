/*
 * Converts a severance payment between the parsed CFDI SeparacionIndemimnizacion node, the
 * SeparacionIndemnizacion entity and the SeparacionIndemnizacionModel. The CFDI is read through
 * its getters, and the cumulative and non-cumulative income amounts come from a nested ingreso
 * object. The entity overload also records the UUID, origin and the perceptions key passed in.
 * Entity and model are converted both ways by AutoMapper. Each method logs any exception and
 * returns its partly built result.
 */
using AccesoDatos.Entities.Nomina.Nomina12;
using AutoMapper;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Nomina._1_2;
using System;
using System.Collections.Generic;

namespace VersionImpresaPDF.src.Mappers.CFDIApi.Nomina12
{
    public class SeparacionIndemimnizacionExtension {
        /// <summary>
        /// The entity is linked to its perceptions summary by IdGuidPercepciones, not to the
        /// payroll directly.
        /// </summary>
        public static SeparacionIndemnizacion MapingCFDIToModel(CFDI.src.Complementos.Nomina.SeparacionIndemimnizacion seperaacionCFDI, string uuid, TipoProcedencia TipoProcedencia, string IdGuidPercepciones) {
            var model = new SeparacionIndemnizacion();
            try
            {
                model.TotalPagado = seperaacionCFDI.getTotalPagado();
                // The value of getNumeroAnosServicio is stored in NumeroAnoServicio.
                model.NumeroAnoServicio = seperaacionCFDI.getNumeroAnosServicio();
                model.UltimoSueldoMensualOrdinario = seperaacionCFDI.getUltimoSueldoMensualOrdinario();
                // If getIngreso() returns null, both income fields stay at their defaults and the
                // remaining fields are still assigned.
                var ingreso = seperaacionCFDI.getIngreso();
                if (ingreso != null)
                {
                    model.IngresoAcomulable = ingreso.getIngresosAcomulable();
                    model.IngresoNoAcoumulable = ingreso.getIngresosNoAcomulable();
                }
                // Origin, UUID and key are assigned after the income block, so they are set
                // whether or not ingreso was present.
                model.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                model.UUID = uuid;
                model.IdGuidPercepciones = IdGuidPercepciones;
            }
            catch (Exception x)
            {
                LoggerService.LogError("Error en mapear los datos de SeparacionIndemnizacion V12 | " + x.Message);
            }

            return model;
        }

        /// <summary>
        /// Returns a model without origin or keys.
        /// </summary>
        public static SeparacionIndemnizacionModel MapingCFDIToModel(CFDI.src.Complementos.Nomina.SeparacionIndemimnizacion seperaacionCFDI) {
            SeparacionIndemnizacionModel modelo = new SeparacionIndemnizacionModel();

            try
            {
                modelo.TotalPagado = seperaacionCFDI.getTotalPagado();
                modelo.NumeroAnoServicio = seperaacionCFDI.getNumeroAnosServicio();
                modelo.UltimoSueldoMensualOrdinario = seperaacionCFDI.getUltimoSueldoMensualOrdinario();
                // Unlike the overload above, getIngreso() is not checked here. If it returns null,
                // the exception is caught and logged, and the model keeps TotalPagado,
                // NumeroAnoServicio and UltimoSueldoMensualOrdinario with both income fields at
                // their defaults.
                modelo.IngresoAcomulable = seperaacionCFDI.getIngreso().getIngresosAcomulable();
                // getIngreso() is called a second time instead of reusing the first result.
                modelo.IngresoNoAcoumulable = seperaacionCFDI.getIngreso().getIngresosNoAcomulable();

            }
            catch (Exception x)
            {
                LoggerService.LogError("Error en mapear los datos de SeparacionIndemnizacion V12 | " + x.Message);
            }

            return modelo;
        }

        public static SeparacionIndemnizacion MapingModelToEntities(SeparacionIndemnizacionModel model) {
            SeparacionIndemnizacion p = new SeparacionIndemnizacion();
            try
            {
                // AutoMapper copies properties whose names match on both types. The configuration
                // is built again on every call.
                var configurationMapper = new MapperConfiguration(cfg => cfg.CreateMap<SeparacionIndemnizacionModel, SeparacionIndemnizacion>());
                IMapper iMapper = configurationMapper.CreateMapper();
                p = iMapper.Map<SeparacionIndemnizacionModel, SeparacionIndemnizacion>(model);
            }
            catch (Exception x)
            {
                LoggerService.LogError("Error en mapear SeparacionIndemnizacion | " + x.Message);

            }
            return p;
        }

        public static SeparacionIndemnizacionModel MapingEntitiesToModel(SeparacionIndemnizacion entidad) {
            SeparacionIndemnizacionModel p = new SeparacionIndemnizacionModel();
            try
            {
                var configurationMapper = new MapperConfiguration(cfg => cfg.CreateMap<SeparacionIndemnizacion, SeparacionIndemnizacionModel>());
                IMapper iMapper = configurationMapper.CreateMapper();
                // On failure the empty model created above is returned.
                p = iMapper.Map<SeparacionIndemnizacion, SeparacionIndemnizacionModel>(entidad);
            }
            catch (Exception x)
            {
                LoggerService.LogError("Error en mapear SeparacionIndemnizacion | " + x.Message);

            }
            return p;
        }

        public static IEnumerable<SeparacionIndemnizacionModel> MapingIEnumerableEntitiesToModel(IEnumerable<SeparacionIndemnizacion> entidad) {
            IEnumerable<SeparacionIndemnizacionModel> p = null;
            try
            {
                var configurationMapper = new MapperConfiguration(cfg => cfg.CreateMap<SeparacionIndemnizacion, SeparacionIndemnizacionModel>());
                IMapper iMapper = configurationMapper.CreateMapper();
                // Each element uses the map registered above. Null is returned if mapping throws.
                p = iMapper.Map<IEnumerable<SeparacionIndemnizacionModel>>(entidad);
            }
            catch (Exception x)
            {
                LoggerService.LogError("Error en mapear SeparacionIndemnizacion | " + x.Message);

            }
            return p;
        }
    }
}
