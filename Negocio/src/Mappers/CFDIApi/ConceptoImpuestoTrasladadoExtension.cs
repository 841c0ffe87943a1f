/*
 * Moves transferred-tax entries of a line item between the parsed CFDI.src.Impuesto, the
 * Common.src.Model view model and the Common.src.Entidades record. There are two hand-written
 * MapingCFDIToModel overloads that read the getters. The one given uuid, a TipoProcedencia and
 * IdGuidConcepto produces the entity with its linking columns. The parameterless one produces the
 * model with tax values only. Entity and model are converted both ways, singly or as a sequence,
 * through an AutoMapper configuration built inside each call. Failures are caught and logged, and
 * the caller gets a partly filled object, or null from the sequence method.
 */
using AutoMapper;
using Common.src.Enum;
using Common.src.Model;
using System;
using System.Collections.Generic;

namespace Negocio.src.Mappers.CFDIApi
{
    public static class ConceptoImpuestoTrasladadoExtension
    {
        /// <summary>
        /// Field for field this matches the withheld-tax mapping in
        /// ConceptoImpuestoRetenidoExtension, but it returns a ConceptoImpuestoTrasladado. The
        /// receiver and parameter list are identical, and C# overload resolution ignores return
        /// types. Extension syntax therefore cannot tell the classes apart, and the class name
        /// decides which kind of tax row is built.
        /// </summary>
        public static Common.src.Entidades.ConceptoImpuestoTrasladado MapingCFDIToModel(this CFDI.src.Impuesto conceptoImpuestoTrasladadoCFDI, string uuid, TipoProcedencia TipoProcedencia, string IdGuidConcepto)
        {
            Common.src.Entidades.ConceptoImpuestoTrasladado conceptoImpuestoTrasladadoModels = new Common.src.Entidades.ConceptoImpuestoTrasladado();
            try
            {
                // If a getter throws, assignment stops there. A failure in getImporte leaves Base,
                // Impuesto, TipoFactor and TasaCouta set, and Procedencia, UUID and IdGuidConcepto
                // unset, yet the object is still returned.
                conceptoImpuestoTrasladadoModels.Base = conceptoImpuestoTrasladadoCFDI.getBase();
                conceptoImpuestoTrasladadoModels.Impuesto = conceptoImpuestoTrasladadoCFDI.getTipoImpuesto();
                conceptoImpuestoTrasladadoModels.TipoFactor = conceptoImpuestoTrasladadoCFDI.getTipoFactor();
                // TasaCouta is held as text, produced by Convert.ToString from whatever
                // getTasaCouta returns. A numeric rate is formatted with the current thread
                // culture.
                conceptoImpuestoTrasladadoModels.TasaCouta = Convert.ToString(conceptoImpuestoTrasladadoCFDI.getTasaCouta());
                conceptoImpuestoTrasladadoModels.Importe = conceptoImpuestoTrasladadoCFDI.getImporte();
                conceptoImpuestoTrasladadoModels.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                conceptoImpuestoTrasladadoModels.UUID = uuid;
                conceptoImpuestoTrasladadoModels.IdGuidConcepto = IdGuidConcepto;
            }
            catch (Exception ex)
            {
                // Only the exception message reaches the log, at TipoLog.LOG_INFO, so the failing
                // field has to be inferred from which properties are still at their defaults.
                Common.Loggin.LoggerService.LogError("Error en mapear ConceptoImpuestoTrasladado | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return conceptoImpuestoTrasladadoModels;
        }

        /// <summary>
        /// This overload returns the Model type with the five tax values only. Nothing here
        /// supplies procedencia, UUID or a concept link.
        /// </summary>
        public static Common.src.Model.ConceptoImpuestoTrasladadoModel MapingCFDIToModel(this CFDI.src.Impuesto conceptoImpuestoTrasladadoCFDI)
        {
            Common.src.Model.ConceptoImpuestoTrasladadoModel conceptoImpuestoTrasladadoModels = new Common.src.Model.ConceptoImpuestoTrasladadoModel();
            try
            {
                conceptoImpuestoTrasladadoModels.Base = conceptoImpuestoTrasladadoCFDI.getBase();
                conceptoImpuestoTrasladadoModels.Impuesto = conceptoImpuestoTrasladadoCFDI.getTipoImpuesto();
                conceptoImpuestoTrasladadoModels.TipoFactor = conceptoImpuestoTrasladadoCFDI.getTipoFactor();
                conceptoImpuestoTrasladadoModels.TasaCouta = Convert.ToString(conceptoImpuestoTrasladadoCFDI.getTasaCouta());
                conceptoImpuestoTrasladadoModels.Importe = conceptoImpuestoTrasladadoCFDI.getImporte();
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear ConceptoImpuestoTrasladado | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return conceptoImpuestoTrasladadoModels;
        }
        /// <summary>
        /// Each call builds and discards its own MapperConfiguration, so no mapper state is shared
        /// between calls or threads. The plain CreateMap pairs model and entity properties by
        /// identical name.
        /// </summary>
        public static Common.src.Entidades.ConceptoImpuestoTrasladado MapingModelToEntities(this ConceptoImpuestoTrasladadoModel conceptoTrasladadoModel)
        {
            Common.src.Entidades.ConceptoImpuestoTrasladado conceptoTrasladadoEntities = new Common.src.Entidades.ConceptoImpuestoTrasladado();
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<ConceptoImpuestoTrasladadoModel, Common.src.Entidades.ConceptoImpuestoTrasladado>();
                });

                var mapper = config.CreateMapper();
                // The object AutoMapper returns replaces the entity allocated above; that empty
                // entity is what the caller receives only when configuration or mapping throws.
                conceptoTrasladadoEntities = mapper.Map<ConceptoImpuestoTrasladadoModel, Common.src.Entidades.ConceptoImpuestoTrasladado>(conceptoTrasladadoModel);
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear ConceptoImpuestoTrasladado | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return conceptoTrasladadoEntities;
        }

        /// <summary>
        /// This is the reverse of MapingModelToEntities. Entity properties with no same-named
        /// property on ConceptoImpuestoTrasladadoModel are not carried over, and unmatched model
        /// properties stay at their defaults.
        /// </summary>
        public static Common.src.Model.ConceptoImpuestoTrasladadoModel MapingEntitiesToModel(this Common.src.Entidades.ConceptoImpuestoTrasladado conceptoTrasladado)
        {
            Common.src.Model.ConceptoImpuestoTrasladadoModel conceptoTrasladadoModels = new Common.src.Model.ConceptoImpuestoTrasladadoModel();
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<Common.src.Entidades.ConceptoImpuestoTrasladado, Common.src.Model.ConceptoImpuestoTrasladadoModel>();
                });

