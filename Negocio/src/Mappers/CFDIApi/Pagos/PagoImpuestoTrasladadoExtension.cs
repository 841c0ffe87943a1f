/*
 * Maps a transferred tax entry of a payment complement between the generic CFDI Impuesto,
 * PagoImpuestoTrasladadoModel and the PagoImpuestoTrasladado entity. Compared with the
 * withheld-tax mapper it also carries factor type, rate and base. The rate is converted to text
 * before it is stored. Two hand-written overloads read from Impuesto, and the wider one adds
 * origin, UUID and a Guid. Three AutoMapper conversions link model and entity. Every method logs
 * and swallows exceptions and returns an empty or partial object, or null for the sequence.
 */
using AutoMapper;
using CFDI.src;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Nomina._1_1;
using System;
using System.Collections.Generic;

namespace Negocio.src.Mappers.CFDIApi.Pagos
{
    using EntidadesPago = Common.src.Entidades.Pago;
    using ModelPago = Common.src.Model.Pago;
    /// <summary>
    /// Its MapingCFDIToModel overloads on Impuesto have the same parameters as those in
    /// PagoImpuestoRetenidoExtension. Callers therefore pick the class explicitly, and that choice
    /// alone decides whether an Impuesto is treated as transferred or withheld.
    /// </summary>
    public static class PagoImpuestoTrasladadoExtension
    {

        /// <summary>
        /// Storage overload. As in the withheld-tax mapper, uuid comes before TipoProcedencia, and
        /// IdGuidPagoImpuesto is copied into the field of the same name.
        /// </summary>
        public static EntidadesPago.PagoImpuestoTrasladado MapingCFDIToModel(this Impuesto pagoImpuestoTrasladadoCFDI, string uuid, TipoProcedencia TipoProcedencia, string IdGuidPagoImpuesto)
        {
            EntidadesPago.PagoImpuestoTrasladado PagoImpuestoTrasladadoModel = new EntidadesPago.PagoImpuestoTrasladado();
            try
            {
                // Fields fill in order. For example, if getTipoFactor throws, only Impuesto is
                // set, and TasaCouta, Importe, Base, Procedencia, UUID and the Guid keep their
                // defaults.
                PagoImpuestoTrasladadoModel.Impuesto = pagoImpuestoTrasladadoCFDI.getTipoImpuesto();
                PagoImpuestoTrasladadoModel.TipoFactor = pagoImpuestoTrasladadoCFDI.getTipoFactor();
                // Convert.ToString turns the rate into text for the string field. If getTasaCouta
                // returns a decimal or double, the text follows the current culture, so 0.16
                // becomes "0,16" under cultures that use a comma decimal separator.
                PagoImpuestoTrasladadoModel.TasaCouta = Convert.ToString(pagoImpuestoTrasladadoCFDI.getTasaCouta());
                PagoImpuestoTrasladadoModel.Importe = pagoImpuestoTrasladadoCFDI.getImporte();
                PagoImpuestoTrasladadoModel.Base = pagoImpuestoTrasladadoCFDI.getBase();
                PagoImpuestoTrasladadoModel.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                PagoImpuestoTrasladadoModel.UUID = uuid;
                PagoImpuestoTrasladadoModel.IdGuidPagoImpuesto = IdGuidPagoImpuesto;

            }
            catch (Exception e)
            {
                LoggerService.LogError($"Error en mapear PagoImpuestoTrasladado | {e.Message}", TipoLog.LOG_INFO);
            }
            return PagoImpuestoTrasladadoModel;
        }


