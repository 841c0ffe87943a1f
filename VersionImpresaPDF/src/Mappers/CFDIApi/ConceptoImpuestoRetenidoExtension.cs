/*
 * Maps a concept-level Impuesto from the CFDI library into a ConceptoImpuestoRetenido entity or a
 * ConceptoImpuestoRetenidoModel, and uses AutoMapper to move data between that model and entity,
 * one at a time or as a sequence. Both hand-written overloads copy Base, Impuesto, TipoFactor,
 * TasaCouta and Importe. Only the entity overload also records Procedencia and the caller's UUID
 * and concept id. Each method logs any exception and returns what it holds: a default or partly
 * filled object, or null from the sequence method.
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
    public class ConceptoImpuestoRetenidoExtension
    {
        /// <summary>
        /// The Impuesto itself carries no invoice or concept identity, so UUID and IdGuidConcepto
        /// come only from the arguments, and they are written last. If an earlier getter throws,
        /// those values stay default even though the caller supplied them. For example, a failure
        /// in getTipoFactor keeps Base and Impuesto but leaves TasaCouta, Importe, Procedencia,
        /// UUID and IdGuidConcepto unset.
        /// </summary>
        public static ConceptoImpuestoRetenido MapingCFDIToModel(Impuesto conceptoImpuestoRetenidoCFDI, string uuid, TipoProcedencia TipoProcedencia, string IdGuidConcepto)
        {
            ConceptoImpuestoRetenido conceptoImpuestoRetenidoEntities = new ConceptoImpuestoRetenido();
            try
            {
                conceptoImpuestoRetenidoEntities.Base = conceptoImpuestoRetenidoCFDI.getBase();
                conceptoImpuestoRetenidoEntities.Impuesto = conceptoImpuestoRetenidoCFDI.getTipoImpuesto();
                conceptoImpuestoRetenidoEntities.TipoFactor = conceptoImpuestoRetenidoCFDI.getTipoFactor();
                // Convert.ToString stores the rate as text. If the rate is numeric, its digits and
                // decimal separator follow the current thread culture.
                conceptoImpuestoRetenidoEntities.TasaCouta = Convert.ToString(conceptoImpuestoRetenidoCFDI.getTasaCouta());
                conceptoImpuestoRetenidoEntities.Importe = conceptoImpuestoRetenidoCFDI.getImporte();
                conceptoImpuestoRetenidoEntities.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                conceptoImpuestoRetenidoEntities.UUID = uuid;
                conceptoImpuestoRetenidoEntities.IdGuidConcepto = IdGuidConcepto;
            }
            catch (Exception e)
            {
                LoggerService.LogError($"Error en mapear ConceptoImpuestoRetenido | {e.Message}");
            }
            return conceptoImpuestoRetenidoEntities;
        }

        /// <summary>
        /// Fills only the five tax fields. Unlike the overload above, it takes no TipoProcedencia,
        /// uuid or concept id.
        /// </summary>
        public static ConceptoImpuestoRetenidoModel MapingCFDIToModel(Impuesto conceptoImpuestoRetenidoCFDI)
        {
            ConceptoImpuestoRetenidoModel conceptoImpuestoRetenidoModel = new ConceptoImpuestoRetenidoModel();
            try
            {
                conceptoImpuestoRetenidoModel.Base = conceptoImpuestoRetenidoCFDI.getBase();
                conceptoImpuestoRetenidoModel.Impuesto = conceptoImpuestoRetenidoCFDI.getTipoImpuesto();
                conceptoImpuestoRetenidoModel.TipoFactor = conceptoImpuestoRetenidoCFDI.getTipoFactor();
                conceptoImpuestoRetenidoModel.TasaCouta = Convert.ToString(conceptoImpuestoRetenidoCFDI.getTasaCouta());
                conceptoImpuestoRetenidoModel.Importe = conceptoImpuestoRetenidoCFDI.getImporte();
            }
            catch (Exception e)
            {
                LoggerService.LogError($"Error en mapear ConceptoImpuestoRetenido | {e.Message}");
            }
            return conceptoImpuestoRetenidoModel;
        }

        /// <summary>
        /// Fills each entity member from the model member of the same name, using a configuration
        /// built on each call. Members without a match keep their defaults, and an exception
        /// returns the empty entity created first.
        /// </summary>
        public static ConceptoImpuestoRetenido MapingModelToEntities(ConceptoImpuestoRetenidoModel impuestoModel)
        {
            ConceptoImpuestoRetenido impuesto = new ConceptoImpuestoRetenido();
            try
            {
                IMapper mapper = new MapperConfiguration(cfg => cfg.CreateMap<ConceptoImpuestoRetenidoModel, ConceptoImpuestoRetenido>()
                ).CreateMapper();
                impuesto = mapper.Map<ConceptoImpuestoRetenidoModel, ConceptoImpuestoRetenido>(impuestoModel);
            }
            catch (Exception e)
            {
                LoggerService.LogError($"Error en mapear ConceptoImpuestoRetenido | {e.Message}");
            }
            return impuesto;
        }

        /// <summary>
        /// Applies the reverse name-convention copy, from entity to model. On failure it returns
        /// the default model created before the try.
        /// </summary>
        public static ConceptoImpuestoRetenidoModel MapingEntitiesToModel(ConceptoImpuestoRetenido impuesto)
        {
            ConceptoImpuestoRetenidoModel impuestoModel = new ConceptoImpuestoRetenidoModel();
            try
            {
                IMapper mapper = new MapperConfiguration(cfg => cfg.CreateMap<ConceptoImpuestoRetenido, ConceptoImpuestoRetenidoModel>()
                ).CreateMapper();
                impuestoModel = mapper.Map<ConceptoImpuestoRetenido, ConceptoImpuestoRetenidoModel>(impuesto);
            }
            catch (Exception e)
            {
                LoggerService.LogError($"Error en mapear ConceptoImpuestoRetenido | {e.Message}");
            }
            return impuestoModel;
        }

        /// <summary>
        /// Only the element map is configured, and AutoMapper maps the sequence through it. The
        /// result starts as null, so after a failure callers receive null and must check for it
        /// before iterating.
        /// </summary>
        public static IEnumerable<ConceptoImpuestoRetenidoModel> MapingIEnumerableEntitiesToModel(IEnumerable<ConceptoImpuestoRetenido> impuestoRetenido)
        {
            IEnumerable<ConceptoImpuestoRetenidoModel> listimpuesto = null;
            try
            {
                IMapper mapper = new MapperConfiguration(cfg => cfg.CreateMap<ConceptoImpuestoRetenido, ConceptoImpuestoRetenidoModel>()
                ).CreateMapper();
                listimpuesto = mapper.Map<IEnumerable<ConceptoImpuestoRetenidoModel>>(impuestoRetenido);
            }
            catch (Exception e)
            {
                LoggerService.LogError($"Error en mapear ConceptoImpuestoRetenido | {e.Message}");
            }
            return listimpuesto;
        }
    }
}
