/*
 * Converts payment-receipt data between ComprobantePagosModel and the ComprobantePago entity in
 * both directions, and converts sequences of entities to models. It uses AutoMapper's name-based
 * property matching. Each method builds its own mapper configuration holding a single map, so
 * calls share no state and can be made in any order. Failures are logged, not thrown: the
 * single-object methods then return a fresh empty instance, while the sequence method returns
 * null.
 */
using System;
using System.Collections.Generic;
using Common.Loggin;
using Common.src.Entidades.Pago;
using Common.src.Model.Pago;

namespace VersionImpresaPDF.src.Mappers.CFDIApi.Pagos
{
    public class ComprobantePagosExtension
    {
        /// <summary>
        /// On failure entidad keeps the empty ComprobantePago created at its declaration, so
        /// callers get an object with default values rather than null.
        /// </summary>
        public static ComprobantePago MapingModelToEntities(ComprobantePagosModel model)
        {
            ComprobantePago entidad =new ComprobantePago();
            try
            {
                var config = new AutoMapper.MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<ComprobantePagosModel, ComprobantePago>();
                });
                var mapper = config.CreateMapper();
                entidad = mapper.Map<ComprobantePagosModel, ComprobantePago>(model);

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear ComprobantePagosModel | " + ex.Message);
            }
            return entidad;
        }

        public static ComprobantePagosModel MapingEntitiesToModel(ComprobantePago entidad)
        {
            ComprobantePagosModel model = new ComprobantePagosModel();
            try
            {
                var config = new AutoMapper.MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<ComprobantePago, ComprobantePagosModel>();
                });
                var mapper = config.CreateMapper();
                model = mapper.Map<ComprobantePago, ComprobantePagosModel>(entidad);

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear ComprobantePagosModel | " + ex.Message);
            }
            return model;
        }

        public static IEnumerable<ComprobantePagosModel> MapingIEnumerableEntitiesToModel(IEnumerable<ComprobantePago> entidad)
        {
            // Starting at null means a failed sequence mapping returns null, unlike the two
            // single-object methods above.
            IEnumerable<ComprobantePagosModel> model = null;
            try
            {
                var config = new AutoMapper.MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<ComprobantePago, ComprobantePagosModel>();
                });
                var mapper = config.CreateMapper();
                model = mapper.Map<IEnumerable<ComprobantePagosModel>>(entidad);

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear ComprobantePagosModel | " + ex.Message);
            }
            return model;
        }
    }
}
