/*
 * Converts companies between the EmpresaModel and the stored Empresas entity using AutoMapper maps
 * built on each call, which copy properties that share a name. The single-object methods return a
 * freshly constructed object when mapping fails. The sequence method returns null. All errors are
 * caught and logged through LoggerService instead of being thrown.
 */
using AutoMapper;
using Common.Loggin;
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Model;
using System;
using System.Collections.Generic;

namespace Negocio.src.Mapping.EmpresasMap
{
    public static class EmpresaMap
    {
        /// <summary>
        /// Model to entity. The local named EmpresaModel holds an Empresas instance, and on failure
        /// that empty entity is what the caller gets.
        /// </summary>
        public static Empresas MapingModelToEntity(this EmpresaModel firmaModel)
        {
            Empresas EmpresaModel = new Empresas();

            try
            {
                // The source type is written fully qualified here, while the parameter uses the
                // short name EmpresaModel; both refer to the type imported from Common.src.Model.
                var config =
                    new MapperConfiguration(cfg => cfg.CreateMap<Common.src.Model.EmpresaModel, Empresas>());
                var mapper = config.CreateMapper();
                EmpresaModel = mapper.Map<Common.src.Model.EmpresaModel, Empresas>(firmaModel);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear EmpresaMap | " + ex.Message, TipoLog.LOG_INFO);
            }

            return EmpresaModel;
        }
        /// <summary>
        /// Entity to model. A failed map returns the empty EmpresaModel created above, not null.
        /// </summary>
        public static  EmpresaModel MapingEntitiesToModel(this Empresas firmas)
        {

            EmpresaModel empresa = new EmpresaModel();

            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Empresas, EmpresaModel>());
                var mapper = config.CreateMapper();
                empresa = mapper.Map<Empresas, EmpresaModel>(firmas);

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear EmpresaMap | " + ex.Message, TipoLog.LOG_INFO);
            }

            return empresa;





        }
        /// <summary>
        /// Returns null if the configuration or any element fails to map, so callers must guard
        /// before iterating.
        /// </summary>
        public static IEnumerable<EmpresaModel> MapingIEnumerableEntitiesToModel(this IEnumerable<Empresas> firmas)
        {

            IEnumerable<EmpresaModel> empresa = null;

            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Empresas, EmpresaModel>());
                var mapper = config.CreateMapper();
                empresa = mapper.Map<IEnumerable<EmpresaModel>>(firmas);

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear EmpresaMap | " + ex.Message, TipoLog.LOG_INFO);
            }

            return empresa;





        }
    }
}
