/*
 * Converts taxpayer blacklist data between three shapes: the Contribuyente object returned by the
 * blacklist API, the BlackContribuyentesModel used by the business layer, and the
 * BlackContribuyentes entity. The API-to-model step copies fields by hand and turns two booleans
 * into text flags. The other directions build an AutoMapper configuration on each call and rely on
 * matching property names. Every method catches its own exceptions, logs them and returns a
 * fallback value instead of throwing.
 */
namespace Negocio.src.Mappers.BlackList
{
    using Common.Loggin;
    using Common.src.Entidades.ListaNegra;
    using Common.src.Enum;
    using Common.src.Model.BlackList;
    using System;
    using System.Collections.Generic;
    using global::BlackList;
    using AutoMapper;

    /// <summary>
    /// Clase BlackContribuyenteMapping  |  mapea la respuesta que devuelve el servicio rest
    /// de black List de contribuyentes
    /// </summary>
    public static class BlackContribuyenteMapping
    {
        /// <summary>
        /// Mappea la respuesta de la api al model de contribuyentes
        /// </summary>
        /// <param name="contribuyente">Response de api</param>
        /// <returns>Model</returns>
        public static BlackContribuyentesModel MappingAPiBlackToModel(this Contribuyente contribuyente, bool isEstatus, bool isLCO)
        {
            // The model is created before the try so that a failure still returns an object. If
            // contribuyente is null or reading a field throws, fields assigned before the failure
            // stay set and the rest keep their defaults.
            BlackContribuyentesModel model = new BlackContribuyentesModel();

            try
            {
                model.RFC = contribuyente.rfc;
                model.RazonSocial = contribuyente.razonSocial;
                model.TipoPersona = contribuyente.tipoPersona.ToString();
                // Flags are stored as text: true gives "1" and false gives "2". For example, isLCO
                // = true and isEstatus = false yield IsLCO "1" and IsEstatusSAT "2".
                model.IsLCO = (isLCO == false) ? "2" : "1";
                model.IsEstatusSAT = (isEstatus == false) ? "2" : "1";
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so callers cannot tell a failed mapping
                // from a successful one except by inspecting the returned model.
                LoggerService.LogError(message: "Error en mapear BlackContribuyentes | " + ex.Message, TipoLog.LOG_INFO);
            }

            return model;
        }

        /// <summary>
        /// Mappea el modelo de blackListContribuyente a entities
        /// </summary>
        /// <param name="blackContribuyenteModel">BlackContribuyente Model</param>
        /// <returns>Entity</returns>
        public static BlackContribuyentes MapingModelToEntities(this BlackContribuyentesModel blackContribuyenteModel)
        {
            BlackContribuyentes entiti = new BlackContribuyentes();

            try
            {
                // A new MapperConfiguration with a single map is built on every call, so the copy
                // depends on AutoMapper matching model and entity properties by name.
                var config = new MapperConfiguration(
                                                        cfg => cfg.CreateMap<BlackContribuyentesModel, BlackContribuyentes>());
                IMapper iMapper = config.CreateMapper();
                entiti = iMapper.Map<BlackContribuyentesModel, BlackContribuyentes>(blackContribuyenteModel);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(message: "Error en mapear BlackContribuyentes | " + ex.Message, TipoLog.LOG_INFO);
            }

            // If mapping throws, the assignment above never happens and the blank entity created
            // at the start is returned.
            return entiti;
        }

        /// <summary>
        /// Mappea el entities de BlackList contribuyente a Model
        /// </summary>
        /// <param name="contribuyente">BlacklistContribuyentes entities</param>
        /// <returns>Model</returns>
        public static BlackContribuyentesModel MapingEntitiesToModel(this BlackContribuyentes contribuyente)
        {
            BlackContribuyentesModel model = new BlackContribuyentesModel();

            try
            {
                var config = new MapperConfiguration(
                                                        cfg => cfg.CreateMap<BlackContribuyentes, BlackContribuyentesModel>());
                IMapper iMapper = config.CreateMapper();
                model = iMapper.Map<BlackContribuyentes, BlackContribuyentesModel>(contribuyente);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(message: "Error en mapear BlackContribuyentes | " + ex.Message, TipoLog.LOG_INFO);
            }

            return model;
        }

        /// <summary>
        /// Mappea IEnumerable de BlackList de contribuyentes a IEnumerable de Model
        /// </summary>
        /// <param name="contribuyentes">BlackList de contribuyentes</param>
        /// <returns>IEnumerable de Model</returns>
        public static IEnumerable<BlackContribuyentesModel> MapingIEnumerableEntitiesToModel(this IEnumerable<BlackContribuyentes> contribuyentes)
        {
            // Starts as null, unlike the single-item methods, so a failed collection mapping
            // returns null rather than an empty sequence; callers must check for null.
            IEnumerable<BlackContribuyentesModel> models = null;
            try
            {
                var config = new MapperConfiguration(
                                                        cfg => cfg.CreateMap<BlackContribuyentes, BlackContribuyentesModel>());
                IMapper iMapper = config.CreateMapper();
                // Mapping to IEnumerable makes AutoMapper map each element with the single
                // BlackContribuyentes map registered in this configuration.
                models = iMapper.Map<IEnumerable<BlackContribuyentesModel>>(contribuyentes);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(message: "Error en mapear BlackContribuyentes | " + ex.Message, TipoLog.LOG_INFO);
            }

            return models;
        }
    }
}
