using Common;
using Common.Loggin;
using Common.src.Entidades.Comercio_Exterior;
using Common.src.Enum;
using Common.src.Model.Comercio_Exterior;
using System;
using System.Collections.Generic;
using AutoMapper;
using CFDI.src.Complementos.Comercio_Exterior;

namespace Negocio.src.Mapping.CFDIApi.Comercio_Exterior
{
    /// <summary>
    /// Maps the foreign-trade recipient (tax registration number and name) between the library's
    /// Destinatario, the ComercioDestinatarios entity and ComercioDestinatarioModel.
    /// </summary>
    public static class ComercioDestinatarioExtension
    {
        /// <summary>
        ///  Metodo de mapeo de los datos 
        /// provenientes de la libreria de CFDI que manda  el cliente   
        /// a entities para su persistencia en la base de datos 
        /// </summary>
        /// <param name="destinatarioComercio"></param>
        /// <returns>   retorna entity de ComercioDestinatarios</returns>
        public static ComercioDestinatarios MapingCFDIToModel(this Destinatario destinatarioComercio, TipoProcedencia TipoProcedencia, string uuid, string IdGuidComercioExterior, string idGuidDestinatario)
        {
            // The entity is created before the try, so a getter that throws still returns an
            // object with only the fields copied up to that point.
            ComercioDestinatarios model = new ComercioDestinatarios();

            try
            {
                model.NumeroRegIdTrib = destinatarioComercio.getNumeroRegIdTrib();
                model.Nombre = destinatarioComercio.getNombre();
                // Procedencia holds the numeric string from ParseTipoProcedencia, not the enum
                // value.
                model.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                model.UUID = uuid;
                /*==================Id de la comercio exterior ==========*/
                model.IdGuidComercioExterior = IdGuidComercioExterior;
                // Both keys come from the caller. IdGuidComercioExterior must match the header row
                // created for the same invoice.
                model.IdGuidComercioDestinatario = idGuidDestinatario;
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapea ComercioDestinatario | " + e.Message, TipoLog.LOG_INFO);
            }

            return model;
        }

        /// <summary>
        ///  Metodo de mapeo de los datos provenientes de la base de datos 
        /// en entities al formato para su envio a la presentacion (cliente)
        /// </summary>
        /// <param name="destinatario"></param>
        /// <returns>retorna un model de ComercioDestinatarioModel   
        /// es el objeto a propagar a la presentación (cliente)   </returns>
        public static ComercioDestinatarioModel MapingEntitiesToModel(this ComercioDestinatarios destinatario)
        {
            ComercioDestinatarioModel model = new ComercioDestinatarioModel();

            try
            {
                // A new single-pair AutoMapper configuration is built on every call, mapping
                // members by name.
                IMapper mapper = new MapperConfiguration(cfg => cfg.CreateMap<ComercioDestinatarios, ComercioDestinatarioModel>()).CreateMapper();
                model = mapper.Map<ComercioDestinatarios, ComercioDestinatarioModel>(destinatario);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear ComercioDestinatario | " + e.Message, TipoLog.LOG_INFO);
            }

            return model;
        }



        /// <summary>
        ///  Metodo de mapeo de los provenientes del modelo (cliente), 
        /// en formato model, a entities para mandar al negocio para su
        /// actualizacion en la base de datos
        /// </summary>
        /// <param name="model"></param>
        /// <returns>     retorna un entities de ComercioDestinatarios      </returns>
        public static ComercioDestinatarios MapingModelToEntities(this ComercioDestinatarioModel model)
        {
            // This blank entity is returned unchanged when AutoMapper throws.
            ComercioDestinatarios entities = new ComercioDestinatarios();

            try
            {
                IMapper mapper = new MapperConfiguration(cfg => cfg.CreateMap<ComercioDestinatarioModel, ComercioDestinatarios>()).CreateMapper();
                entities = mapper.Map<ComercioDestinatarioModel, ComercioDestinatarios>(model);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear ComercioDestinatario | " + e.Message, TipoLog.LOG_INFO);
            }

            return entities;
        }

        public static IEnumerable<ComercioDestinatarioModel> MapingIEnumerableEntitiesToModel(this IEnumerable<ComercioDestinatarios> entidad)
        {
            // Stays null if mapping throws, so callers have to handle a null result.
            IEnumerable<ComercioDestinatarioModel> model = null;

            try
            {
                IMapper mapper = new MapperConfiguration(cfg => cfg.CreateMap<ComercioDestinatarios, ComercioDestinatarioModel>()).CreateMapper();
                model = mapper.Map<IEnumerable<ComercioDestinatarioModel>>(entidad);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear ComercioDestinatario | " + e.Message, TipoLog.LOG_INFO);
            }

            return model;
        }

    }
}
