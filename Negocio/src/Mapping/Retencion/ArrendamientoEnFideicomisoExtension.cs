/*
 * Fills the ArrendamientoEnFideicomiso entity and ArrendamientoEnFideicomisoModel from the CFDI
 * complement of the same name, and converts between entity and model with AutoMapper. The two CFDI
 * overloads read the complement through its getter methods in a fixed order. The entity overload
 * also stores the given uuid and a Procedencia string derived from TipoProcedencia, while the
 * model overload sets both to empty strings. Each method catches and logs its own exceptions and
 * returns whatever it holds at that point. A caller may therefore get a partly filled object, an
 * empty object or null instead of an exception.
 */
using Common.Loggin;
using Common.src.Entidades.Retenciones;
using Common.src.Enum;
using Common.src.Model.Retencion;
using AutoMapper;
using System;
using System.Collections.Generic;
using ArrendamientoEnFideicomisoCFDI = CFDI.src.Complementos.ArrendamientoEnFideicomiso.ArrendamientoEnFideicomiso;

namespace Negocio.src.Mapping.Retencion
{
    public static class ArrendamientoEnFideicomisoExtension
    {
        /// <summary>
        /// Avilita el mapeo de ArrendamientoEnFideicomiso de Type CFDI a Type ArrendamientoEnFideicomiso
        /// </summary>
        /// <param name="arrendamientoEnFideicomiso"></param>
        /// <returns></returns>
        public static ArrendamientoEnFideicomiso MapingCFDIToModel(this ArrendamientoEnFideicomisoCFDI arrendamientoEnFideicomiso, string uuid, TipoProcedencia TipoProcedencia)
        {
            // The entity is created before the try, so if a getter throws, the fields already
            // copied are kept and the rest stay at their defaults.
            ArrendamientoEnFideicomiso arrendamiento = new ArrendamientoEnFideicomiso();

            try
            {
                // The null-conditional call protects only this line. With a null source, Version
                // becomes null and the next line throws. The catch then returns an object in which
                // every other field, UUID and Procedencia included, is unset.
                arrendamiento.Version = arrendamientoEnFideicomiso?.getVersion();
                arrendamiento.PagProvEfecPorFiduc = arrendamientoEnFideicomiso.getPagProvEfecPorFiduc();
                arrendamiento.RendimFideicom = arrendamientoEnFideicomiso.getRendimFideicom();
                arrendamiento.DeduccCorresp = arrendamientoEnFideicomiso.getDeduccCorresp();
                arrendamiento.MontTotRet = arrendamientoEnFideicomiso.getMontTotRet();
                arrendamiento.MontResFiscDistFibras = arrendamientoEnFideicomiso.getMontResFiscDistFibras();
                arrendamiento.MontOtrosConceptDistr = arrendamientoEnFideicomiso.getMontOtrosConceptDistr();
                arrendamiento.DescrMontOtrosConceptDistr = arrendamientoEnFideicomiso?.getDescrMontOtrosConceptDistr();
                // UUID and Procedencia are set last, so any exception in the getters above leaves
                // them unset even on an object that is otherwise filled.
                arrendamiento.UUID = uuid;
                // ParseTipoProcedencia turns the TipoProcedencia argument into the string stored
                // in Procedencia.
                arrendamiento.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);

            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear los ArrendamientoEnFideicomiso | " + e.Message, TipoLog.LOG_INFO);
            }
            return arrendamiento;
        }
     

        /// <summary>
        /// Avilita el mapeo de ArrendamientoEnFideicomiso de Type CFDI a Type ArrendamientoEnFideicomisoModel
        /// </summary>
        /// <param name="arrendamientoEnFideicomiso"></param>
        /// <returns></returns>
        public static ArrendamientoEnFideicomisoModel MapingCFDIToModel(this ArrendamientoEnFideicomisoCFDI arrendamientoEnFideicomiso)
        {
            ArrendamientoEnFideicomisoModel arrendamiento = new ArrendamientoEnFideicomisoModel();
            try
            {
                arrendamiento.Version = arrendamientoEnFideicomiso?.getVersion();
                arrendamiento.PagProvEfecPorFiduc = arrendamientoEnFideicomiso.getPagProvEfecPorFiduc();
                arrendamiento.RendimFideicom = arrendamientoEnFideicomiso.getRendimFideicom();
                arrendamiento.DeduccCorresp = arrendamientoEnFideicomiso.getDeduccCorresp();
                arrendamiento.MontTotRet = arrendamientoEnFideicomiso.getMontTotRet();
                arrendamiento.MontResFiscDistFibras = arrendamientoEnFideicomiso.getMontResFiscDistFibras();
                arrendamiento.MontOtrosConceptDistr = arrendamientoEnFideicomiso.getMontOtrosConceptDistr();
                arrendamiento.DescrMontOtrosConceptDistr = arrendamientoEnFideicomiso?.getDescrMontOtrosConceptDistr();
                // This overload takes no uuid or origin, so both fields get empty strings. They
                // are reached only when none of the getters above throws.
                arrendamiento.Procedencia = "";
                arrendamiento.UUID = "";

            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear el ArrendamientoEnFideicomiso | " + e.Message, TipoLog.LOG_INFO);
            }
            return  arrendamiento;
        }

