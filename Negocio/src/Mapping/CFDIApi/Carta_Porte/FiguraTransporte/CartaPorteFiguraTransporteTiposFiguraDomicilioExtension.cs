using Common.src.Entidades.Carta_Porte.FiguraTransporte;
using Common.src.Model.Carta_Porte;
using CFDI.src.Complementos.Carta_Porte;
using Common.src.Enum;
using AutoMapper;
using System;
using System.Collections.Generic;
using Common.Loggin;

namespace Negocio.src.Mapping.CFDIApi.Carta_Porte.FiguraTransporte
{
    /// <summary>
    /// Static helpers that convert the address of a transport figure between the tax document, the
    /// stored entity and the screen model. Errors are logged, never thrown.
    /// </summary>
    public static class CartaPorteFiguraTransporteTiposFiguraDomicilioExtension
    {

        /*
    /// <summary>
    /// Extension para mapear de CartaPorteFiguraTransporteTiposFiguraDomicilioCFDI(CFDI) A CartaPorteTiposFiguraDomicilio(Entidad)
    /// </summary>
    /// <param name="domicilio"> CFDI a Mapear</param>
    /// <returns>Un objeto con los datos del CFDI mapeados a CartaPorteTiposFiguraDomicilio</returns>
    */
        public static CartaPorteTiposFiguraDomicilio MapingCFDIToModel(this CartaPorteFiguraTransporteTiposFiguraDomicilioCFDI domicilio, TipoProcedencia TipoProcedencia, String uuid, String IdGuidCartaPorte, String IdGuidCartaPorteUbicacion)
        {
            // The entity is created up front, so a null source or a failing getter still returns
            // an instance, possibly partly filled.
            CartaPorteTiposFiguraDomicilio cartaPorteMercanciasEntidad = new CartaPorteTiposFiguraDomicilio();

            try
            {
                // The address parts are copied in order. If one getter throws, the fields after
                // it, including Procedencia and the ids, stay unset.
                cartaPorteMercanciasEntidad.calle = domicilio.getCalle();
                cartaPorteMercanciasEntidad.numeroExterior = domicilio.getNumeroExterior();
                cartaPorteMercanciasEntidad.numeroInterior = domicilio.getNumeroInterior();
                cartaPorteMercanciasEntidad.colonia = domicilio.getColonia();
                cartaPorteMercanciasEntidad.localidad = domicilio.getLocalidad();
                cartaPorteMercanciasEntidad.referencia = domicilio.getReferencia();
                cartaPorteMercanciasEntidad.municipio = domicilio.getMunicipio();
                cartaPorteMercanciasEntidad.estado = domicilio.getEstado();
                cartaPorteMercanciasEntidad.pais = domicilio.getPais();
                cartaPorteMercanciasEntidad.codigoPostal = domicilio.getCodigoPostal();
                // Procedencia is stored as the string produced by ParseTipoProcedencia for the
                // given enum value.
                cartaPorteMercanciasEntidad.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                // IdGuidCartaPorte, the transport figure's id, links the address to its figure,
                // and the UUID ties it to the document.
                cartaPorteMercanciasEntidad.IdGuidCartaPorteFiguraTransporteTiposFigura = IdGuidCartaPorte;
                cartaPorteMercanciasEntidad.UUID = uuid;
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, and processing continues with whatever was
                // assigned.
                LoggerService.LogError("Error en mapear Carta Porte Ubicaciones Domicilio | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }

            return cartaPorteMercanciasEntidad;
        }


        /*
    /// <summary>
    /// Extension para mapear de CartaPorteTiposFiguraDomicilio(Entidad) A CartaPorteTiposFiguraDomicilioModel(Model)
    /// </summary>
    /// <param name="cartaPorteMercancia"> Entidad a Mapear</param>
    /// <returns>Un objeto con los datos de la entidad mapeados al CartaPorteTiposFiguraDomicilioModel</returns>
    */
        public static CartaPorteTiposFiguraDomicilioModel MapingEntitiesToModel(this CartaPorteTiposFiguraDomicilio cartaPorteMercancia)
        {
            // This default model is what callers get if configuring or mapping throws.
            CartaPorteTiposFiguraDomicilioModel cartaPorteMercanciasModel = new CartaPorteTiposFiguraDomicilioModel();

            try
            {
                //Creamos las configuraciones para convertir de Entity A Model
                var config = new MapperConfiguration(cfg =>
                {
                    // The map is by name only. Address fields must keep identical names on the
                    // entity and the model, or they stay at their defaults.
                    cfg.CreateMap<CartaPorteTiposFiguraDomicilio, CartaPorteTiposFiguraDomicilioModel>();
                });

                //Mapeamos la Entidad al Modelo
                IMapper iMapper = config.CreateMapper();
                cartaPorteMercanciasModel = iMapper.Map<CartaPorteTiposFiguraDomicilio, CartaPorteTiposFiguraDomicilioModel>(cartaPorteMercancia);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Carta Porte Figura Transporte Domicilio | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }

            return cartaPorteMercanciasModel;
        }

        /*
    /// <summary>
    /// Extension para mapear de CartaPorteTiposFiguraDomicilioModel(Model) A CartaPorteTiposFiguraDomicilio(Entidad)
    /// </summary>
    /// <param name="model"> Modelo a Mapear</param>
    /// <returns>Un objeto con los datos del modelo mapeados a CartaPorteTiposFiguraDomicilio</returns>
    */
        public static CartaPorteTiposFiguraDomicilio MapingModelToEntities(this CartaPorteTiposFiguraDomicilioModel model)
        {
            // This empty entity is returned when the mapping fails.
            CartaPorteTiposFiguraDomicilio cartaPorteMercancia = new CartaPorteTiposFiguraDomicilio();

            try
            {
                //Creamos las configuraciones para convertir de Model A Entity
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<CartaPorteTiposFiguraDomicilioModel, CartaPorteTiposFiguraDomicilio>();

                });

                //Mapeamos el Modelo a la Entidad
                IMapper iMapper = config.CreateMapper();
                cartaPorteMercancia = iMapper.Map<CartaPorteTiposFiguraDomicilioModel, CartaPorteTiposFiguraDomicilio>(model);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Carta Porte Ubicaciones| Ubicacion | Domicilio | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }

            return cartaPorteMercancia;
        }

