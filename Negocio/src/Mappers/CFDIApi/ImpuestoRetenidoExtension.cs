/*
 * Converts withheld-tax rows linked through IdGuidImpuesto between CFDI.src.Impuesto,
 * Common.src.Model.ImpuestosRetenidosModel and Common.src.Entidades.ImpuestosRetenidos. Only the
 * tax type, amount and base are read from the CFDI object; no factor type or rate is taken. The
 * concept-level tax mappers link their rows through IdGuidConcepto instead. Model and entity
 * conversions rely on AutoMapper configurations created per call. Every method logs exceptions and
 * returns its partial result.
 */
using AutoMapper;
using Common.src.Enum;
using Common.src.Model;
using System;
using System.Collections.Generic;

namespace Negocio.src.Mappers.CFDIApi
{
    public static class ImpuestoRetenidoExtension
    {
        /// <summary>
        /// The receiver and parameters match MapingCFDIToModel in both concept-tax classes of this
        /// namespace, so extension syntax is ambiguous. Calls name ImpuestoRetenidoExtension
        /// explicitly. IdGuidImpuesto is copied unchanged and links the row only if it equals the
        /// guid stored on its parent.
        /// </summary>
        public static Common.src.Entidades.ImpuestosRetenidos MapingCFDIToModel(this CFDI.src.Impuesto impuestoRetenidoCFDI, string uuid, TipoProcedencia TipoProcedencia, string IdGuidImpuesto)
        {
            Common.src.Entidades.ImpuestosRetenidos impuestoRetenidoModels = new Common.src.Entidades.ImpuestosRetenidos();
            try
            {
                // The order here is Impuesto, Importe, Base. A throw from getImporte leaves only
                // Impuesto set, with Base, Procedencia, UUID and IdGuidImpuesto at their defaults.
                impuestoRetenidoModels.Impuesto = impuestoRetenidoCFDI.getTipoImpuesto();
                impuestoRetenidoModels.Importe = impuestoRetenidoCFDI.getImporte();
                impuestoRetenidoModels.Base = impuestoRetenidoCFDI.getBase();
                impuestoRetenidoModels.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                impuestoRetenidoModels.UUID = uuid;
                impuestoRetenidoModels.IdGuidImpuesto = IdGuidImpuesto;
            }
            catch (Exception ex)
            {
                // This message spells the type as "Impuestos Retenidos", while the other methods
                // here write "ImpuestosRetenidos". A log search on one spelling misses the other.
                Common.Loggin.LoggerService.LogError("Error en mapear Impuestos Retenidos | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return impuestoRetenidoModels;
        }

        /// <summary>
        /// This overload returns the Model type with the three tax values only, and no link or
        /// procedencia.
        /// </summary>
        public static Common.src.Model.ImpuestosRetenidosModel MapingCFDIToModel(this CFDI.src.Impuesto impuestoRetenidoCFDI)
        {
            Common.src.Model.ImpuestosRetenidosModel impuestoRetenidoModels = new Common.src.Model.ImpuestosRetenidosModel();
            try
            {
                impuestoRetenidoModels.Impuesto = impuestoRetenidoCFDI.getTipoImpuesto();
                impuestoRetenidoModels.Importe = impuestoRetenidoCFDI.getImporte();
                impuestoRetenidoModels.Base = impuestoRetenidoCFDI.getBase();
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear ImpuestosRetenidos | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return impuestoRetenidoModels;
        }

        /// <summary>
        /// Properties pair by identical name. Entity properties with no counterpart on
        /// ImpuestosRetenidosModel keep their defaults, and the blank entity above is returned if
        /// mapping throws.
        /// </summary>
        public static Common.src.Entidades.ImpuestosRetenidos MapingModelToEntities(this ImpuestosRetenidosModel impuestoReteniodModel)
        {
            Common.src.Entidades.ImpuestosRetenidos impuestos = new Common.src.Entidades.ImpuestosRetenidos();
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<ImpuestosRetenidosModel, Common.src.Entidades.ImpuestosRetenidos>();
                });

                var mapper = config.CreateMapper();
                impuestos = mapper.Map<ImpuestosRetenidosModel, Common.src.Entidades.ImpuestosRetenidos>(impuestoReteniodModel);
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear ImpuestosRetenidos | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return impuestos;
        }

        /// <summary>
        /// This mirrors MapingModelToEntities in the other direction, with a configuration built
        /// and discarded on each call.
        /// </summary>
        public static Common.src.Model.ImpuestosRetenidosModel MapingEntitiesToModel(this Common.src.Entidades.ImpuestosRetenidos impuestoRetenido)
        {
            Common.src.Model.ImpuestosRetenidosModel impuestos = new Common.src.Model.ImpuestosRetenidosModel();
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<Common.src.Entidades.ImpuestosRetenidos, Common.src.Model.ImpuestosRetenidosModel>();
                });

                var mapper = config.CreateMapper();
                impuestos = mapper.Map<Common.src.Entidades.ImpuestosRetenidos, Common.src.Model.ImpuestosRetenidosModel>(impuestoRetenido);
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear ImpuestosRetenidos | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return impuestos;
        }

        public static IEnumerable<Common.src.Model.ImpuestosRetenidosModel> MapingIEnumerableEntitiesToModel(this IEnumerable<Common.src.Entidades.ImpuestosRetenidos> impuestoRetenido)
        {
            // A failure leaves this null, so the caller receives null rather than an empty
            // sequence.
            IEnumerable<ImpuestosRetenidosModel> impuestoRetenidos = null;
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<Common.src.Entidades.ImpuestosRetenidos, Common.src.Model.ImpuestosRetenidosModel>();
                });

                var mapper = config.CreateMapper();
                // AutoMapper applies the one element map above to every item of the source
                // sequence.
                impuestoRetenidos = mapper.Map<IEnumerable<ImpuestosRetenidosModel>>(impuestoRetenido);

            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear Impuestos Retenidos | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return impuestoRetenidos;
        }
    }
}