        /// <summary>
        /// Avilita el mapeo de ArrendamientoEnFideicomisoModel de Type ArrendamientoEnFideicomisoModel a Type ArrendamientoEnFideicomiso
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static ArrendamientoEnFideicomiso MapingModelToEntities(this ArrendamientoEnFideicomisoModel model)
        {
            // A failure returns this fresh empty entity, not null.
            ArrendamientoEnFideicomiso modelMapped = new ArrendamientoEnFideicomiso();

            try
            {
                // A new configuration with this single type pair is built on each call. AutoMapper
                // copies the members whose names match between model and entity.
                var config = new MapperConfiguration(cfg => {
                    cfg.CreateMap<ArrendamientoEnFideicomisoModel, ArrendamientoEnFideicomiso>();
                });

                IMapper mapper = config.CreateMapper();
                modelMapped = mapper.Map<ArrendamientoEnFideicomisoModel, ArrendamientoEnFideicomiso>(model);
            }
            catch (Exception e)
            {

                LoggerService.LogError("Error en mapear el ArrendamientoEnFideicomiso | " + e.Message, TipoLog.LOG_INFO);
            }

            return modelMapped;
        }

        /// <summary>
        /// Avilita el mapeo de ArrendamientoEnFideicomisoModel de Type ArrendamientoEnFideicomiso a Type ArrendamientoEnFideicomisoModel
        /// </summary>
        /// <param name="entidad"></param>
        /// <returns>IEnumerable<ArrendamientoEnFideicomisoModel></returns>
        public static IEnumerable<ArrendamientoEnFideicomisoModel> MapingIEnumerableEntitiesToModel(this IEnumerable<ArrendamientoEnFideicomiso> entidad)
        {

            // The result starts as null, so a failed mapping returns null. Unlike callers of
            // MapingModelToEntities, callers of this method have to handle a null result.
            IEnumerable<ArrendamientoEnFideicomisoModel> modelMapped = null;
            try
            {
                var config = new MapperConfiguration(cfg => {
                    cfg.CreateMap<ArrendamientoEnFideicomiso, ArrendamientoEnFideicomisoModel>();
                });

                IMapper mapper = config.CreateMapper();
                // Only the element map is registered, and AutoMapper produces the sequence from
                // it.
                modelMapped = mapper.Map<IEnumerable<ArrendamientoEnFideicomisoModel>>(entidad);

            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear los Intereses | " + e.Message, TipoLog.LOG_INFO);
            }

            return modelMapped;
        }

        /// <summary>
        /// Mapea de ArrendamientoEnFideicomiso a ArrendamientoEnFideicomisoModel
        /// </summary>
        /// <param name="interes"></param>
        /// <returns></returns>
        public static ArrendamientoEnFideicomisoModel MapingEntitiesToModel(this ArrendamientoEnFideicomiso interes)
        {

            // This result also starts as null, so a failure returns null instead of an empty
            // model.
            ArrendamientoEnFideicomisoModel modelMapped = null;
            try
            {
                var config = new MapperConfiguration(cfg => {
                    cfg.CreateMap<ArrendamientoEnFideicomiso, ArrendamientoEnFideicomisoModel>();
                });

                IMapper mapper = config.CreateMapper();
                modelMapped = mapper.Map<ArrendamientoEnFideicomiso, ArrendamientoEnFideicomisoModel>(interes);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear los ArrendamientoEnFideicomiso | " + e.Message, TipoLog.LOG_INFO);
            }

            return modelMapped;
        }
    }
}
