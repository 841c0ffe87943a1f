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
    /// Static helpers that convert the part of transport a figure covers between the tax document,
    /// the stored entity and the screen model. Errors are logged and a value is always returned.
    /// </summary>
    public static class CartaPorteFiguraTransporteTiposFiguraPartesTransporteExtension
    {

        /*
    /// <summary>
    /// Extension para mapear de CartaPorteFiguraTransporteTiposFiguraPartesTransporteCFDI(CFDI) A CartaPorteTiposFiguraPartesTransporte(Entidad)
    /// </summary>
    /// <param name="cartaPorteMercanciasCFDI"> CFDI a Mapear</param>
    /// <returns>Un objeto con los datos del CFDI mapeados a CartaPorteTiposFiguraPartesTransporte</returns>
    */
        public static CartaPorteTiposFiguraPartesTransporte MapingCFDIToModel(this CartaPorteFiguraTransporteTiposFiguraPartesTransporteCFDI cartaPorteMercanciasCFDI, TipoProcedencia TipoProcedencia, String uuid, String IdGuidComprobante, String IdGuidCartaPorteMercancias)
        {
            // The entity is created before the try block, so a null source still returns an
            // instance with no fields set.
            CartaPorteTiposFiguraPartesTransporte cartaPorteMercanciasEntidad = new CartaPorteTiposFiguraPartesTransporte();

            try
            {
                // This is the only business field. The rest are origin and linkage data.
                cartaPorteMercanciasEntidad.ParteTransporte = cartaPorteMercanciasCFDI.getParteTransporte();
                // Procedencia stores the string that ParseTipoProcedencia produces for the enum.
                cartaPorteMercanciasEntidad.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                cartaPorteMercanciasEntidad.UUID = uuid;
                // The first id parameter links to the parent transport figure and the second is
                // this record's own id, so they are applied by position.
                cartaPorteMercanciasEntidad.IdGuidCartaPorteFiguraTransporteTiposFigura = IdGuidComprobante;
                cartaPorteMercanciasEntidad.IdGuidCartaPorteTiposFiguraPartesTransporte = IdGuidCartaPorteMercancias;
            }
            catch (Exception ex)
            {
                // The failure is logged and swallowed, and the caller receives the partial entity.
                LoggerService.LogError("Error en mapear Carta Porte Figura Transporte | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }

            return cartaPorteMercanciasEntidad;
        }


        /*
    /// <summary>
    /// Extension para mapear de CartaPorteTiposFiguraPartesTransporte(Entidad) A CartaPorteTiposFiguraPartesTransporteModel(Model)
    /// </summary>
    /// <param name="cartaPorteMercancia"> Entidad a Mapear</param>
    /// <returns>Un objeto con los datos de la entidad mapeados al CartaPorteTiposFiguraPartesTransporteModel</returns>
    */
        public static CartaPorteTiposFiguraPartesTransporteModel MapingEntitiesToModel(this CartaPorteTiposFiguraPartesTransporte cartaPorteMercancia)
        {
            // This default model is returned when configuring or mapping throws.
            CartaPorteTiposFiguraPartesTransporteModel cartaPorteMercanciasModel = new CartaPorteTiposFiguraPartesTransporteModel();

            try
            {
                //Creamos las configuraciones para convertir de Entity A Model
                var config = new MapperConfiguration(cfg =>
                {
                    // Members are matched by name only, so a property with a differing name stays
                    // at its default.
                    cfg.CreateMap<CartaPorteTiposFiguraPartesTransporte, CartaPorteTiposFiguraPartesTransporteModel>();
                });

                //Mapeamos la Entidad al Modelo
                IMapper iMapper = config.CreateMapper();
                cartaPorteMercanciasModel = iMapper.Map<CartaPorteTiposFiguraPartesTransporte, CartaPorteTiposFiguraPartesTransporteModel>(cartaPorteMercancia);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Carta Porte Figura Transporte | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }

            return cartaPorteMercanciasModel;
        }

        /*
    /// <summary>
    /// Extension para mapear de CartaPorteTiposFiguraPartesTransporteModel(Model) A CartaPorteTiposFiguraPartesTransporte(Entidad)
    /// </summary>
    /// <param name="model"> Modelo a Mapear</param>
    /// <returns>Un objeto con los datos del modelo mapeados a CartaPorteTiposFiguraPartesTransporte</returns>
    */
        public static CartaPorteTiposFiguraPartesTransporte MapingModelToEntities(this CartaPorteTiposFiguraPartesTransporteModel model)
        {
            // An empty entity is returned if mapping from the model fails.
            CartaPorteTiposFiguraPartesTransporte cartaPorteMercancia = new CartaPorteTiposFiguraPartesTransporte();

            try
            {
                //Creamos las configuraciones para convertir de Model A Entity
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<CartaPorteTiposFiguraPartesTransporteModel, CartaPorteTiposFiguraPartesTransporte>();

                });

                //Mapeamos el Modelo a la Entidad
                IMapper iMapper = config.CreateMapper();
                cartaPorteMercancia = iMapper.Map<CartaPorteTiposFiguraPartesTransporteModel, CartaPorteTiposFiguraPartesTransporte>(model);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Carta Porte Figura Transporte | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }

            return cartaPorteMercancia;
        }

        /*
    /// <summary>
    /// Extension para mapear de IEnumerable CartaPorteTiposFiguraPartesTransporte(Entidad) A CartaPorteTiposFiguraPartesTransporteModel(Model)
    /// </summary>
    /// <param name="entidad"> Entidades a Mapear</param>
    /// <returns>Los datos de las entidades mapeados a CartaPorteTiposFiguraPartesTransporteModel</returns>
    */
        public static IEnumerable<CartaPorteTiposFiguraPartesTransporteModel> MapingIEnumerableEntitiesToModel(this IEnumerable<CartaPorteTiposFiguraPartesTransporte> entidad)
        {
            // This method returns null on failure, so callers must check for it before
            // enumerating.
            IEnumerable<CartaPorteTiposFiguraPartesTransporteModel> cartaPorteMercanciasModel = null;

            try
            {
                //Creamos las configuraciones para convertir de Entity A Model
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<CartaPorteTiposFiguraPartesTransporte, CartaPorteTiposFiguraPartesTransporteModel>();
                });

                // Configurando AutoMapper
                IMapper iMapper = config.CreateMapper();
                // The collection map is derived from the element map, and a null input yields an
                // empty collection by default.
                cartaPorteMercanciasModel = iMapper.Map<IEnumerable<CartaPorteTiposFiguraPartesTransporteModel>>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Carta Porte Figura Transporte | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }

            return cartaPorteMercanciasModel;
        }
    }
}
