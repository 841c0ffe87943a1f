/*
 * Converts concept line items between three shapes: the CFDI library's Concepto, read through
 * getter calls, the Concepto entity, and ConceptoModel. The two CFDI overloads copy fields by
 * hand. The entity overload also stamps the origin, UUID and a caller-supplied GUID, while the
 * model overload adds the four third-party fields instead. Entity and model conversions, single
 * and sequence, use AutoMapper maps built inside each call. Every method catches any exception,
 * logs its message and still returns a result, so callers never see the exception.
 */
using Common.Loggin;
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Model;
using System;
using System.Collections.Generic;

namespace VersionImpresaPDF.src.Mappers.CFDIApi
{
    public class ConceptosExtension
    {
        /// <summary>
        /// Fields are assigned in order inside one try. If getCantidad throws, for example,
        /// ClaveProductoServicio and NumeroIdentificacion keep their values, and every later field,
        /// including UUID and IdGuidConcepto, stays at its default.
        /// </summary>
        public static Concepto MapingCFDIToModel(CFDI.src.Concepto conceptoCFDI, string guid, TipoProcedencia TipoProcedencia, string uuid)
        {
            var concepto = new Concepto();
            try
            {

                concepto.ClaveProductoServicio = conceptoCFDI.getClaveProductoServicio();
                concepto.NumeroIdentificacion = conceptoCFDI.getNumeroIdentificacion();
                concepto.Cantidad = conceptoCFDI.getCantidad();
                concepto.ClaveUnidad = conceptoCFDI.getClaveUnidad();
                concepto.Unidad = conceptoCFDI.getUnidad();
                concepto.Descripcion = conceptoCFDI.getDescripcion();
                concepto.ValorUnitario = conceptoCFDI.getValorUnitario();
                concepto.Importe = conceptoCFDI.getImporte();
                concepto.Descuento = conceptoCFDI.getDescuento();
                concepto.ObjetoImp = conceptoCFDI.getObjetoImp();
                // The enum is turned into the stored origin value by the shared converter, the
                // same call each CFDI-to-entity mapper here makes.
                concepto.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                concepto.UUID = uuid;
                concepto.IdGuidConcepto = guid;
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Concepto | " + ex.Message);
            }

            return concepto;
        }
        /// <summary>
        /// Builds the model without origin, UUID or GUID, but with the third-party data that the
        /// entity overload does not read.
        /// </summary>
        public static ConceptoModel MapingCFDIToModel(CFDI.src.Concepto conceptoCFDI)
        {

            var concepto = new ConceptoModel();
            try
            {
                concepto.ClaveProductoServicio = conceptoCFDI.getClaveProductoServicio();
                concepto.NumeroIdentificacion = conceptoCFDI.getNumeroIdentificacion();
                concepto.Cantidad = conceptoCFDI.getCantidad();
                concepto.ClaveUnidad = conceptoCFDI.getClaveUnidad();
                concepto.Unidad = conceptoCFDI.getUnidad();
                concepto.Descripcion = conceptoCFDI.getDescripcion();
                concepto.ValorUnitario = conceptoCFDI.getValorUnitario();
                concepto.Importe = conceptoCFDI.getImporte();
                concepto.Descuento = conceptoCFDI.getDescuento();
                concepto.ObjetoImp = conceptoCFDI.getObjetoImp();
                // When getACuentaTerceros returns null, the ?. operator yields null for this field
                // and the next three instead of throwing. The getter is called once per field.
                concepto.NombreACuentaTerceros = conceptoCFDI.getACuentaTerceros()?.getNombreACuentaTerceros();
                concepto.RfcACuentaTerceros = conceptoCFDI.getACuentaTerceros()?.getRfcACuentaTerceros();
                concepto.RegimenFiscalACuentaTerceros = conceptoCFDI.getACuentaTerceros()?.getRegimenFiscalACuentaTerceros();
                concepto.DomicilioFiscalACuentaTerceros = conceptoCFDI.getACuentaTerceros()?.getDomicilioFiscalACuentaTerceros();

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Concepto | " + ex.Message);
            }
            return concepto;
        }

        /// <summary>
        /// CreateMap matches members by name and the configuration is never validated, so entity
        /// members with no same-named model member keep their defaults. If mapping throws, the
        /// empty Concepto created above is returned.
        /// </summary>
        public static Concepto MapingModelToEntities(ConceptoModel conceptoModel)
        {
            var concepto = new Concepto();
            try
            {

                var mapper = new AutoMapper.MapperConfiguration(cfg =>
                { cfg.CreateMap<ConceptoModel, Concepto>(); }
                ).CreateMapper();
                concepto = mapper.Map<ConceptoModel, Concepto>(conceptoModel);

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Concepto | " + ex.Message);
            }


            return concepto;

        }

        /// <summary>
        /// Mirror of MapingModelToEntities. When mapping throws, the caller receives the blank
        /// ConceptoModel created first.
        /// </summary>
        public static ConceptoModel MapingEntitiesToModel(Concepto concepto)
        {
            var conceptoModel = new ConceptoModel();
            try
            {
                var mapper = new AutoMapper.MapperConfiguration(cfg =>
                          { cfg.CreateMap<Concepto, ConceptoModel>(); }).CreateMapper();
                conceptoModel = mapper.Map<Concepto, ConceptoModel>(concepto);

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Concepto | " + ex.Message);
            }

            return conceptoModel;
        }

        /// <summary>
        /// AutoMapper applies the element map registered here to each item of the sequence. Unlike
        /// the single-item methods, the result starts as null, so an exception yields null rather
        /// than an empty object.
        /// </summary>
        public static IEnumerable<ConceptoModel> MapingIEnumerableEntitiesToModel(IEnumerable<Concepto> concepto)
        {
            IEnumerable<ConceptoModel> conceptoModel = null;
            try
            {
                var mapper = new AutoMapper.MapperConfiguration(cfg =>
                { cfg.CreateMap<Concepto, ConceptoModel>(); }).CreateMapper();
                conceptoModel = mapper.Map<IEnumerable<ConceptoModel>>(concepto);

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Concepto | " + ex.Message);
            }

            return conceptoModel;
        }

        /// <summary>
        /// A map from ConceptoModel to itself makes AutoMapper build a separate instance with the
        /// same member values, so assigning to the result's properties leaves the argument
        /// unchanged.
        /// </summary>
        public static ConceptoModel MapingModelToModel(ConceptoModel concepto)
        {
            var conceptoModel = new ConceptoModel();
            try
            {
                var mapper = new AutoMapper.MapperConfiguration(cfg =>
                { cfg.CreateMap<ConceptoModel, ConceptoModel>(); }).CreateMapper();
                conceptoModel = mapper.Map<ConceptoModel, ConceptoModel>(concepto);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Concepto | " + ex.Message);
            }

            return conceptoModel;
        }
    }
}
