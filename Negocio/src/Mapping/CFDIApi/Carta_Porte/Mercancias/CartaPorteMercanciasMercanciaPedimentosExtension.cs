using Common.src.Entidades.Carta_Porte.Mercancias.Mercancia;
using Common.src.Model.Carta_Porte;
using CFDI.src.Complementos.Carta_Porte;
using AutoMapper;
using System;
using System.Collections.Generic;
using Common.src.Enum;
using Common.Loggin;

namespace Negocio.src.Mapping.CFDIApi.Carta_Porte.Mercancias
{
    /// <summary>
    /// Static helpers that convert customs declarations between the tax document, the stored entity
    /// and the screen model. Errors are logged and a value is always returned.
    /// </summary>
    public static class CartaPorteMercanciasMercanciaPedimentosExtension
    {

        /*
    /// <summary>
    /// Extension para mapear de CartaPorteMercanciasMercanciaPedimentosCFDI(CFDI) A MercanciaPedimentos(Entidad)
    /// </summary>
    /// <param name="cartaPorteMercanciasCFDI"> CFDI a Mapear</param>
    /// <returns>Un objeto con los datos del CFDI mapeados a MercanciaPedimentos</returns>
    */
        public static MercanciaPedimentos MapingCFDIToModel(this CartaPorteMercanciasMercanciaPedimentosCFDI cartaPorteMercanciasCFDI, TipoProcedencia TipoProcedencia, String uuid, String IdGuidComprobante, String IdGuidCartaPorteMercancias)
        {
            // The entity is created before the try block, so callers always receive an instance.
            // If the source is null it stays empty.
            MercanciaPedimentos cartaPorteMercanciasEntidad = new MercanciaPedimentos();

            try
            {
                // The declaration number is the only business field here. Everything after it is
                // origin and linkage data.
                cartaPorteMercanciasEntidad.Pedimento = cartaPorteMercanciasCFDI.getPedimento();

                // Procedencia holds the string form of the enum value produced by
                // ParseTipoProcedencia.
                cartaPorteMercanciasEntidad.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                cartaPorteMercanciasEntidad.UUID = uuid;
                // The parent id and the own id are taken from the parameters by position, so
                // swapping the arguments links the record to the wrong parent.
                cartaPorteMercanciasEntidad.IdGuidCartaPorteMercanciasMercancia = IdGuidComprobante;
                cartaPorteMercanciasEntidad.IdGuidCartaPorteMercanciaPedimentos = IdGuidCartaPorteMercancias;

            }
            catch (Exception ex)
            {
                // The exception is swallowed after logging, and only its message is recorded.
                LoggerService.LogError("Error en mapear Carta Porte Mercancias | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }

            return cartaPorteMercanciasEntidad;
        }


        /*
    /// <summary>
    /// Extension para mapear de MercanciaPedimentos(Entidad) A MercanciaPedimentosModel(Model)
    /// </summary>
    /// <param name="cartaPorteMercancia"> Entidad a Mapear</param>
    /// <returns>Un objeto con los datos de la entidad mapeados al MercanciaPedimentosModel</returns>
    */
        public static MercanciaPedimentosModel MapingEntitiesToModel(this MercanciaPedimentos cartaPorteMercancia)
        {
            MercanciaPedimentosModel cartaPorteMercanciasModel = new MercanciaPedimentosModel();

            try
            {
                //Creamos las configuraciones para convertir de Entity A Model
                var config = new MapperConfiguration(cfg =>
                {
                    // This relies on matching by member name. A field that exists on only one side
                    // keeps its default value silently.
                    cfg.CreateMap<MercanciaPedimentos, MercanciaPedimentosModel>();
                });

                //Mapeamos la Entidad al Modelo
                IMapper iMapper = config.CreateMapper();
                cartaPorteMercanciasModel = iMapper.Map<MercanciaPedimentos, MercanciaPedimentosModel>(cartaPorteMercancia);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Carta Porte Mercancia | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }

            return cartaPorteMercanciasModel;
        }

        /*
    /// <summary>
    /// Extension para mapear de MercanciaPedimentosModel(Model) A MercanciaPedimentos(Entidad)
    /// </summary>
    /// <param name="model"> Modelo a Mapear</param>
    /// <returns>Un objeto con los datos del modelo mapeados a MercanciaPedimentos</returns>
    */
        public static MercanciaPedimentos MapingModelToEntities(this MercanciaPedimentosModel model)
        {
            // This default instance is returned if configuring or mapping fails.
            MercanciaPedimentos cartaPorteMercancia = new MercanciaPedimentos();

            try
            {
                //Creamos las configuraciones para convertir de Model A Entity
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<MercanciaPedimentosModel, MercanciaPedimentos>();

                });

                //Mapeamos el Modelo a la Entidad
                IMapper iMapper = config.CreateMapper();
                cartaPorteMercancia = iMapper.Map<MercanciaPedimentosModel, MercanciaPedimentos>(model);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Carta Porte | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }

            return cartaPorteMercancia;
        }

        /*
    /// <summary>
    /// Extension para mapear de IEnumerable MercanciaPedimentos(Entidad) A MercanciaPedimentosModel(Model)
    /// </summary>
    /// <param name="entidad"> Entidades a Mapear</param>
    /// <returns>Los datos de las entidades mapeados a MercanciaPedimentosModel</returns>
    */
        public static IEnumerable<MercanciaPedimentosModel> MapingIEnumerableEntitiesToModel(this IEnumerable<MercanciaPedimentos> entidad)
        {
            // This method returns null, not an empty sequence, when mapping throws.
            IEnumerable<MercanciaPedimentosModel> cartaPorteMercanciasModel = null;

            try
            {
                //Creamos las configuraciones para convertir de Entity A Model
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<MercanciaPedimentos, MercanciaPedimentosModel>();
                });

                // Configurando AutoMapper
                IMapper iMapper = config.CreateMapper();
                // The collection map is derived from the element map. A null source yields an
                // empty collection under AutoMapper defaults.
                cartaPorteMercanciasModel = iMapper.Map<IEnumerable<MercanciaPedimentosModel>>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Carta Porte Mercancia | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }

            return cartaPorteMercanciasModel;
        }
    }
}
