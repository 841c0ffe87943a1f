using Common;
using Common.Loggin;
using Common.src;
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
    /// Maps the foreign-trade issuer between the invoice library's object, the ComercioEmisores
    /// entity and ComercioEmisorModel. Every method catches its own exceptions, logs them and
    /// returns what it has, so callers never see a throw from here.
    /// </summary>
    public static class ComercioExteriorExtension
    {
        /// <summary>
        ///  Metodo de mapeo de los datos 
        /// provenientes de la libreria de CFDI que manda  el cliente   
        /// a entities para su persistencia en la base de datos 
        /// </summary>
        /// <param name="emisor"></param>
        /// <returns>   retorna entity de ComercioEmisores     </returns>
        public static ComercioEmisores MapingCFDIToModel(this ComercioEmisor emisor, TipoProcedencia TipoProcedencia, string uuid, string IdGuidComercioExterior, string IdGuidComercioEmisor)
        {
            // The entity is created before the try so it is returned even when a getter throws. In
            // that case the fields set before the failure are kept and the rest stay at their
            // defaults.
            ComercioEmisores model = new ComercioEmisores();

            try
            {
                model.Curp = emisor.getCurp();
                model.Calle = emisor.getCalle();
                model.NumeroExterior = emisor.getNumeroExterior();
                model.NumeroInterior = emisor.getNumeroInterior();
                model.Colonia = emisor.getColonia();
                model.Localidad = emisor.getLocalidad();
                model.Referencia = emisor.getReferencia();
                model.Municipio = emisor.getMunicipio();
                model.Estado = emisor.getEstado();
                model.Pais = emisor.getPais();
                model.CodigoPostal = emisor.getCodigoPostal();
                // Procedencia is stored as the string that ParseTipoProcedencia produces from the
                // enum, not as the enum itself.
                model.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                model.UUID = uuid;
                /*==================Id de la comercio exterior ==========*/
                model.IdGuidComercioExterior = IdGuidComercioExterior;
                // Both ids come from the caller and are never generated here.
                // IdGuidComercioExterior has to match the header row for the issuer to link to it.
                model.IdGuidComercioEmisor = IdGuidComercioEmisor;
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapea ComercioEmisor | " + e.Message, TipoLog.LOG_INFO);
            }

            return model;
        }

        /// <summary>
        ///  Metodo de mapeo de los datos provenientes de la base de datos 
        /// en entities al formato para su envio a la presentacion (cliente)
        /// </summary>
        /// <param name="emisor"></param>
        /// <returns>retorna un model de ComercioEmisorModel   
        /// es el objeto a propagar a la presentación (cliente)   </returns>
        public static ComercioEmisorModel MapingEntitiesToModel(this ComercioEmisores emisor)
        {
            ComercioEmisorModel model = new ComercioEmisorModel();

            try
            {
                // A new MapperConfiguration is built on every call. Only this one type pair is
                // registered, and properties are matched by name.
                IMapper mapper = new MapperConfiguration(cfg => cfg.CreateMap<ComercioEmisores, ComercioEmisorModel>()).CreateMapper();
                model = mapper.Map<ComercioEmisores, ComercioEmisorModel>(emisor);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear ComercioEmisor | " + e.Message, TipoLog.LOG_INFO);
            }

            return model;
        }


        /// <summary>
        ///  Metodo de mapeo de los provenientes del modelo (cliente), 
        /// en formato model, a entities para mandar al negocio para su
        /// actualizacion en la base de datos
        /// </summary>
        /// <param name="model"></param>
        /// <returns>     retorna un entities de ComercioEmisores      </returns>
        public static ComercioEmisores MapingModelToEntities(this ComercioEmisorModel model)
        {
            ComercioEmisores entities = new ComercioEmisores();

            try
            {
                IMapper mapper = new MapperConfiguration(cfg => cfg.CreateMap<ComercioEmisorModel, ComercioEmisores>()).CreateMapper();
                entities = mapper.Map<ComercioEmisorModel, ComercioEmisores>(model);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear ComercioEmisor | " + e.Message, TipoLog.LOG_INFO);
            }

            return entities;
        }

        /// <summary>
        /// Returns null, not an empty sequence, when mapping throws, so callers must check for
        /// null.
        /// </summary>
        public static IEnumerable<ComercioEmisorModel> MapingIEnumerableEntitiesToModel(this IEnumerable<ComercioEmisores> entidad)
        {
            IEnumerable<ComercioEmisorModel> model = null;

            try
            {
                IMapper mapper = new MapperConfiguration(cfg => cfg.CreateMap<ComercioEmisores, ComercioEmisorModel>()).CreateMapper();
                model = mapper.Map<IEnumerable<ComercioEmisorModel>>(entidad);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear ComercioEmisor | " + e.Message, TipoLog.LOG_INFO);
            }

            return model;
        }

    }
}
