/*
 * Converts a concept-level Impuesto from the CFDI library into a ConceptoImpuestoTrasladado entity
 * or a ConceptoImpuestoTrasladadoModel, and uses AutoMapper to convert between that entity and
 * model, singly and in sequences. The manual overloads read Base, the tax type, TipoFactor, the
 * rate and Importe through the Impuesto's getters. The entity overload additionally stamps the
 * converted TipoProcedencia, the given uuid and the concept id. No method throws; each logs the
 * error message and returns a default object, a partly filled one, or null for the sequence
 * method.
 */
using AutoMapper;
using Common.Loggin;
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Model;
using System;
using System.Collections.Generic;
using CFDI.src;
using Impuesto = CFDI.src.Impuesto;

namespace VersionImpresaPDF.src.Mappers.CFDIApi
{
    public class ConceptoImpuestoTrasladadoExtension
    {
        /// <summary>
        /// The assignments run in the order written inside one try. The caller-supplied uuid and
        /// IdGuidConcepto are assigned only after every getter succeeds. For example, a throw in
        /// getTasaCouta leaves Base, Impuesto and TipoFactor set but TasaCouta, Importe,
        /// Procedencia, UUID and IdGuidConcepto at their defaults.
        /// </summary>
        public static ConceptoImpuestoTrasladado MapingCFDIToModel(Impuesto conceptoImpuestoTrasladadoCFDI, string uuid, TipoProcedencia TipoProcedencia, string IdGuidConcepto)
        {
            ConceptoImpuestoTrasladado conceptoImpuestoTrasladadoEntities = new ConceptoImpuestoTrasladado();
            try
            {
                conceptoImpuestoTrasladadoEntities.Base = conceptoImpuestoTrasladadoCFDI.getBase();
                conceptoImpuestoTrasladadoEntities.Impuesto = conceptoImpuestoTrasladadoCFDI.getTipoImpuesto();
                conceptoImpuestoTrasladadoEntities.TipoFactor = conceptoImpuestoTrasladadoCFDI.getTipoFactor();
                // The rate goes through Convert.ToString before it is stored. A numeric rate is
                // therefore formatted with the current thread culture's number format.
                conceptoImpuestoTrasladadoEntities.TasaCouta = Convert.ToString(conceptoImpuestoTrasladadoCFDI.getTasaCouta());
                conceptoImpuestoTrasladadoEntities.Importe = conceptoImpuestoTrasladadoCFDI.getImporte();
                // TipoProcedencia is kept only in the form that ParseTipoProcedencia returns,
                // never as the enum value itself.
                conceptoImpuestoTrasladadoEntities.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                conceptoImpuestoTrasladadoEntities.UUID = uuid;
                conceptoImpuestoTrasladadoEntities.IdGuidConcepto = IdGuidConcepto;
            }
            catch (Exception e)
            {
                LoggerService.LogError($"Error en mapear ConceptoImpuestoTrasladado | {e.Message}");
            }
            return conceptoImpuestoTrasladadoEntities;
        }

        /// <summary>
        /// Copies the same five tax values into the model. It sets no Procedencia, UUID or
        /// IdGuidConcepto, because this overload receives none of them.
        /// </summary>
        public static ConceptoImpuestoTrasladadoModel MapingCFDIToModel(Impuesto conceptoImpuestoTrasladadoCFDI)
        {
            ConceptoImpuestoTrasladadoModel conceptoImpuestoTrasladadoModel = new ConceptoImpuestoTrasladadoModel();
            try
            {
                conceptoImpuestoTrasladadoModel.Base = conceptoImpuestoTrasladadoCFDI.getBase();
                conceptoImpuestoTrasladadoModel.Impuesto = conceptoImpuestoTrasladadoCFDI.getTipoImpuesto();
                conceptoImpuestoTrasladadoModel.TipoFactor = conceptoImpuestoTrasladadoCFDI.getTipoFactor();
                conceptoImpuestoTrasladadoModel.TasaCouta =Convert.ToString(conceptoImpuestoTrasladadoCFDI.getTasaCouta());
                conceptoImpuestoTrasladadoModel.Importe = conceptoImpuestoTrasladadoCFDI.getImporte();
            }
            catch (Exception e)
            {
                LoggerService.LogError($"Error en mapear ConceptoImpuestoTrasladado | {e.Message}");
            }
            return conceptoImpuestoTrasladadoModel;
        }

        /// <summary>
        /// Fills entity members from model members of the same name through a configuration created
        /// on every call, without validation. Unmatched members keep their defaults, and an
        /// exception returns the empty entity made before the try.
        /// </summary>
        public static ConceptoImpuestoTrasladado MapingModelToEntities(ConceptoImpuestoTrasladadoModel conceptoTrasladadoModel)
        {
            ConceptoImpuestoTrasladado conceptoImpuestoTrasladado = new ConceptoImpuestoTrasladado();
            try
            {
                IMapper mapper = new MapperConfiguration(cfg => cfg.CreateMap<ConceptoImpuestoTrasladadoModel, ConceptoImpuestoTrasladado>()
                ).CreateMapper();
                conceptoImpuestoTrasladado = mapper.Map<ConceptoImpuestoTrasladadoModel, ConceptoImpuestoTrasladado>(conceptoTrasladadoModel);
            }
            catch (Exception e)
            {
                LoggerService.LogError($"Error en mapear ConceptoImpuestoTrasladado | {e.Message}");
            }
            return conceptoImpuestoTrasladado;
        }

        /// <summary>
        /// Copies from entity to model by the same name convention. If the map throws, the default
        /// model created before the try is returned.
        /// </summary>
        public static ConceptoImpuestoTrasladadoModel MapingEntitiesToModel(ConceptoImpuestoTrasladado conceptoTrasladado)
        {
            ConceptoImpuestoTrasladadoModel conceptoImpuestoTrasladadoModel = new ConceptoImpuestoTrasladadoModel();
            try
            {
                IMapper mapper = new MapperConfiguration(cfg => cfg.CreateMap<ConceptoImpuestoTrasladado, ConceptoImpuestoTrasladadoModel>()
                ).CreateMapper();
                conceptoImpuestoTrasladadoModel = mapper.Map<ConceptoImpuestoTrasladado, ConceptoImpuestoTrasladadoModel>(conceptoTrasladado);
            }
            catch (Exception e)
            {
                LoggerService.LogError($"Error en mapear ConceptoImpuestoTrasladado | {e.Message}");
            }
            return conceptoImpuestoTrasladadoModel;
        }

        /// <summary>
        /// AutoMapper builds the sequence mapping from the single element map. The variable starts
        /// as null, so any exception results in a null return, which callers need to handle before
        /// enumerating.
        /// </summary>
        public static IEnumerable<ConceptoImpuestoTrasladadoModel> MapingIEnumerableEntitiesToModel(IEnumerable<ConceptoImpuestoTrasladado> conceptoTrasladado)
        {
            IEnumerable<ConceptoImpuestoTrasladadoModel> listconceptoTrasladadoModel = null;
            try
            {
                IMapper mapper = new MapperConfiguration(cfg => cfg.CreateMap<ConceptoImpuestoTrasladado, ConceptoImpuestoTrasladadoModel>()
                ).CreateMapper();
                listconceptoTrasladadoModel = mapper.Map<IEnumerable<ConceptoImpuestoTrasladadoModel>>(conceptoTrasladado);
            }
            catch (Exception e)
            {
                LoggerService.LogError($"Error en mapear ConceptoImpuestoTrasladado | {e.Message}");
            }
            return listconceptoTrasladadoModel;
        }
    }
}
