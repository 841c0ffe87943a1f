/*
 * Converts transferred-tax lines between the CFDI library's Impuesto, the ImpuestosTrasladados
 * entity and its model. Besides tax type and amount, it carries the factor type and the rate,
 * which is stored as a string. The entity overload adds origin, UUID and a caller-supplied GUID.
 * Entity and model conversions rely on AutoMapper maps set up per call, and failures are logged,
 * not thrown.
 */
using Common.Loggin;
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Model;
using System;
using System.Collections.Generic;

namespace VersionImpresaPDF.src.Mappers.CFDIApi
{
    public class ImpuestoTrasladadoExtension
    {
        /// <summary>
        /// Same parameter order as the withheld-tax mapper: uuid, then origin, then GUID.
        /// </summary>
        public static ImpuestosTrasladados MapingCFDIToModel(CFDI.src.Impuesto impuestoTrasladadoCFDI, string uuid, TipoProcedencia TipoProcedencia, string IdGuidImpuesto)
        {
            var impuestoTrasladado = new ImpuestosTrasladados();
            try
            {
                impuestoTrasladado.Impuesto = impuestoTrasladadoCFDI.getTipoImpuesto();
                impuestoTrasladado.TipoFactor = impuestoTrasladadoCFDI.getTipoFactor();
                // Convert.ToString turns the rate into text for this field. The model overload
                // below does the same, so entity and model hold the rate in the same text form.
                impuestoTrasladado.TasaCouta = Convert.ToString(impuestoTrasladadoCFDI.getTasaCouta());
                impuestoTrasladado.Importe = impuestoTrasladadoCFDI.getImporte();
                impuestoTrasladado.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                impuestoTrasladado.UUID = uuid;
                impuestoTrasladado.IdGuidImpuesto = IdGuidImpuesto;

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear ImpuestosTrasladados | " + ex.Message);
            }
            return impuestoTrasladado;
        }
        /// <summary>
        /// Fields are set in order. If getTipoFactor throws, Impuesto is kept, while TipoFactor,
        /// TasaCouta and Importe stay at their defaults.
        /// </summary>
        public static ImpuestosTrasladadosModel MapingCFDIToModel(CFDI.src.Impuesto impuestoTrasladadoCFDI)
        {
            var impuestoTrasladado = new ImpuestosTrasladadosModel();
            try
            {
                impuestoTrasladado.Impuesto = impuestoTrasladadoCFDI.getTipoImpuesto();
                impuestoTrasladado.TipoFactor = impuestoTrasladadoCFDI.getTipoFactor();
                impuestoTrasladado.TasaCouta = Convert.ToString(impuestoTrasladadoCFDI.getTasaCouta());
                impuestoTrasladado.Importe = impuestoTrasladadoCFDI.getImporte();
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear ImpuestosTrasladados | " + ex.Message);
            }
            return impuestoTrasladado;
        }
        /// <summary>
        /// Members are copied by name, so TasaCouta carries over as the string already stored. On
        /// failure, the empty entity is returned.
        /// </summary>
        public static ImpuestosTrasladados MapingModelToEntities(ImpuestosTrasladadosModel impuestoModel)
        {
            var impuestoTrasladado = new ImpuestosTrasladados();
            try
            {
                var mapper = new AutoMapper.MapperConfiguration(cfg =>
                { cfg.CreateMap<ImpuestosTrasladadosModel, ImpuestosTrasladados>(); }).CreateMapper();
                impuestoTrasladado = mapper.Map<ImpuestosTrasladadosModel, ImpuestosTrasladados>(impuestoModel);

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear ImpuestosTrasladados | " + ex.Message);
            }


            return impuestoTrasladado;

        }
        /// <summary>
        /// Unlike the other MapingEntitiesToModel methods here, the result starts as null, so a
        /// thrown exception returns null instead of a blank model.
        /// </summary>
        public static ImpuestosTrasladadosModel MapingEntitiesToModel(ImpuestosTrasladados impuesto)
        {
            ImpuestosTrasladadosModel impuestoModel = null;
            try
            {
                var mapper = new AutoMapper.MapperConfiguration(cfg =>
                   { cfg.CreateMap<ImpuestosTrasladados, ImpuestosTrasladadosModel>(); }).CreateMapper();
                impuestoModel = mapper.Map<ImpuestosTrasladados, ImpuestosTrasladadosModel>(impuesto);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear ImpuestosTrasladados | " + ex.Message);
            }

            return impuestoModel;
        }
        /// <summary>
        /// Maps each element with the registered ImpuestosTrasladados map. Null is returned if that
        /// throws.
        /// </summary>
        public static IEnumerable<ImpuestosTrasladadosModel> MapingIEnumerableEntitiesToModel(IEnumerable<ImpuestosTrasladados> impuestos)
        {
            IEnumerable<ImpuestosTrasladadosModel> impuestoModel = null;
            try
            {
                var mapper = new AutoMapper.MapperConfiguration(cfg =>
                 { cfg.CreateMap<ImpuestosTrasladados, ImpuestosTrasladadosModel>(); }).CreateMapper();
                impuestoModel = mapper.Map<IEnumerable<ImpuestosTrasladadosModel>>(impuestos);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear ImpuestosTrasladados | " + ex.Message);
            }

            return impuestoModel;
        }
    }
}
