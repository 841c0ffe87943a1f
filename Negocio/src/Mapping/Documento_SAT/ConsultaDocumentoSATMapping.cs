/*
 * Converts SAT document-query records between the ConsultaDocumentoSAT entity and
 * ConsultaDocumentoSATModel, both singly and as sequences. Each method builds its own AutoMapper
 * configuration per call, which copies properties that share a name. Each catches and logs any
 * exception through LoggerService. The single-object methods fall back to a freshly constructed
 * object on failure. The sequence methods fall back to null.
 */
using AutoMapper;
using Common.Loggin;
using Common.src.Entidades;
using Common.src.Enum;
using System;
using System.Collections.Generic;
using Common.src.Entidades.Documento_SAT;
using Common.src.Model.Documento_SAT;

namespace Negocio.src.Mapping.Documento_SAT
{
    public static class ConsultaDocumentoSATMapping
    {

        /// <summary>
        /// Model to entity. A thrown mapping leaves the empty entity created above as the result.
        /// </summary>
        public static ConsultaDocumentoSAT MapingModelToEntities(this ConsultaDocumentoSATModel model)
        {
            ConsultaDocumentoSAT entity = new ConsultaDocumentoSAT();

            try
            {
                // Building the configuration inside the method means every call pays the setup
                // cost, and no mapping state is shared across calls.
                var config =
                    new MapperConfiguration(cfg => cfg.CreateMap<ConsultaDocumentoSATModel, ConsultaDocumentoSAT>());
                var mapper = config.CreateMapper();
                entity = mapper.Map<ConsultaDocumentoSATModel, ConsultaDocumentoSAT>(model);

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear ConsultaDocumentoSAT | " + ex.Message, TipoLog.LOG_INFO);
            }

            return entity;
        }

        /// <summary>
        /// Entity to model. On failure the caller receives an empty ConsultaDocumentoSATModel
        /// rather than null, so a failed map cannot be told apart from an empty record by the
        /// return value alone.
        /// </summary>
        public static ConsultaDocumentoSATModel MapingEntitiesToModel(this ConsultaDocumentoSAT entitie)
        {

            ConsultaDocumentoSATModel docConsulta = new ConsultaDocumentoSATModel();

            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<ConsultaDocumentoSAT, ConsultaDocumentoSATModel>());
                var mapper = config.CreateMapper();
                docConsulta = mapper.Map<ConsultaDocumentoSAT, ConsultaDocumentoSATModel>(entitie);

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Logos | " + ex.Message, TipoLog.LOG_INFO);
            }

            return docConsulta;
        }

        /// <summary>
        /// Maps a whole sequence in one AutoMapper call. Any exception, including one raised by a
        /// single element, discards the whole result and leaves null.
        /// </summary>
        public static IEnumerable<ConsultaDocumentoSATModel> MapingIEnumerableEntitiesToModel(this IEnumerable<ConsultaDocumentoSAT> entities)
        {

            IEnumerable <ConsultaDocumentoSATModel> models = null;

            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<ConsultaDocumentoSAT, ConsultaDocumentoSATModel>());
                var mapper = config.CreateMapper();
                models = mapper.Map<IEnumerable<ConsultaDocumentoSATModel>>(entities);

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Logos | " + ex.Message, TipoLog.LOG_INFO);
            }

            return models;

        }

        /// <summary>
        /// Like the other list maps, it returns null on failure.
        /// </summary>
        public static IEnumerable<ConsultaDocumentoSAT> MapingIEnumerableModelToEntities(this IEnumerable<ConsultaDocumentoSATModel> models)
        {

            // The result stays null unless the map completes.
            IEnumerable<ConsultaDocumentoSAT> entities = null;

            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<ConsultaDocumentoSATModel, ConsultaDocumentoSAT>());
                var mapper = config.CreateMapper();
                entities = mapper.Map<IEnumerable<ConsultaDocumentoSAT>>(models);

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Logos | " + ex.Message, TipoLog.LOG_INFO);
            }

            return entities;


        }


    }
}
