/*
 * Converts EmpresaFIEL data between EmpresaFIELModel and the EmpresaFIEL entity, singly or as a
 * sequence of entities. Each call builds its own AutoMapper configuration with a single map and
 * relies on matching property names between the two types. Failures are caught and logged, with
 * the log text naming either the class or the method. The caller then gets a blank object or, from
 * the sequence method, null.
 */
namespace Negocio.src.Mappers.Certificados
{
    using AutoMapper;
    using Common.Loggin;
    using Common.src.Entidades.Certificados;
    using Common.src.Enum;
    using Common.src.Model.Certificados;
    using System;
    using System.Collections.Generic;

    public static class FirmaExtension
    {
        public static EmpresaFIEL MapingModelToEntity(this EmpresaFIELModel firmaModel)
        {
            // If Map throws, this empty entity is what the caller receives, with none of the
            // model's values.
            EmpresaFIEL firmaEntiti = new EmpresaFIEL();

            try
            {
                var config = new MapperConfiguration(
                                                        cfg => cfg.CreateMap<EmpresaFIELModel, EmpresaFIEL>());
                IMapper iMapper = config.CreateMapper();
                firmaEntiti = iMapper.Map<EmpresaFIELModel, EmpresaFIEL>(firmaModel);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(message: "Error en mapear FirmaExtension | " + ex.Message, TipoLog.LOG_INFO);
            }

            return firmaEntiti;
        }

        public static EmpresaFIELModel MapingEntitiesToModel(this EmpresaFIEL firmas)
        {
            EmpresaFIELModel firmaModel = new EmpresaFIELModel();

            try
            {
                var config = new MapperConfiguration(
                                                        cfg => cfg.CreateMap<EmpresaFIEL, EmpresaFIELModel>());
                IMapper iMapper = config.CreateMapper();
                // Replaces the empty model above only when mapping succeeds.
                firmaModel = iMapper.Map<EmpresaFIEL, EmpresaFIELModel>(firmas);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(message: "Error en mapear MapingEntitiesToModel | " + ex.Message, TipoLog.LOG_INFO);
            }

            return firmaModel;
        }

        public static IEnumerable<EmpresaFIELModel> MapingIEnumerableEntitiesToModel(this IEnumerable<EmpresaFIEL> firmas)
        {
            // A failed sequence mapping leaves this null, so this method's fallback differs from
            // that of the single-object methods.
            IEnumerable<EmpresaFIELModel> firmasModel = null;
            try
            {
                var config = new MapperConfiguration(
                                                        cfg => cfg.CreateMap<EmpresaFIEL, EmpresaFIELModel>());
                IMapper iMapper = config.CreateMapper();
                firmasModel = iMapper.Map<IEnumerable<EmpresaFIELModel>>(firmas);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(message: "Error en mapear MapingIEnumerableEntitiesToModel | " + ex.Message, TipoLog.LOG_INFO);
            }

            return firmasModel;
        }
    }
}