        /// <summary>
        /// Model overload: the same five values, with the rate converted the same way so model and
        /// entity hold matching text, but no origin, UUID or Guid.
        /// </summary>
        public static ModelPago.PagoImpuestoTrasladadoModel MapingCFDIToModel(this Impuesto pagoImpuestoTrasladadoCFDI)
        {
            ModelPago.PagoImpuestoTrasladadoModel PagoImpuestoTrasladadoModel = new ModelPago.PagoImpuestoTrasladadoModel();
            try
            {
                PagoImpuestoTrasladadoModel.Impuesto = pagoImpuestoTrasladadoCFDI.getTipoImpuesto();
                PagoImpuestoTrasladadoModel.TipoFactor = pagoImpuestoTrasladadoCFDI.getTipoFactor();
                PagoImpuestoTrasladadoModel.TasaCouta = Convert.ToString(pagoImpuestoTrasladadoCFDI.getTasaCouta());
                PagoImpuestoTrasladadoModel.Importe = pagoImpuestoTrasladadoCFDI.getImporte();
                PagoImpuestoTrasladadoModel.Base = pagoImpuestoTrasladadoCFDI.getBase();
            }
            catch (Exception e)
            {
                LoggerService.LogError($"Error en mapear PagoImpuestoTrasladado | {e.Message}", TipoLog.LOG_INFO);
            }
            return PagoImpuestoTrasladadoModel;
        }
        /// <summary>
        /// AutoMapper copies properties whose names match in the model and the entity, and
        /// unmatched entity properties keep their defaults. The configuration is rebuilt on each
        /// call.
        /// </summary>
        public static EntidadesPago.PagoImpuestoTrasladado MapingModelToEntities(this ModelPago.PagoImpuestoTrasladadoModel model)
        {
            EntidadesPago.PagoImpuestoTrasladado PagoImpuestoTrasladadoEntidadModel = new EntidadesPago.PagoImpuestoTrasladado();
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<ModelPago.PagoImpuestoTrasladadoModel, EntidadesPago.PagoImpuestoTrasladado>());
                IMapper iMapper = config.CreateMapper();
                PagoImpuestoTrasladadoEntidadModel = iMapper.Map<ModelPago.PagoImpuestoTrasladadoModel, EntidadesPago.PagoImpuestoTrasladado>(model);
            }
            catch (Exception e)
            {
                // The logged failure path returns the empty entity created before the try.
                LoggerService.LogError($"Error en mapear PagoImpuestoTrasladado | {e.Message}", TipoLog.LOG_INFO);

            }

            return PagoImpuestoTrasladadoEntidadModel;
        }
        /// <summary>
        /// Reverse direction, using the same match-by-name rule and per-call configuration.
        /// </summary>
        public static ModelPago.PagoImpuestoTrasladadoModel MapingEntitiesToModel(this EntidadesPago.PagoImpuestoTrasladado entidad)
        {
            ModelPago.PagoImpuestoTrasladadoModel PagoImpuestoTrasladadoModel = new ModelPago.PagoImpuestoTrasladadoModel();
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<EntidadesPago.PagoImpuestoTrasladado, ModelPago.PagoImpuestoTrasladadoModel>());
                IMapper iMapper = config.CreateMapper();
                PagoImpuestoTrasladadoModel = iMapper.Map<EntidadesPago.PagoImpuestoTrasladado, ModelPago.PagoImpuestoTrasladadoModel>(entidad);
            }
            catch (Exception e)
            {
                LoggerService.LogError($"Error en mapear PagoImpuestoTrasladado | {e.Message}", TipoLog.LOG_INFO);

            }

            return PagoImpuestoTrasladadoModel;
        }

        /// <summary>
        /// Maps a whole sequence through the single element map registered in this configuration.
        /// </summary>
        public static IEnumerable<ModelPago.PagoImpuestoTrasladadoModel> MapingIEnumerableEntitiesToModel(this IEnumerable<EntidadesPago.PagoImpuestoTrasladado> entidad)
        {
            // Null is what the caller receives if configuration or mapping throws.
            IEnumerable<ModelPago.PagoImpuestoTrasladadoModel> PagoImpuestoTrasladadoModel = null;
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<EntidadesPago.PagoImpuestoTrasladado, ModelPago.PagoImpuestoTrasladadoModel>());
                IMapper iMapper = config.CreateMapper();
                PagoImpuestoTrasladadoModel = iMapper.Map<IEnumerable<ModelPago.PagoImpuestoTrasladadoModel>>(entidad);
            }
            catch (Exception e)
            {
                LoggerService.LogError($"Error en mapear PagoImpuestoTrasladado | {e.Message}", TipoLog.LOG_INFO);

            }

            return PagoImpuestoTrasladadoModel;
        }

    }
}
