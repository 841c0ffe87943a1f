/*
 * Converts transferred-tax data between three shapes: a parsed CFDI.src.Impuesto, the
 * ImpuestosTrasladados entity and the ImpuestosTrasladadosModel. The CFDI overloads copy the tax
 * values by hand through getters, and the entity overload also stamps provenance and linking keys.
 * The entity/model conversions use AutoMapper with a configuration built inside each call, so
 * property names must match between the two types. Every method logs a failure and returns what it
 * has instead of throwing, so callers must handle a partly filled object or null.
 */
using AutoMapper;
using Common.Loggin;
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Model;
using System;
using System.Collections.Generic;

namespace Negocio.src.Mappers.CFDIApi
{
    public static class ImpuestoTrasladadoExtension
    {

        /// <summary>
        /// Builds the storable entity. Besides the tax values, it sets Procedencia, UUID and
        /// IdGuidImpuesto, which tie this row to its document and to its parent tax record.
        /// </summary>
        public static ImpuestosTrasladados MapingCFDIToModel(this CFDI.src.Impuesto impuestoTrasladadoCFDI, string uuid, TipoProcedencia TipoProcedencia, string IdGuidImpuesto)
        {
            ImpuestosTrasladados IMT = new ImpuestosTrasladados();
            try
            {
                IMT.Impuesto = impuestoTrasladadoCFDI.getTipoImpuesto();
                IMT.TipoFactor = impuestoTrasladadoCFDI.getTipoFactor();
                // The rate is stored as text, while Importe and Base are assigned as the getters
                // return them.
                IMT.TasaCouta = Convert.ToString(impuestoTrasladadoCFDI.getTasaCouta());
                IMT.Importe = impuestoTrasladadoCFDI.getImporte();
                IMT.Base = impuestoTrasladadoCFDI.getBase();
                // The enum is turned into the string form kept on the entity by
                // ParseTipoProcedencia.
                IMT.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                IMT.UUID = uuid;
                IMT.IdGuidImpuesto = IdGuidImpuesto;
            }
            catch (Exception e)
            {
                // Fields assigned before the failing getter keep their values. If
                // impuestoTrasladadoCFDI is null, the first getter throws, and the method returns
                // a new object with nothing set.
                LoggerService.LogError("Error en mapear ImpuestosTrasladados | " + e.Message);
            }
            return IMT;
        }
        /// <summary>
        /// Model-only overload: it copies just the five tax values and leaves provenance and keys
        /// unset.
        /// </summary>
        public static ImpuestosTrasladadosModel MapingCFDIToModel(this CFDI.src.Impuesto impuestoTrasladadoCFDI)
        {
            ImpuestosTrasladadosModel IMT = new ImpuestosTrasladadosModel();
            try
            {
                IMT.Impuesto = impuestoTrasladadoCFDI.getTipoImpuesto();
                IMT.TipoFactor = impuestoTrasladadoCFDI.getTipoFactor();
                IMT.TasaCouta = Convert.ToString(impuestoTrasladadoCFDI.getTasaCouta());
                IMT.Importe = impuestoTrasladadoCFDI.getImporte();
                IMT.Base = impuestoTrasladadoCFDI.getBase();
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear ImpuestosTrasladados | " + e.Message);
            }
            return IMT;
        }

        /// <summary>
        /// Property values are copied by name. A failure returns the empty entity created above. A
        /// null model gives AutoMapper's default result for null, which is null, and that replaces
        /// the empty entity.
        /// </summary>
        public static ImpuestosTrasladados MapingModelToEntities(this ImpuestosTrasladadosModel impuestoModel)
        {
            ImpuestosTrasladados impuestoTrasladado = new ImpuestosTrasladados();
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<ImpuestosTrasladadosModel, ImpuestosTrasladados>();
                });



                IMapper mapimpuesto = config.CreateMapper();
                impuestoTrasladado = mapimpuesto.Map<ImpuestosTrasladadosModel, ImpuestosTrasladados>(impuestoModel);

            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Impuestos Trasladados | " + e.Message);
            }
            return impuestoTrasladado;
        }

        public static ImpuestosTrasladadosModel MapingEntitiesToModel(this ImpuestosTrasladados impuesto)
        {
            // This starts as null, so a failed mapping returns null here, whereas
            // MapingModelToEntities returns an empty entity on failure.
            ImpuestosTrasladadosModel impuestoModel = null;
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<ImpuestosTrasladados, ImpuestosTrasladadosModel>();
                });

                IMapper mapartuculo = config.CreateMapper();
                impuestoModel = mapartuculo.Map<ImpuestosTrasladados, ImpuestosTrasladadosModel>(impuesto);

            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Impuestos Trasladados | " + e.Message);
            }
            return impuestoModel;
        }
        public static IEnumerable<ImpuestosTrasladadosModel> MapingIEnumerableEntitiesToModel(this IEnumerable<ImpuestosTrasladados> impuestos)
        {
            IEnumerable<ImpuestosTrasladadosModel> impuestoModel = null;
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<ImpuestosTrasladados, ImpuestosTrasladadosModel>();
                });

                IMapper mapartuculo = config.CreateMapper();
                // Each element is mapped with the single ImpuestosTrasladados map. If mapping
                // fails, null is returned.
                impuestoModel = mapartuculo.Map<IEnumerable<ImpuestosTrasladadosModel>>(impuestos);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Impuestos Trasladados | " + e.Message);
            }
            
            return impuestoModel;
        }
    }
}
