/*
 * Turns a list of OperacionInexistente records into BlackOperacionesInexistentesModel objects, and
 * converts those models to and from the BlackOperacionesInexistentes entity. The list conversion
 * copies fields by hand and parses each date with Convert.ToDateTime. The entity conversions hand
 * the work to AutoMapper, with a configuration built inside each call. Every method catches its
 * own exceptions, logs the message through LoggerService and returns a fallback instead of
 * throwing. Depending on the method, that fallback is an empty list, a fresh empty object or null.
 */
using Common.Loggin;
using Common.src.Entidades.ListaNegra;
using Common.src.Enum;
using Common.src.Model.BlackList;
using AutoMapper;
using BlackList;
using System;
using System.Collections.Generic;

namespace Negocio.src.Mappers.BlackList
{
    public static class BlackOperacionesInexistenteMapping
    {
        /// <summary>
        /// mapeo de la lista Negra consumda desde la API al modelo
        /// </summary>
        /// <param name="operaciones"></param>
        /// <returns></returns>
        public static List<BlackOperacionesInexistentesModel> MappingAPiBlackToModel(this List<OperacionInexistente> operaciones)
        {
            // The list is created before the try, so every return path, including the outer catch,
            // hands back a list and never null. Converted records keep the order of the input.
            List<BlackOperacionesInexistentesModel> blackOperacion = new List<BlackOperacionesInexistentesModel>();
            // If one record fails, that record is skipped and logged, and the remaining records are
            // still converted.
            try
            {
                // A null operaciones makes this foreach throw, and the outer catch logs it, so the
                // caller gets an empty list. An empty input gives an empty list and logs nothing.
                foreach (var br in operaciones)
                {
                    // Example: with three records where the second has a date that
                    // Convert.ToDateTime cannot read, only the first and third are added. The
                    // result holds two models, in their input order.
                    try
                    {
                    BlackOperacionesInexistentesModel operacion = new BlackOperacionesInexistentesModel();

                    // Reading br.situacion throws when the record itself is null, so a null entry
                    // in the list is skipped by the inner catch instead of being added.
                    operacion.Situacion = br.situacion.ToString();
                    operacion.NumeroOficioPresuncion = br.numeroOficioPresuncion;
                    // Convert.ToDateTime parses text using the current culture. A null value gives
                    // DateTime.MinValue instead of throwing, and text it cannot parse throws and
                    // skips that record.
                    operacion.FechaOficionPresuncion = Convert.ToDateTime(br.fechaOficioPresuncion);
                    operacion.FechaPublicadoSATPresunto = Convert.ToDateTime(br.fechaPublicadoSatPresunto);
                    operacion.FechaPublicadoDOFPresunto = Convert.ToDateTime(br.fechaPublicadoDofPresunto);
                    operacion.FechaActualizacionPresunto = Convert.ToDateTime(br.fechaActualizacionPresuntos);
                    operacion.NumeroOperacion = br.numeroOperacion;
                    operacion.FechaOperacion = Convert.ToDateTime(br.fechaOperacion);
                    operacion.FechaPublicadoSatOperacion = Convert.ToDateTime(br.fechaPublicadoSatOperacion);
                    operacion.FechaPublicadoDofOperacion = Convert.ToDateTime(br.fechaPublicadoDofOperacion);
                    operacion.FechaActualizacionOperacion = Convert.ToDateTime(br.fechaActualizacionOperacion);
                    operacion.SentenciaDesde = br.sentenciaDesde;
                    operacion.NumeroOficioSentencia = br.numeroOficioSentencia;
                    operacion.FechaOficioSentencia = Convert.ToDateTime(br.fechaOficioSentencia);
                    operacion.FechaPublicadoSatSentencia = Convert.ToDateTime(br.fechaPublicadoSatSentencia);
                    operacion.FechaActualizacionSentencia = Convert.ToDateTime(br.fechaActualizacionSentencia);
                    // The model is added only after every field is set, so a record that throws
                    // part way through never appears half filled in the result.
                    blackOperacion.Add(operacion);
                    }
                    catch (Exception ex)
                    {
                        LoggerService.LogError("Error en mapear BlackLocalizaciones | " + ex.Message, TipoLog.LOG_INFO);
                    }
                }
               
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear BlackLocalizaciones | " + e.Message, TipoLog.LOG_INFO);
            }
            return blackOperacion;
        }

