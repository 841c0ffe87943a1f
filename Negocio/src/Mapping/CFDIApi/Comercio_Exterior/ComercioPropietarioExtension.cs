/*
 * Converts an owner entry of the foreign trade complement between the parsed CFDI owner, the
 * ComercioPropietarios entity and its model. The CFDI method reads the tax registration number and
 * fiscal residence through getters, then adds the origin value, the invoice UUID, the parent
 * foreign trade identifier and the owner's own identifier. The entity, model and list conversions
 * copy by property name with an AutoMapper map built on each call. Errors are logged and
 * swallowed, so results may be default, partial or null.
 */
using System.Collections.Generic;
using AutoMapper;
using Common.Loggin;
using Common.src.Entidades.Comercio_Exterior;
using Common.src.Enum;
using Common.src.Model.Comercio_Exterior;

namespace Negocio.src.Mapping.CFDIApi.Comercio_Exterior
{
    public static class ComercioPropietarioExtension
    {
        /// <summary>
        /// Only two values come from the CFDI node. If getResidenciaFiscal throws, NumeroRegIdTrib
        /// is set and Procedencia, UUID and both identifiers stay at their defaults, leaving the
        /// owner unlinked to its parent.
        /// </summary>
        public static ComercioPropietarios MapingCFDIToModel(this CFDI.src.Complementos.Comercio_Exterior.Propietario propietario, TipoProcedencia TipoProcedencia, string uuid, string IdGuidComercioExterior, string idGuidProietario)
        {
            ComercioPropietarios comercioPropietario = new ComercioPropietarios();
            try
            {
                comercioPropietario.NumeroRegIdTrib = propietario.getNumeroRegIdTrib();
                comercioPropietario.ResidenciaFiscal = propietario.getResidenciaFiscal();
                comercioPropietario.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                comercioPropietario.UUID = uuid;
                comercioPropietario.IdGuidComercioExterior = IdGuidComercioExterior;
                // The idGuidProietario argument is stored as the owner's own identifier, next to
                // the parent link in IdGuidComercioExterior.
                comercioPropietario.IdGuidComercioPropietario = idGuidProietario;
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError($"Error en mapea ComercioPropietarios | {ex.Message}");
            }
            return comercioPropietario;
        }
        public static ComercioPropietarioModel MapingEntitiesToModel(this ComercioPropietarios ComercioPropietarios)
        {
            ComercioPropietarioModel c = new ComercioPropietarioModel();
            try
            {
                // The map is rebuilt on each call and copies by matching property names. Members
                // with no counterpart are skipped without validation.
                var config = new MapperConfiguration(cfg => cfg.CreateMap<ComercioPropietarios, ComercioPropietarioModel>());
                var mapper = config.CreateMapper();
                // A failed Map leaves the empty model created above as the result.
                c = mapper.Map<ComercioPropietarios, ComercioPropietarioModel>(ComercioPropietarios);
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError($"Error en mapear ComercioPropietarios | {ex.Message}");
            }
            return c;
        }
        public static ComercioPropietarios MapingModelToEntities(this ComercioPropietarioModel model)
        {
            ComercioPropietarios c = new ComercioPropietarios();
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<ComercioPropietarioModel, ComercioPropietarios>());
                var mapper = config.CreateMapper();
                c = mapper.Map<ComercioPropietarioModel, ComercioPropietarios>(model);
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError($"Error en mapear ComercioPropietarios | {ex.Message}");
            }
            return c;
        }
        public static IEnumerable<ComercioPropietarioModel> MapingIEnumerableEntitiesToModel(this IEnumerable<ComercioPropietarios> entidad)
        {
            // This remains null if mapping throws, so the list form can return null where the
            // single-item forms return an empty object.
            IEnumerable<ComercioPropietarioModel> lista = null;
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<ComercioPropietarios, ComercioPropietarioModel>());
                var mapper = config.CreateMapper();
                lista = mapper.Map<IEnumerable<ComercioPropietarioModel>>(entidad);
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError($"Error en mapear ComercioPropietarios | {ex.Message}");
            }
            return lista;
        }
    }
}
