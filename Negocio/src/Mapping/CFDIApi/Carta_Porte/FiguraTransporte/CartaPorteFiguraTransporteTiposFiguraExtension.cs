using Common.src.Entidades.Carta_Porte.FiguraTransporte;
using Common.src.Model.Carta_Porte;
using CFDI.src.Complementos.Carta_Porte;
using AutoMapper;
using System;
using System.Collections.Generic;
using Common.src.Enum;
using Common.Loggin;

namespace Negocio.src.Mapping.CFDIApi.Carta_Porte.FiguraTransporte
{
    /// <summary>
    /// Static helpers that convert transport figures, such as the driver or the owner with their
    /// tax and licence data, between the tax document, the stored entity and the screen model.
    /// </summary>
    public static class CartaPorteFiguraTransporteTiposFiguraExtension
    {

        /*
  /// <summary>
  /// Extension para mapear de CartaPorteFiguraTransporteTiposFiguraCFDI(CFDI) A CartaPorteFiguraTransporteTiposFigura(Entidad)
  /// </summary>
  /// <param name="cartaPorteMercanciasCFDI"> CFDI a Mapear</param>
  /// <returns>Un objeto con los datos del CFDI mapeados a CartaPorteFiguraTransporteTiposFigura</returns>
  */
        public static CartaPorteFiguraTransporteTiposFigura MapingCFDIToModel(this CartaPorteFiguraTransporteTiposFiguraCFDI cartaPorteMercanciasCFDI, TipoProcedencia TipoProcedencia, String uuid, String IdGuidComprobante, String IdGuidCartaPorteMercancias)
        {
            // The entity is created before the try block, so an instance is always returned even
            // when the source is null.
            CartaPorteFiguraTransporteTiposFigura cartaPorteMercanciasEntidad = new CartaPorteFiguraTransporteTiposFigura();

            try
            {
                // Fields are assigned in sequence. An exception leaves every later field,
                // including the ids, at its default.
                cartaPorteMercanciasEntidad.TipoFigura = cartaPorteMercanciasCFDI.getTipoFigura();
                cartaPorteMercanciasEntidad.RFCFigura = cartaPorteMercanciasCFDI.getRFCFigura();
                cartaPorteMercanciasEntidad.NumLicencia = cartaPorteMercanciasCFDI.getNumLicencia();
                cartaPorteMercanciasEntidad.NombreFigura = cartaPorteMercanciasCFDI.getNombreFigura();
                // The foreign tax id and the fiscal residence are copied as given, and an absent
                // value passes through unchanged.
                cartaPorteMercanciasEntidad.NumRegIdTribFigura = cartaPorteMercanciasCFDI.getNumRegIdTribFigura();
                cartaPorteMercanciasEntidad.ResidenciaFiscalFigura = cartaPorteMercanciasCFDI.getResidenciaFiscalFigura();
                // Procedencia is the string form of the enum produced by ParseTipoProcedencia.
                cartaPorteMercanciasEntidad.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                cartaPorteMercanciasEntidad.UUID = uuid;
                // The first id parameter is the parent waybill and the second is this figure's own
                // id, so the argument order matters.
                cartaPorteMercanciasEntidad.IdGuidCartaPorte = IdGuidComprobante;
                cartaPorteMercanciasEntidad.IdGuidCartaPorteFiguraTransporteTiposFigura = IdGuidCartaPorteMercancias;
            }
            catch (Exception ex)
            {
                // Errors are logged with their message only, and the method still returns
                // normally.
                LoggerService.LogError("Error en mapear Carta Porte Figura Transporte | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }

            return cartaPorteMercanciasEntidad;
        }


        /*
    /// <summary>
    /// Extension para mapear de CartaPorteFiguraTransporteTiposFigura(Entidad) A CartaPorteFiguraTransporteTiposFiguraModel(Model)
    /// </summary>
    /// <param name="cartaPorteMercancia"> Entidad a Mapear</param>
    /// <returns>Un objeto con los datos de la entidad mapeados al CartaPorteFiguraTransporteTiposFiguraModel</returns>
    */
        public static CartaPorteFiguraTransporteTiposFiguraModel MapingEntitiesToModel(this CartaPorteFiguraTransporteTiposFigura cartaPorteMercancia)
        {
            // This default model is returned if configuring or mapping throws.
            CartaPorteFiguraTransporteTiposFiguraModel cartaPorteMercanciasModel = new CartaPorteFiguraTransporteTiposFiguraModel();

            try
            {
                //Creamos las configuraciones para convertir de Entity A Model
                var config = new MapperConfiguration(cfg =>
                {
                    // This relies on matching members by name. A renamed property is left at its
                    // default with no error raised.
                    cfg.CreateMap<CartaPorteFiguraTransporteTiposFigura, CartaPorteFiguraTransporteTiposFiguraModel>();
                });

                //Mapeamos la Entidad al Modelo
                IMapper iMapper = config.CreateMapper();
                cartaPorteMercanciasModel = iMapper.Map<CartaPorteFiguraTransporteTiposFigura, CartaPorteFiguraTransporteTiposFiguraModel>(cartaPorteMercancia);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Carta Porte Figura Transporte | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }

            return cartaPorteMercanciasModel;
        }

        /*
    /// <summary>
    /// Extension para mapear de CartaPorteFiguraTransporteTiposFiguraModel(Model) A CartaPorteFiguraTransporteTiposFigura(Entidad)
    /// </summary>
    /// <param name="model"> Modelo a Mapear</param>
    /// <returns>Un objeto con los datos del modelo mapeados a CartaPorteFiguraTransporteTiposFigura</returns>
    */
        public static CartaPorteFiguraTransporteTiposFigura MapingModelToEntities(this CartaPorteFiguraTransporteTiposFiguraModel model)
        {
            // An empty entity is returned when mapping from the model fails.
            CartaPorteFiguraTransporteTiposFigura cartaPorteMercancia = new CartaPorteFiguraTransporteTiposFigura();

            try
            {
                //Creamos las configuraciones para convertir de Model A Entity
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<CartaPorteFiguraTransporteTiposFiguraModel, CartaPorteFiguraTransporteTiposFigura>();

                });

                //Mapeamos el Modelo a la Entidad
                IMapper iMapper = config.CreateMapper();
                cartaPorteMercancia = iMapper.Map<CartaPorteFiguraTransporteTiposFiguraModel, CartaPorteFiguraTransporteTiposFigura>(model);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Carta Porte Figura Transporte | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }

            return cartaPorteMercancia;
        }