        /*
    /// <summary>
    /// Extension para mapear de IEnumerable CartaPorteTiposFiguraDomicilio(Entidad) A CartaPorteTiposFiguraDomicilioModel(Model)
    /// </summary>
    /// <param name="entidad"> Entidades a Mapear</param>
    /// <returns>Los datos de las entidades mapeados a CartaPorteTiposFiguraDomicilioModel</returns>
    */
        public static IEnumerable<CartaPorteTiposFiguraDomicilioModel> MapingIEnumerableEntitiesToModel(this IEnumerable<CartaPorteTiposFiguraDomicilio> entidad)
        {
            // This method stays null on failure, so callers must handle a null result rather than
            // an empty list.
            IEnumerable<CartaPorteTiposFiguraDomicilioModel> cartaPorteMercanciasModel = null;

            try
            {
                //Creamos las configuraciones para convertir de Entity A Model
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<CartaPorteTiposFiguraDomicilio, CartaPorteTiposFiguraDomicilioModel>();
                });

                // Configurando AutoMapper
                IMapper iMapper = config.CreateMapper();
                // The element map above is enough for AutoMapper to map the sequence. A null input
                // gives an empty collection by default.
                cartaPorteMercanciasModel = iMapper.Map<IEnumerable<CartaPorteTiposFiguraDomicilioModel>>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Carta Porte Figura Transporte | Domicilio | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }

            return cartaPorteMercanciasModel;
        }
    }
}
