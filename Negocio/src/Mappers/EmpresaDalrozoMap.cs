/*
 * Copies company records of type EmpresaDALROZO between the Common entity and its model with
 * AutoMapper. There is one single-item method in each direction and one method that maps a
 * sequence from entity to model. Every map relies only on matching member names, with no member
 * configured by hand. Each method builds its own configuration per call, catches and logs any
 * exception, and then returns a newly constructed empty object (single item) or null (sequence).
 */
using AutoMapper;
using Common.src.Entidades;
using Common.src.Model;
using System.Collections.Generic;

namespace Negocio.src.Mappers
{
    using Models = Common.src.Model;
    public static class EmpresaDalrozoMap
    {
        /// <summary>
        /// The instance created before the try reaches the caller only when mapping throws.
        /// Otherwise Map returns a new entity built from firmaModel.
        /// </summary>
        public static EmpresaDALROZO MapingModelToEntity(this Models.EmpresaDALROZOModel firmaModel)
        {
            EmpresaDALROZO firma = new EmpresaDALROZO();
            try
            {
                IMapper mapper = new MapperConfiguration(cfg =>
                cfg.CreateMap<Models.EmpresaDALROZOModel, EmpresaDALROZO>()
                ).CreateMapper();

                firma = mapper.Map<Models.EmpresaDALROZOModel, EmpresaDALROZO>(firmaModel);
            }
            catch (System.Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear FirmaExtension | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return firma;
        }

        /// <summary>
        /// Works like MapingModelToEntity in the other direction, with a model object created up
        /// front as the fallback on failure.
        /// </summary>
        public static Models.EmpresaDALROZOModel MapingEntitiesToModel(this EmpresaDALROZO firmas)
        {
            Models.EmpresaDALROZOModel firma = new Models.EmpresaDALROZOModel();
            try
            {
                IMapper mapper = new MapperConfiguration(cfg =>
               cfg.CreateMap<EmpresaDALROZO, Models.EmpresaDALROZOModel>()
               ).CreateMapper();

                firma = mapper.Map<EmpresaDALROZO, Models.EmpresaDALROZOModel>(firmas);
            }
            catch (System.Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear MapingEntitiesToModel | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return firma;
        }

        /// <summary>
        /// The single-item map is applied to each element of firmas, so the output follows the
        /// input order. The result stays null only when mapping throws.
        /// </summary>
        public static IEnumerable<EmpresaDALROZOModel> MapingIEnumerableEntitiesToModel(this IEnumerable<EmpresaDALROZO> firmas)
        {
            IEnumerable<EmpresaDALROZOModel> firmaModels = null;
            try
            {
                IMapper mapper = new MapperConfiguration(cfg =>
               cfg.CreateMap<EmpresaDALROZO, EmpresaDALROZOModel>()
               ).CreateMapper();

                firmaModels = mapper.Map<IEnumerable<EmpresaDALROZOModel>>(firmas);
            }
            catch (System.Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear MapingIEnumerableEntitiesToModel | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return firmaModels;
        }
    }
}
