using AutoMapper;
using Common;
using Common.Loggin;
using Common.src.Entidades.Comercio_Exterior;
using Common.src.Enum;
using Common.src.Model.Comercio_Exterior;
using System;
using System.Collections.Generic;
using CFDI.src.Complementos;

namespace Negocio.src.Mapping.CFDIApi.Comercio_Exterior
{
    /// <summary>
    /// Maps the foreign-trade receiver between the library's ComercioReceptor, the
    /// ComercioReceptores entity and ComercioReceptorModel. Exceptions are logged and swallowed,
    /// and the partially built result is returned.
    /// </summary>
    public static class ComercioReceptorExtension
    {
        /// <summary>
        ///  Metodo de mapeo de los datos 
        /// provenientes de la libreria de CFDI que manda  el cliente   
        /// a entities para su persistencia en la base de datos 
        /// </summary>
        /// <param name="receptor"></param>
        /// <returns>   retorna entity de ComercioReceptores     </returns>
        public static ComercioReceptores MapingCFDIToModel(this ComercioReceptor receptor,
                                            TipoProcedencia TipoProcedencia,
                                            string uuid,
                                            string IdGuidComercioExterior,
                                            string idGuidComercioReceptor)
        {
            // The entity is created outside the try so it survives a failing getter. Fields
            // assigned before that failure keep their values and later ones keep their defaults.
            ComercioReceptores model = new ComercioReceptores();

            try
            {
                // NumeroRegIdTrib is the receiver's tax registration number. It is copied as a
                // string, with no format check here.
                model.NumeroRegIdTrib = receptor.getNumeroRegIdTrib();
                model.Calle = receptor.getCalle();
                model.NumeroExterior = receptor.getNumeroExterior();
                model.NumeroInterior = receptor.getNumeroInterior();
                model.Colonia = receptor.getColonia();
                model.Localidad = receptor.getLocalidad();
                model.Referencia = receptor.getReferencia();
                model.Municipio = receptor.getMunicipio();
                model.Estado = receptor.getEstado();
                model.Pais = receptor.getPais();
                model.CodigoPostal = receptor.getCodigoPostal();
                // Procedencia is converted from the enum into the numeric string form used by
                // every table in this complement.
                model.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                // IdGuidComercioExterior links the receiver to its header row. Its own key,
                // idGuidComercioReceptor, is always supplied by the caller and never generated
                // here.
                model.UUID = uuid;
                /*==================Id de la comercio exterior ==========*/
                model.IdGuidComercioExterior = IdGuidComercioExterior;
                /*== id de la table ComercioReceptores=*/
                model.IdGuidComercioReceptor = idGuidComercioReceptor;
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapea Comercioreceptor | " + e.Message, TipoLog.LOG_INFO);
            }

            return model;
        }

        /// <summary>
        ///  Metodo de mapeo de los datos provenientes de la base de datos 
        /// en entities al formato para su envio a la presentacion (cliente)
        /// </summary>
        /// <param name="receptor"></param>
        /// <returns>retorna un model de ComercioReceptorModel   
        /// es el objeto a propagar a la presentación (cliente)   </returns>
        public static ComercioReceptorModel MapingEntitiesToModel(this ComercioReceptores receptor)
        {
            ComercioReceptorModel model = new ComercioReceptorModel();

            try
            {
                // Builds a single-pair AutoMapper configuration per call, copying members that
                // share the same name.
                IMapper mapper = new MapperConfiguration(cfg => cfg.CreateMap<ComercioReceptores, ComercioReceptorModel>()).CreateMapper();
                model = mapper.Map<ComercioReceptores, ComercioReceptorModel>(receptor);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Comercioreceptor | " + e.Message, TipoLog.LOG_INFO);
            }

            return model;
        }



        /// <summary>
        ///  Metodo de mapeo de los provenientes del modelo (cliente), 
        /// en formato model, a entities para mandar al negocio para su
        /// actualizacion en la base de datos
        /// </summary>
        /// <param name="model"></param>
        /// <returns>     retorna un entities de ComercioReceptores      </returns>
        public static ComercioReceptores MapingModelToEntities(this ComercioReceptorModel model)
        {
            // This empty entity is what the caller receives if mapping throws, so a failed update
            // looks like a blank record.
            ComercioReceptores entities = new ComercioReceptores();

            try
            {
                IMapper mapper = new MapperConfiguration(cfg => cfg.CreateMap<ComercioReceptorModel, ComercioReceptores>()).CreateMapper();
                entities = mapper.Map<ComercioReceptorModel, ComercioReceptores>(model);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Comercioreceptor | " + e.Message, TipoLog.LOG_INFO);
            }

            return entities;
        }

        /// <summary>
        ///  Metodo de mapeo de List entitites a List model
        /// </summary>
        /// <param name="entidad"></param>
        /// <returns>     retorna un List model     </returns>
        public static IEnumerable<ComercioReceptorModel> MapingIEnumerableEntitiesToModel(this IEnumerable<ComercioReceptores> entidad)
        {
            // Stays null when mapping throws, so callers must test for null before enumerating.
            IEnumerable<ComercioReceptorModel> model = null;

            try
            {
                IMapper mapper = new MapperConfiguration(cfg => cfg.CreateMap<ComercioReceptores, ComercioReceptorModel>()).CreateMapper();
                model = mapper.Map<IEnumerable<ComercioReceptorModel>>(entidad);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Comercioreceptor | " + e.Message, TipoLog.LOG_INFO);
            }

            return model;
        }
    }
}