                var mapper = config.CreateMapper();
                conceptoTrasladadoModels = mapper.Map<Common.src.Entidades.ConceptoImpuestoTrasladado, Common.src.Model.ConceptoImpuestoTrasladadoModel>(conceptoTrasladado);
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear ConceptoImpuestoTrasladado | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return conceptoTrasladadoModels;
        }

        public static IEnumerable<ConceptoImpuestoTrasladadoModel> MapingIEnumerableEntitiesToModel(this IEnumerable<Common.src.Entidades.ConceptoImpuestoTrasladado> conceptoTrasladado)
        {
            // Starting from null means a failure hands back null rather than an empty sequence.
            // This differs from the single-item methods, which return a blank object.
            IEnumerable<Common.src.Model.ConceptoImpuestoTrasladadoModel> conceptoTrasladadoModels = null;
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<Common.src.Entidades.ConceptoImpuestoTrasladado, Common.src.Model.ConceptoImpuestoTrasladadoModel>();
                });

                var mapper = config.CreateMapper();
                // The single element map registered above is enough for AutoMapper to build the
                // target sequence from each source element.
                conceptoTrasladadoModels = mapper.Map<IEnumerable<Common.src.Model.ConceptoImpuestoTrasladadoModel>>(conceptoTrasladado);

            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear ConceptoImpuestoTrasladado | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return conceptoTrasladadoModels;
        }
    }
}