        /// <summary>
        /// Avilita el mapeo de Type BlackOperacionesInexistentesModel a Type BlackOperacionesInexistentes
        /// </summary>
        /// <param name="blackContribuyenteModel"> obj de Type BlackOperacionesInexistentesModel </param>
        /// <returns> obj de Type BlackOperacionesInexistentes </returns>
        public static BlackOperacionesInexistentes MapingModelToEntities(this BlackOperacionesInexistentesModel blackContribuyenteModel)
        {
            // black starts as a new empty entity, so when configuration or mapping throws, the
            // caller receives that empty object and not null.
            BlackOperacionesInexistentes black = new BlackOperacionesInexistentes();

            try
            {
                // A new configuration holding only this one type pair is built on every call.
                // AutoMapper copies the members whose names match between model and entity.
                var config = new MapperConfiguration(cfg => {
                    cfg.CreateMap<BlackOperacionesInexistentesModel, BlackOperacionesInexistentes>();
                });

                IMapper mapper = config.CreateMapper();
                black = mapper.Map<BlackOperacionesInexistentesModel, BlackOperacionesInexistentes>(blackContribuyenteModel);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear BlackOperacionesInexistentes | " + e.Message, TipoLog.LOG_INFO);
            }
            return black;
        }
        /// <summary>
        /// Avilita el mapeo de Type BlackOperacionesInexistentes a Type BlackOperacionesInexistentesModel
        /// </summary>
        /// <param name="contribuyente"> obj de Type BlackOperacionesInexistentes </param>
        /// <returns> obj de Type BlackOperacionesInexistentesModel </returns>
        public static BlackOperacionesInexistentesModel MapingEntitiesToModel(this BlackOperacionesInexistentes contribuyente)
        {
            // As in the reverse method, a failed mapping returns this fresh empty model, never
            // null.
            BlackOperacionesInexistentesModel black = new BlackOperacionesInexistentesModel();
            try
            {
                var config = new MapperConfiguration(cfg => {
                    cfg.CreateMap<BlackOperacionesInexistentes, BlackOperacionesInexistentesModel>();
                });

                IMapper mapper = config.CreateMapper();
                black = mapper.Map<BlackOperacionesInexistentes, BlackOperacionesInexistentesModel>(contribuyente);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear BlackOperacionesInexistentes | " + e.Message, TipoLog.LOG_INFO);
            }
            return black;
        }
        /// <summary>
        /// Maps a sequence of entities to models with AutoMapper. Unlike the single-item methods,
        /// the result starts as null, so a failure returns null and callers must check for it.
        /// </summary>
        public static IEnumerable<BlackOperacionesInexistentesModel> MapingIEnumerableEntitiesToModel(this IEnumerable<BlackOperacionesInexistentes> contribuyentes)
        {
            IEnumerable<BlackOperacionesInexistentesModel> blackOperaciones = null;
            try
            {
                var config = new MapperConfiguration(cfg => {
                    cfg.CreateMap<BlackOperacionesInexistentes, BlackOperacionesInexistentesModel>();
                });

                IMapper mapper = config.CreateMapper();
                // Only the element type pair is registered, and AutoMapper builds the IEnumerable
                // result from that element map.
                blackOperaciones = mapper.Map<IEnumerable<BlackOperacionesInexistentesModel>>(contribuyentes);

            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear BlackOperacionesInexistentes | " + e.Message, TipoLog.LOG_INFO);
            }

            return blackOperaciones;
        }
    }
}
