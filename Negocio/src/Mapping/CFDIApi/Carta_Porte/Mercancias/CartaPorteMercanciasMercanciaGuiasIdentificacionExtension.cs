using Common.src.Entidades.Carta_Porte.Mercancias.Mercancia;
using Common.src.Model.Carta_Porte;
using AutoMapper;
using System;
using System.Collections.Generic;
using CFDI.src.Complementos.Carta_Porte;
using Common.src.Enum;
using Common.Loggin;

namespace Negocio.src.Mapping.CFDIApi.Carta_Porte.Mercancias
{
    /// <summary>
    /// Static helpers that convert identification guides between the tax document, the stored
    /// entity and the screen model. Every method logs errors and returns a value instead of
    /// throwing.
    /// </summary>
    public static class CartaPorteMercanciasMercanciaGuiasIdentificacionExtension
    {

        /*
    /// <summary>
    /// Extension para mapear de CartaPorteMercanciaGuiasIdentificacionCFDI(CFDI) A MercanciaGuiasIdentificacion(Entidad)
    /// </summary>
    /// <param name="cartaPorteMercanciasCFDI"> CFDI a Mapear</param>
    /// <returns>Un objeto con los datos del CFDI mapeados a MercanciaGuiasIdentificacion</returns>
    */
        public static MercanciaGuiasIdentificacion MapingCFDIToModel(this CartaPorteMercanciaGuiasIdentificacionCFDI cartaPorteMercanciasCFDI, TipoProcedencia TipoProcedencia, String uuid, String IdGuidComprobante, String IdGuidCartaPorteMercancias)
        {
            // The entity is created before the try block, so callers always get an object back. If
            // a getter throws, it comes back only partly filled.
            MercanciaGuiasIdentificacion cartaPorteMercanciasEntidad = new MercanciaGuiasIdentificacion();

            try
            {
                // Fields are copied one by one in this order. An exception on any line leaves the
                // later fields, including Procedencia, UUID and both ids, unset. A null source
                // document fails on this first line and yields an empty entity.
                cartaPorteMercanciasEntidad.DescripGuiaIdentificacion = cartaPorteMercanciasCFDI.getDescripGuiaIdentificacion();
                cartaPorteMercanciasEntidad.NumeroGuiaIdentificacion = cartaPorteMercanciasCFDI.getNumeroGuiaIdentificacion();
                cartaPorteMercanciasEntidad.PesoGuiaIdentificacion = cartaPorteMercanciasCFDI.getPesoGuiaIdentificacion();

                // Procedencia is stored as the string form of the enum value produced by
                // ParseTipoProcedencia, not as the enum itself.
                cartaPorteMercanciasEntidad.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                cartaPorteMercanciasEntidad.UUID = uuid;
                // The id parameters are assigned by position, so callers must pass them in this
                // exact order.
                cartaPorteMercanciasEntidad.IdGuidMercanciasMercancia = IdGuidComprobante;
                cartaPorteMercanciasEntidad.IdGuidMercanciaGuiasIdentificacion = IdGuidCartaPorteMercancias;
            }
            catch (Exception ex)
            {
                // Failures are only logged. The caller cannot tell a failed mapping from a
                // successful one except by inspecting the fields.
                LoggerService.LogError("Error en mapear Carta Porte | Mercancias | Mercancia | Guias Identificacion | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }

            return cartaPorteMercanciasEntidad;
        }


        /*
    /// <summary>
    /// Extension para mapear de MercanciaGuiasIdentificacion(Entidad) A MercanciaGuiasIdentificacionModel(Model)
    /// </summary>
    /// <param name="cartaPorteMercancia"> Entidad a Mapear</param>
    /// <returns>Un objeto con los datos de la entidad mapeados al MercanciaGuiasIdentificacionModel</returns>
    */
        public static MercanciaGuiasIdentificacionModel MapingEntitiesToModel(this MercanciaGuiasIdentificacion cartaPorteMercancia)
        {
            // This default instance is what the caller receives if configuring or mapping throws.
            MercanciaGuiasIdentificacionModel cartaPorteMercanciasModel = new MercanciaGuiasIdentificacionModel();

            try
            {
                //Creamos las configuraciones para convertir de Entity A Model
                var config = new MapperConfiguration(cfg =>
                {
                    // This map relies on AutoMapper matching members by name. A property renamed
                    // on only one side stays at its default without any error.
                    cfg.CreateMap<MercanciaGuiasIdentificacion, MercanciaGuiasIdentificacionModel>();
                });

                //Mapeamos la Entidad al Modelo
                IMapper iMapper = config.CreateMapper();
                // The configuration is rebuilt on every call, which costs the same each time and
                // carries no state between calls.
                cartaPorteMercanciasModel = iMapper.Map<MercanciaGuiasIdentificacion, MercanciaGuiasIdentificacionModel>(cartaPorteMercancia);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Carta Porte | Mercancias | Mercancia | Guias Identificacion | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }

            return cartaPorteMercanciasModel;
        }

        /*
    /// <summary>
    /// Extension para mapear de MercanciaGuiasIdentificacionModel(Model) A MercanciaGuiasIdentificacion(Entidad)
    /// </summary>
    /// <param name="model"> Modelo a Mapear</param>
    /// <returns>Un objeto con los datos del modelo mapeados a MercanciaGuiasIdentificacion</returns>
    */
        public static MercanciaGuiasIdentificacion MapingModelToEntities(this MercanciaGuiasIdentificacionModel model)
        {
            MercanciaGuiasIdentificacion cartaPorteMercancia = new MercanciaGuiasIdentificacion();

            try
            {
                //Creamos las configuraciones para convertir de Model A Entity
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<MercanciaGuiasIdentificacionModel, MercanciaGuiasIdentificacion>();

                });

                //Mapeamos el Modelo a la Entidad
                IMapper iMapper = config.CreateMapper();
                cartaPorteMercancia = iMapper.Map<MercanciaGuiasIdentificacionModel, MercanciaGuiasIdentificacion>(model);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Carta Porte | Mercancias | Mercancia | Guias Identificacion | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }

            return cartaPorteMercancia;
        }

        /*
    /// <summary>
    /// Extension para mapear de IEnumerable MercanciaGuiasIdentificacion(Entidad) A MercanciaGuiasIdentificacionModel(Model)
    /// </summary>
    /// <param name="entidad"> Entidades a Mapear</param>
    /// <returns>Los datos de las entidades mapeados a MercanciaGuiasIdentificacionModel</returns>
    */
        public static IEnumerable<MercanciaGuiasIdentificacionModel> MapingIEnumerableEntitiesToModel(this IEnumerable<MercanciaGuiasIdentificacion> entidad)
        {
            // This method starts as null, not empty, so a failure returns null and callers must
            // check for it before enumerating.
            IEnumerable<MercanciaGuiasIdentificacionModel> cartaPorteMercanciasModel = null;

            try
            {
                //Creamos las configuraciones para convertir de Entity A Model
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<MercanciaGuiasIdentificacion, MercanciaGuiasIdentificacionModel>();
                });

                // Configurando AutoMapper
                IMapper iMapper = config.CreateMapper();
                // AutoMapper builds the element map for the collection from the single map above.
                // It turns a null source into an empty collection by default.
                cartaPorteMercanciasModel = iMapper.Map<IEnumerable<MercanciaGuiasIdentificacionModel>>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Carta Porte | Mercancias | Mercancia | Guias Identificacion | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }

            return cartaPorteMercanciasModel;
        }
    }
}
