/*
 * Converts the certificate ZIP record between its entity and model forms, one way for a single
 * object and the other way for single objects and sequences. Each method builds a one-map
 * AutoMapper configuration per call, so nothing is shared between calls. Exceptions are logged and
 * swallowed, leaving a new empty object or null as the result.
 */
using AutoMapper;
using Common.Loggin;
using Common.src.Entidades.Certificados;
using Common.src.Model.Certificados;
using System;
using System.Collections.Generic;

namespace Negocio.src.Mapping.Certificados
{
    public static class ZIPWSSATExtension
    {

        /// <summary>
        /// A failure returns the new empty entity created above; the logged text names
        /// CerExtension, not this class.
        /// </summary>
        public static ZIPWSSAT MapingModelToEntity(this ZIPWSSATModel cerModel)
        {
            ZIPWSSAT cer = new ZIPWSSAT();
            try
            {
                IMapper iMapper = new MapperConfiguration(cfg => {
                    cfg.CreateMap<ZIPWSSATModel, ZIPWSSAT>();
                }).CreateMapper();
                cer = iMapper.Map<ZIPWSSATModel, ZIPWSSAT>(cerModel);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear CerExtension" + " | " + ex.Message);
            }
            return cer;
        }

        /// <summary>
        /// Falls back to an empty model on failure, never null.
        /// </summary>
        public static ZIPWSSATModel MapingEntitiesToModel(this ZIPWSSAT cer)
        {
            ZIPWSSATModel model = new ZIPWSSATModel();
            try
            {
                IMapper iMapper = new MapperConfiguration(cfg => {
                    cfg.CreateMap<ZIPWSSAT, ZIPWSSATModel>();
                }).CreateMapper();
                model = iMapper.Map<ZIPWSSAT, ZIPWSSATModel>(cer);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear MapingEntitiesToModel" + " | " + ex.Message);
            }
            return model;
        }

        /// <summary>
        /// Returns null if mapping throws, unlike the single-object methods.
        /// </summary>
        public static IEnumerable<ZIPWSSATModel> MapingIEnumerableEntitiesToModel(this IEnumerable<ZIPWSSAT> cer)
        {
            IEnumerable<ZIPWSSATModel> model = null;
            try
            {
                IMapper iMapper = new MapperConfiguration(cfg => {
                    cfg.CreateMap<ZIPWSSAT, ZIPWSSATModel>();
                }).CreateMapper();
                model = iMapper.Map<IEnumerable<ZIPWSSATModel>>(cer);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear MapingIEnumerableEntitiesToModel" + " | " + ex.Message);
            }
            return model;
        }

    }
}
