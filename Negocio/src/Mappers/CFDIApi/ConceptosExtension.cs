/*
 * Converts invoice line items between the parsed CFDI.src.Concepto, Common.src.Model.ConceptoModel
 * and the Common.src.Entidades.Concepto record. The MapingCFDIToModel overload that takes
 * identifiers builds the entity and stamps it with the concept's own guid, the invoice UUID, the
 * procedencia and the parent comprobante's guid. The guid lands in IdGuidConcepto, the same column
 * the concept-tax entities carry. Model and entity conversions, plus a model-to-model copy, go
 * through AutoMapper configurations built per call. Every method logs and swallows exceptions.
 */
using AutoMapper;
using Common.src.Enum;
using Common.src.Model;
using System;
using System.Collections.Generic;

namespace Negocio.src.Mappers.CFDIApi
{
    public static class ConceptosExtension
    {
        /// <summary>
        /// The parameter order is guid, TipoProcedencia, uuid, idGuidComprobante, unlike the tax
        /// mappers, which take uuid first. All the identifiers are strings, so swapping guid and
        /// uuid still compiles and stores each in the other's column.
        /// </summary>
        public static Common.src.Entidades.Concepto MapingCFDIToModel(this CFDI.src.Concepto conceptoCFDI, string guid, TipoProcedencia TipoProcedencia, string uuid, string idGuidComprobante)
        {
            Common.src.Entidades.Concepto conceptoModels = new Common.src.Entidades.Concepto();
            // Assignments run in order, so a throw from getValorUnitario leaves the first six
            // fields set. Importe, Descuento, ObjetoImp and every identifier then stay at their
            // defaults.
            try
            {
                conceptoModels.ClaveProductoServicio = conceptoCFDI.getClaveProductoServicio();
                conceptoModels.NumeroIdentificacion = conceptoCFDI.getNumeroIdentificacion();
                conceptoModels.Cantidad = conceptoCFDI.getCantidad();
                conceptoModels.ClaveUnidad = conceptoCFDI.getClaveUnidad();
                conceptoModels.Unidad = conceptoCFDI.getUnidad();
                conceptoModels.Descripcion = conceptoCFDI.getDescripcion();
                conceptoModels.ValorUnitario = conceptoCFDI.getValorUnitario();
                conceptoModels.Importe = conceptoCFDI.getImporte();
                conceptoModels.Descuento = conceptoCFDI.getDescuento();
                // ObjetoImp is copied exactly as the CFDI object reports it, with no translation.
                conceptoModels.ObjetoImp = conceptoCFDI.getObjetoImp();
                // Procedencia holds the string that
                // ParseTipoProcedencia.parceTipoProcedenciaToStringnumero produces for the enum,
                // not the enum itself.
                conceptoModels.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                conceptoModels.UUID = uuid;
                conceptoModels.IdGuidConcepto = guid;
                conceptoModels.IdGuidComprobante = idGuidComprobante;
            }
            catch (Exception ex)
            {
                // The log shows only the exception message, at TipoLog.LOG_INFO. The caller cannot
                // tell from the returned entity that mapping failed.
                Common.Loggin.LoggerService.LogError("Error en mapear Concepto | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return conceptoModels;
        }

        /// <summary>
        /// This overload returns the Model type carrying only the ten item values read from the
        /// CFDI. No guid, UUID, procedencia or comprobante link is set.
        /// </summary>
        public static Common.src.Model.ConceptoModel MapingCFDIToModel(this CFDI.src.Concepto conceptoCFDI)
        {
            Common.src.Model.ConceptoModel conceptoModels = new Common.src.Model.ConceptoModel();
            try
            {
                conceptoModels.ClaveProductoServicio = conceptoCFDI.getClaveProductoServicio();
                conceptoModels.NumeroIdentificacion = conceptoCFDI.getNumeroIdentificacion();
                conceptoModels.Cantidad = conceptoCFDI.getCantidad();
                conceptoModels.ClaveUnidad = conceptoCFDI.getClaveUnidad();
                conceptoModels.Unidad = conceptoCFDI.getUnidad();
                conceptoModels.Descripcion = conceptoCFDI.getDescripcion();
                conceptoModels.ValorUnitario = conceptoCFDI.getValorUnitario();
                conceptoModels.Importe = conceptoCFDI.getImporte();
                conceptoModels.Descuento = conceptoCFDI.getDescuento();
                conceptoModels.ObjetoImp = conceptoCFDI.getObjetoImp();
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear Concepto | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return conceptoModels;
        }

        /// <summary>
        /// The per-call configuration pairs ConceptoModel and entity properties by identical name.
        /// Entity properties without a same-named model property keep their defaults.
        /// </summary>
        public static Common.src.Entidades.Concepto MapingModelToEntities(this ConceptoModel conceptoModel)
        {
            Common.src.Entidades.Concepto conceptos = new Common.src.Entidades.Concepto();
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<ConceptoModel, Common.src.Entidades.Concepto>();
                });

                var mapper = config.CreateMapper();
                conceptos = mapper.Map<ConceptoModel, Common.src.Entidades.Concepto>(conceptoModel);
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear Concepto | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return conceptos;
        }

        /// <summary>
        /// This mirrors MapingModelToEntities in the opposite direction. The blank ConceptoModel
        /// above is returned only if configuration or mapping throws.
        /// </summary>
        public static Common.src.Model.ConceptoModel MapingEntitiesToModel(this Common.src.Entidades.Concepto concepto)
        {
            Common.src.Model.ConceptoModel conceptoModel = new Common.src.Model.ConceptoModel();
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<Common.src.Entidades.Concepto, Common.src.Model.ConceptoModel>();
                });

                var mapper = config.CreateMapper();
                conceptoModel = mapper.Map<Common.src.Entidades.Concepto, Common.src.Model.ConceptoModel>(concepto);
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear Concepto | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return conceptoModel;
        }

        public static IEnumerable<Common.src.Model.ConceptoModel> MapingIEnumerableEntitiesToModel(this IEnumerable<Common.src.Entidades.Concepto> concepto)
        {
            // A failure leaves this null, so callers receive null, not an empty sequence.
            IEnumerable<Common.src.Model.ConceptoModel> conceptoModel = null;
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<Common.src.Entidades.Concepto, Common.src.Model.ConceptoModel>();
                });

                var mapper = config.CreateMapper();
                conceptoModel = mapper.Map<IEnumerable<Common.src.Model.ConceptoModel>>(concepto);
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear Concepto | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return conceptoModel;
        }

        /// <summary>
        /// Builds a ConceptoModel from another ConceptoModel through a map whose source and
        /// destination are the same type, so each property pairs with itself by name. On failure
        /// the result is a blank ConceptoModel, not the argument.
        /// </summary>
        public static Common.src.Model.ConceptoModel MapingModelToModel(this Common.src.Model.ConceptoModel concepto)
        {
            Common.src.Model.ConceptoModel conceptoModel = new Common.src.Model.ConceptoModel();
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<Common.src.Model.ConceptoModel, Common.src.Model.ConceptoModel>();
                });

                var mapper = config.CreateMapper();
                conceptoModel = mapper.Map<Common.src.Model.ConceptoModel, Common.src.Model.ConceptoModel>(concepto);
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear Concepto | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return conceptoModel;
        }
    }
}
