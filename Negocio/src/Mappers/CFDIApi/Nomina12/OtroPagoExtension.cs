/*
 * Converts a payroll 1.2 other-payment entry between its shared model and its database record, and
 * turns a sequence of records into models. Each converter configures AutoMapper on every call and
 * keeps no state. Errors are logged and swallowed, so every method returns normally: single
 * converters return a blank object, and the sequence converter returns null.
 */
using AutoMapper;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Collections.Generic;

namespace Negocio.src.Mappers.CFDIApi.Nomina12
{
    using Entidades = AccesoDatos.Entities.Nomina.Nomina12;
    using Modelos = Common.src.Model.Nomina._1_2;

    /// <summary>
    /// Maps the payroll 1.2 other payment between the model and the database record; errors are logged and the
    /// collection mapper then returns null.
    /// </summary>
    public static class OtroPagoExtension
    {
        public static Entidades.OtroPago MapingModelToEntities(this Modelos.OtroPagoModel model)
        {
            // The blank record is the result whenever the mapping below throws.
            Entidades.OtroPago entidad = new Entidades.OtroPago();
            try
            {
                // A new configuration is created per call. Only same-named members flow from model
                // to record, and the rest of the record stays at its defaults.
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Modelos.OtroPagoModel, Entidades.OtroPago>());

                IMapper mapper = config.CreateMapper();

                entidad = mapper.Map<Modelos.OtroPagoModel, Entidades.OtroPago>(model);
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, with no stack trace, and the exception
                // goes no further.
                LoggerService.LogError("Error en mapear OtroPago Nomina 1.2 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return entidad;
        }

        public static Modelos.OtroPagoModel MapingEntitiesToModel(this Entidades.OtroPago entidad)
        {
            // Preset so that a failed mapping yields a default-filled model, not null.
            Modelos.OtroPagoModel model = new Modelos.OtroPagoModel();
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Entidades.OtroPago, Modelos.OtroPagoModel>());

                IMapper mapper = config.CreateMapper();

                model = mapper.Map<Entidades.OtroPago, Modelos.OtroPagoModel>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear OtroPago Nomina 1.2 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return model;
        }

        public static IEnumerable<Modelos.OtroPagoModel> MapingIEnumerableEntitiesToModel(this IEnumerable<Entidades.OtroPago> entidades)
        {
            // Null until mapping succeeds. Callers must check it before enumerating, since an
            // error leaves it null.
            IEnumerable<Modelos.OtroPagoModel> models = null;
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Entidades.OtroPago, Modelos.OtroPagoModel>());

                IMapper mapper = config.CreateMapper();

                // The single element map is applied item by item, so the output has one model per
                // stored other-payment record, in the input order.
                models = mapper.Map<IEnumerable<Modelos.OtroPagoModel>>(entidades);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear OtroPago Nomina 1.2 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return models;
        }

        /// <summary>
        /// Maps the parsed CFDI node to the record the import stores; the mapping is the one written in
        /// VersionImpresaPDF (OtroPagoExtension).
        /// </summary>
        public static Entidades.OtroPago MapingCFDIToModel(global::CFDI.src.Complementos.Nomina.DetalleNomina otroPagoCFDI, string uuid, string IdGuidNomina, TipoProcedencia TipoProcedencia, string IdGuidOtroPago)
            => VersionImpresaPDF.src.Mappers.CFDIApi.Nomina12.OtroPagoExtension.MapingCFDIToModel(otroPagoCFDI, uuid, IdGuidNomina, TipoProcedencia, IdGuidOtroPago);
    }
}
