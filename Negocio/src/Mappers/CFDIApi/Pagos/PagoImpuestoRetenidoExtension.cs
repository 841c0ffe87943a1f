/*
 * Maps a withheld tax entry of a payment complement, made up of tax type and amount. It converts
 * between the generic CFDI Impuesto, PagoImpuestoRetenidoModel and the PagoImpuestoRetenido
 * entity. Two hand-written overloads read from Impuesto, and the wider one adds origin, UUID and a
 * Guid. Three AutoMapper conversions move data between model and entity. Every failure is logged
 * and swallowed, and the caller gets back an empty or partial object, or null for the sequence.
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
    /// This class and PagoImpuestoTrasladadoExtension both declare MapingCFDIToModel on Impuesto
    /// with identical parameter lists. With both in scope the extension-call form is ambiguous, so
    /// callers name the class, as in PagoImpuestoRetenidoExtension.MapingCFDIToModel(impuesto).
    /// </summary>
    public static class PagoImpuestoRetenidoExtension
    {

        /// <summary>
        /// The parameter order is uuid first, then TipoProcedencia, which differs from the payroll
        /// mappers, where TipoProcedencia comes first. IdGuidPagoImpuesto is copied unchanged into
        /// the field of the same name.
        /// </summary>
        public static EntidadesPago.PagoImpuestoRetenido MapingCFDIToModel(this Impuesto pagoImpuestoRetenidoCFDI, string uuid, TipoProcedencia TipoProcedencia, string IdGuidPagoImpuesto)
        {
            EntidadesPago.PagoImpuestoRetenido PagoImpuestoRetenidoModel = new EntidadesPago.PagoImpuestoRetenido();
            try
            {
                // Assignment order decides what survives a throw. For example, if getImporte
                // fails, Impuesto is set but Importe, Procedencia, UUID and the Guid stay at their
                // defaults.
                PagoImpuestoRetenidoModel.Impuesto = pagoImpuestoRetenidoCFDI.getTipoImpuesto();
                PagoImpuestoRetenidoModel.Importe = pagoImpuestoRetenidoCFDI.getImporte();
                PagoImpuestoRetenidoModel.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                PagoImpuestoRetenidoModel.UUID = uuid;
                PagoImpuestoRetenidoModel.IdGuidPagoImpuesto = IdGuidPagoImpuesto;
            }
            catch (Exception e)
            {
                LoggerService.LogError($"Error en mapear PagoImpuestoRetenido | {e.Message}", TipoLog.LOG_INFO);
                
            }

            return PagoImpuestoRetenidoModel;
        }


        /// <summary>
        /// Model overload: copies only tax type and amount, with no origin, UUID or Guid.
        /// </summary>
        public static ModelPago.PagoImpuestoRetenidoModel MapingCFDIToModel(this Impuesto pagoImpuestoRetenidoCFDI)
        {
            ModelPago.PagoImpuestoRetenidoModel PagoImpuestoRetenidoModel = new ModelPago.PagoImpuestoRetenidoModel();
            try
            {
                PagoImpuestoRetenidoModel.Impuesto = pagoImpuestoRetenidoCFDI.getTipoImpuesto();
                PagoImpuestoRetenidoModel.Importe = pagoImpuestoRetenidoCFDI.getImporte();
            }
            catch (Exception e)
            {
                LoggerService.LogError($"Error en mapear PagoImpuestoRetenido | {e.Message}", TipoLog.LOG_INFO);

            }

            return PagoImpuestoRetenidoModel;
        }



        /// <summary>
        /// AutoMapper copies properties whose names match in PagoImpuestoRetenidoModel and
        /// PagoImpuestoRetenido, and entity-only properties keep their defaults. The configuration
        /// is built anew on each call.
        /// </summary>
        public static EntidadesPago.PagoImpuestoRetenido MapingModelToEntities(this ModelPago.PagoImpuestoRetenidoModel model)
        {
            EntidadesPago.PagoImpuestoRetenido PagoImpuestoRetenidoEntidadModel = new EntidadesPago.PagoImpuestoRetenido();
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<ModelPago.PagoImpuestoRetenidoModel, EntidadesPago.PagoImpuestoRetenido>());
                IMapper iMapper = config.CreateMapper();
                PagoImpuestoRetenidoEntidadModel = iMapper.Map<ModelPago.PagoImpuestoRetenidoModel, EntidadesPago.PagoImpuestoRetenido>(model);
            }
            catch (Exception e)
            {
                // After this logged failure the empty entity created above is returned, not null.
                LoggerService.LogError($"Error en mapear PagoImpuestoRetenido | {e.Message}", TipoLog.LOG_INFO);

            }

            return PagoImpuestoRetenidoEntidadModel;
        }
        /// <summary>
        /// Reverse direction, using the same match-by-name rule and per-call configuration.
        /// </summary>
        public static ModelPago.PagoImpuestoRetenidoModel MapingEntitiesToModel(this EntidadesPago.PagoImpuestoRetenido entidad)
        {
            ModelPago.PagoImpuestoRetenidoModel PagoImpuestoRetenidoModel = new ModelPago.PagoImpuestoRetenidoModel();
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<EntidadesPago.PagoImpuestoRetenido, ModelPago.PagoImpuestoRetenidoModel>());
                IMapper iMapper = config.CreateMapper();
                PagoImpuestoRetenidoModel = iMapper.Map<EntidadesPago.PagoImpuestoRetenido, ModelPago.PagoImpuestoRetenidoModel>(entidad);
            }
            catch (Exception e)
            {
                LoggerService.LogError($"Error en mapear PagoImpuestoRetenido | {e.Message}", TipoLog.LOG_INFO);

            }

            return PagoImpuestoRetenidoModel;
        }

        /// <summary>
        /// Converts a whole sequence through the one element map registered here.
        /// </summary>
        public static IEnumerable<ModelPago.PagoImpuestoRetenidoModel> MapingIEnumerableEntitiesToModel(this IEnumerable<EntidadesPago.PagoImpuestoRetenido> entidad)
        {
            // Stays null if anything throws, so this is the only method in the class that can
            // return null after a failure.
            IEnumerable<ModelPago.PagoImpuestoRetenidoModel> PagoImpuestoRetenidoModel = null;
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<EntidadesPago.PagoImpuestoRetenido, ModelPago.PagoImpuestoRetenidoModel>());
                IMapper iMapper = config.CreateMapper();
                PagoImpuestoRetenidoModel = iMapper.Map<IEnumerable<ModelPago.PagoImpuestoRetenidoModel>>(entidad);
            }
            catch (Exception e)
            {
                LoggerService.LogError($"Error en mapear PagoImpuestoRetenido | {e.Message}", TipoLog.LOG_INFO);

            }

            return PagoImpuestoRetenidoModel;
        }
    }
}
