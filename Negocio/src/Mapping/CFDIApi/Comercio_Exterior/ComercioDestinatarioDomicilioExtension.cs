/*
 * Converts the destination-address block of a foreign-trade complement between three shapes: the
 * parsed CFDI Domicilio, the stored ComercioDestinatarioDomicilio entity and its
 * ComercioDestinatarioDomicilioModel. The CFDI path copies the fields by hand and adds the parent
 * id, the receipt UUID, an origin code and a new id of its own. The entity and model paths rely on
 * AutoMapper to match members by name. No method throws: each catches any exception, logs its
 * message at LOG_INFO and returns whatever it holds at that moment.
 */
using AutoMapper;
using Common.Loggin;
using Common.src.Entidades.Comercio_Exterior;
using Common.src.Enum;
using Common.src.Model.Comercio_Exterior;
using System;
using System.Collections.Generic;

namespace Negocio.src.Mapping.CFDIApi.Comercio_Exterior
{
    public static class ComercioDestinatarioDomicilioExtension
    {
        /// <summary>
        /// Builds the entity from a parsed address. The caller supplies the id of the parent
        /// destinatario row and the receipt UUID, and both are copied unchanged.
        /// </summary>
        public static ComercioDestinatarioDomicilio MapingCFDIToModel(this CFDI.src.Complementos.Comercio_Exterior.Domicilio domicilio,
            TipoProcedencia TipoProcedencia, string IdGuidComercioDestinatario, string uuid)
        {
            ComercioDestinatarioDomicilio entidades = new ComercioDestinatarioDomicilio();
            try
            {
                // A fresh Guid is drawn on every call, so mapping the same address twice yields
                // two rows with different ids.
                Guid guid = Guid.NewGuid();
                string idGuid = guid.ToString();
                entidades.Calle = domicilio.getCalle();
                entidades.NumeroExterior = domicilio.getNumeroExterior();
                entidades.NumeroInterior = domicilio.getNumeroInterior();
                entidades.Colonia = domicilio.getColonia();
                entidades.Localidad = domicilio.getLocalidad();
                entidades.Referencia = domicilio.getReferencia();
                entidades.Municipio = domicilio.getMunicipio();
                entidades.Estado = domicilio.getEstado();
                entidades.Pais = domicilio.getPais();
                entidades.CodigoPostal = domicilio.getCodigoPostal();
                entidades.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                entidades.IdGuidComercioDestinatario = IdGuidComercioDestinatario;
                entidades.IdGuidComercioDestinatarioDomicilio = idGuid;
                entidades.UUID = uuid;
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapea Comercio domicilio | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            // If any getter throws, the assignments after it are skipped and this partly filled
            // entity is still returned.
            return entidades;
        }

        public static ComercioDestinatarioDomicilioModel MapingEntitiesToModel(this ComercioDestinatarioDomicilio domicilio)
        {
            ComercioDestinatarioDomicilioModel model = new ComercioDestinatarioDomicilioModel();
            try
            {
                // A new configuration holding just this one map is built on every call.
                // Destination members with no same-named source member keep their defaults.
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<ComercioDestinatarioDomicilio, ComercioDestinatarioDomicilioModel>();
                });
                IMapper mapper = config.CreateMapper();
                model = mapper.Map<ComercioDestinatarioDomicilio, ComercioDestinatarioDomicilioModel>(domicilio);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear comercio Domicilio | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            // On failure this is the empty model created at the start, not null.
            return model;
        }

        public static ComercioDestinatarioDomicilio MapingModelToEntities(this ComercioDestinatarioDomicilioModel model)
        {
            ComercioDestinatarioDomicilio entidad = new ComercioDestinatarioDomicilio();
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<ComercioDestinatarioDomicilioModel, ComercioDestinatarioDomicilio>();
                });
                IMapper mapper = config.CreateMapper();
                entidad = mapper.Map<ComercioDestinatarioDomicilioModel, ComercioDestinatarioDomicilio>(model);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Comercio Domicilio | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return entidad;
        }
        public static IEnumerable<ComercioDestinatarioDomicilioModel> MapingIEnumerableEntitiesToModel(this IEnumerable<ComercioDestinatarioDomicilio> entidad)
        {
            // The result starts as null, so unlike the single-item mappers a failed collection
            // mapping returns null rather than an empty result.
            IEnumerable<ComercioDestinatarioDomicilioModel> model = null;
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<ComercioDestinatarioDomicilio, ComercioDestinatarioDomicilioModel>();
                });
                IMapper mapper = config.CreateMapper();
                // AutoMapper maps the sequence element by element with the single registered
                // element map, so no separate collection map is needed.
                model = mapper.Map<IEnumerable<ComercioDestinatarioDomicilioModel>>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear comercio Domicilio | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return model;
        }
    }
}
