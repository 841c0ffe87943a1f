using AutoMapper;
using Common;
using Common.Loggin;
using Common.src.Entidades.Comercio_Exterior;
using Common.src.Model.Comercio_Exterior;
using System;
using System.Collections.Generic;
using Common.src.Enum;
using CFDI.src.Complementos.Comercio_Exterior;

namespace Negocio.src.Mapping.CFDIApi.Comercio_Exterior
{
    /// <summary>
    /// Maps the specific descriptions of a good (brand, model, submodel, serial number) that belong
    /// to one merchandise row.
    /// </summary>
    public static class ComercioMercanciaDescripcionesEspecificasExtension
    {
        /// <summary>
        ///  Metodo de mapeo de los datos 
        /// provenientes de la libreria de CFDI que manda  el cliente   
        /// a entities para su persistencia en la base de datos 
        /// </summary>
        /// <param name="descripcion"></param>
        /// <returns>   retorna entity de ComercioMercanciaDesripcionesEspecificas     </returns>
        public static ComercioMercanciaDesripcionesEspecificas MapingCFDIToModel(this ComercioDescripcionesEspecificas descripcion,
                                    TipoProcedencia TipoProcedencia,
                                    string IdGuidComercioMercancia,
                                    string uuid)
        {
            // This is the one mapper in the complement that creates its own key instead of
            // receiving it from the caller.
            ComercioMercanciaDesripcionesEspecificas model = new ComercioMercanciaDesripcionesEspecificas();

            try
            {
                // A fresh GUID is made on every call, so mapping the same description twice yields
                // two rows with different ids. Its string form becomes
                // IdGuidMercanciaDescripcionEspecifica.
                Guid g = Guid.NewGuid();
                String id = g.ToString();
                model.Marca = descripcion.getMarca();
                model.Modelo = descripcion.getModelo();
                model.SubModelo = descripcion.getSubModelo();
                model.NumeroSerie = descripcion.getNumeroSerie();
                model.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                // IdGuidComercioMercancia is the parent merchandise key and must match an existing
                // merchandise row. Note that uuid comes after it in this signature, unlike the
                // other mappers.
                model.IdGuidComercioMercancia = IdGuidComercioMercancia;
                model.IdGuidMercanciaDescripcionEspecifica = id;
                model.UUID = uuid;

            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapea ComercioDesripcionesEspecificas | " + e.Message, TipoLog.LOG_INFO);
            }

            return model;
        }

        /// <summary>
        ///  Metodo de mapeo de los datos provenientes de la base de datos 
        /// en entities al formato para su envio a la presentacion (cliente)
        /// </summary>
        /// <param name="ComercioDesripcionesEspecificas"></param>
        /// <returns>retorna un model de ComercioMercanciaDescripcionesEspecifcasModel   
        /// es el objeto a propagar a la presentación (cliente)   </returns>
        public static ComercioMercanciaDescripcionesEspecifcasModel MapingEntitiesToModel(this ComercioMercanciaDesripcionesEspecificas ComercioDesripcionesEspecificas)
        {
            ComercioMercanciaDescripcionesEspecifcasModel model = new ComercioMercanciaDescripcionesEspecifcasModel();

            try
            {
                // The configuration is rebuilt on each call. The entity and model type names are
                // spelled differently, and AutoMapper matches members only by their names.
                IMapper mapper = new MapperConfiguration(cfg => cfg.CreateMap<ComercioMercanciaDesripcionesEspecificas, ComercioMercanciaDescripcionesEspecifcasModel>()).CreateMapper();
                model = mapper.Map<ComercioMercanciaDesripcionesEspecificas, ComercioMercanciaDescripcionesEspecifcasModel>(ComercioDesripcionesEspecificas);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear ComercioDesripcionesEspecificas | " + e.Message, TipoLog.LOG_INFO);
            }

            return model;
        }


        /// <summary>
        ///  Metodo de mapeo de los provenientes del modelo (cliente), 
        /// en formato model, a entities para mandar al negocio para su
        /// actualizacion en la base de datos
        /// </summary>
        /// <param name="model"></param>
        /// <returns>     retorna un entities de ComercioMercanciaDesripcionesEspecificas      </returns>
        public static ComercioMercanciaDesripcionesEspecificas MapingModelToEntities(this ComercioMercanciaDescripcionesEspecifcasModel model)
        {
            // If mapping throws, this empty entity is returned and the error is only logged.
            ComercioMercanciaDesripcionesEspecificas entities = new ComercioMercanciaDesripcionesEspecificas();

            try
            {
                IMapper mapper = new MapperConfiguration(cfg => cfg.CreateMap<ComercioMercanciaDescripcionesEspecifcasModel, ComercioMercanciaDesripcionesEspecificas>()).CreateMapper();
                entities = mapper.Map<ComercioMercanciaDescripcionesEspecifcasModel, ComercioMercanciaDesripcionesEspecificas>(model);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear ComercioDesripcionesEspecificas | " + e.Message, TipoLog.LOG_INFO);
            }

            return entities;
        }


        /// <summary>
        /// Returns null when mapping fails, so callers cannot tell a failure apart from a missing
        /// value without a null check.
        /// </summary>
        public static IEnumerable<ComercioMercanciaDescripcionesEspecifcasModel> MapingIEnumerableEntitiesToModel(this IEnumerable<ComercioMercanciaDesripcionesEspecificas> entidad)
        {
            IEnumerable<ComercioMercanciaDescripcionesEspecifcasModel> model = null;

            try
            {
                IMapper mapper = new MapperConfiguration(cfg => cfg.CreateMap<ComercioMercanciaDesripcionesEspecificas, ComercioMercanciaDescripcionesEspecifcasModel>()).CreateMapper();
                model = mapper.Map<IEnumerable<ComercioMercanciaDescripcionesEspecifcasModel>>(entidad);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear ComercioDesripcionesEspecificas | " + e.Message, TipoLog.LOG_INFO);
            }

            return model;
        }
    }
}