        /*
    /// <summary>
    /// Extension para mapear de IEnumerable CartaPorteFiguraTransporteTiposFigura(Entidad) A CartaPorteFiguraTransporteTiposFiguraModel(Model)
    /// </summary>
    /// <param name="entidad"> Entidades a Mapear</param>
    /// <returns>Los datos de las entidades mapeados a CartaPorteFiguraTransporteTiposFiguraModel</returns>
    */
        public static IEnumerable<CartaPorteFiguraTransporteTiposFiguraModel> MapingIEnumerableEntitiesToModel(this IEnumerable<CartaPorteFiguraTransporteTiposFigura> entidad)
        {
            // This method starts as null, so a failure returns null instead of an empty sequence.
            IEnumerable<CartaPorteFiguraTransporteTiposFiguraModel> cartaPorteMercanciasModel = null;

            try
            {
                //Creamos las configuraciones para convertir de Entity A Model
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<CartaPorteFiguraTransporteTiposFigura, CartaPorteFiguraTransporteTiposFiguraModel>();
                });

                // Configurando AutoMapper
                IMapper iMapper = config.CreateMapper();
                // The sequence is mapped through the element map. A null source becomes an empty
                // collection under AutoMapper defaults.
                cartaPorteMercanciasModel = iMapper.Map<IEnumerable<CartaPorteFiguraTransporteTiposFiguraModel>>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Carta Porte Figura Transporte | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }

            return cartaPorteMercanciasModel;
        }
    }
}
