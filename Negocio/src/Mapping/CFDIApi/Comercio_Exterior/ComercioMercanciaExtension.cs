/*
 * Converts a goods line of the foreign trade complement between the parsed CFDI item, its entity
 * and its model. The CFDI method reads identification number, tariff fraction, customs quantity
 * and unit, unit customs value and dollar value through getters. It then records the origin value,
 * the invoice UUID, the goods line's own identifier and the identifier of the parent foreign trade
 * record. The other conversions rely on an AutoMapper map built on each call. Mapping errors are
 * logged and the method returns its default, partial or null result.
 */
using System.Collections.Generic;
using AutoMapper;
using Common.Loggin;
using Common.src.Entidades.Comercio_Exterior;
using Common.src.Enum;
using Common.src.Model.Comercio_Exterior;

namespace Negocio.src.Mapping.CFDIApi.Comercio_Exterior
{
    public static class ComercioMercanciaExtension
    {
        /// <summary>
        /// The assignments run in order. If getUnidadAduana throws, NumeroIdentificacion,
        /// FraccionArancelaria and CantidadAduana are set, while the values, Procedencia and every
        /// identifier stay at their defaults.
        /// </summary>
        public static ComercioMercancia MapingCFDIToModel(this CFDI.src.Complementos.Comercio_Exterior.Mercancia mercancia, TipoProcedencia TipoProcedencia, string uuid, string IdGuidComercioExterior, string idGuidMercancia)
        {
            ComercioMercancia comercioMercancia = new ComercioMercancia();
            try
            {
                comercioMercancia.NumeroIdentificacion = mercancia.getNumeroIdentificacion();
                comercioMercancia.FraccionArancelaria = mercancia.getFraccionArancelaria();
                comercioMercancia.CantidadAduana = mercancia.getCantidadAduana();
                comercioMercancia.UnidadAduana = mercancia.getUnidadAduana();
                comercioMercancia.ValorUnitarioAduana = mercancia.getValorUnitarioAduana();
                comercioMercancia.ValorDolares = mercancia.getValorDolares();
                comercioMercancia.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                comercioMercancia.UUID = uuid;
                // The idGuidMercancia argument becomes IdGuidComercioMercancia, and
                // IdGuidComercioExterior links the line to its parent record.
                comercioMercancia.IdGuidComercioMercancia = idGuidMercancia;
                comercioMercancia.IdGuidComercioExterior = IdGuidComercioExterior;
            }
            catch (System.Exception ex)
            {
                // Only the exception message is logged, so the caller has no sign that the
                // returned entity is incomplete.
                LoggerService.LogError($"Error en mapea ComercioMercancia | {ex.Message}");
            }
            return comercioMercancia;
        }
        public static ComercioMercanciaModel MapingEntitiesToModel(this ComercioMercancia ComercioMercancia)
        {
            ComercioMercanciaModel c = new ComercioMercanciaModel();
            try
            {
                // Each call builds a new configuration with a single name-based map. Members
                // without a counterpart are left at their defaults because the configuration is
                // not validated.
                var config = new MapperConfiguration(cfg => cfg.CreateMap<ComercioMercancia, ComercioMercanciaModel>());
                var mapper = config.CreateMapper();
                // On success this replaces the empty model created above; on failure that empty
                // model is returned.
                c = mapper.Map<ComercioMercancia, ComercioMercanciaModel>(ComercioMercancia);
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError($"Error en mapear ComercioMercancia | {ex.Message}");
            }
            return c;
        }
        public static ComercioMercancia MapingModelToEntities(this ComercioMercanciaModel model)
        {
            ComercioMercancia c = new ComercioMercancia();
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<ComercioMercanciaModel, ComercioMercancia>());
                var mapper = config.CreateMapper();
                c = mapper.Map<ComercioMercanciaModel, ComercioMercancia>(model);
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError($"Error en mapear ComercioMercancia | {ex.Message}");
            }
            return c;
        }
        public static IEnumerable<ComercioMercanciaModel> MapingIEnumerableEntitiesToModel(this IEnumerable<ComercioMercancia> entidad)
        {
            // This stays null when Map throws, so callers should check for null before
            // enumerating.
            IEnumerable<ComercioMercanciaModel> lista = null;
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<ComercioMercancia, ComercioMercanciaModel>());
                var mapper = config.CreateMapper();
                lista = mapper.Map<IEnumerable<ComercioMercanciaModel>>(entidad);
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError($"Error en mapear ComercioMercancia | {ex.Message}");
            }
            return lista;
        }
    }
}
