/*
 * Converts the tax totals of a CFDI between the parsed CFDI.src.ImporteImpuesto, the Impuesto
 * entity and the ImpuestoModel. The CFDI-side overloads copy the transferred and withheld totals.
 * The entity overload also records provenance and the keys linking the totals to their document
 * and parent receipt. The entity/model conversions configure AutoMapper on each call and match
 * properties by name. Exceptions are logged and swallowed, so results may be partial, empty or
 * null.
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
    public static class ImpuestosExtension
    {

        /// <summary>
        /// The parameter order here (IdGuidImpuesto, TipoProcedencia, uuid, idGuidComprobante)
        /// differs from the transferred-tax mapper. Because three of these are strings, swapped
        /// arguments still compile and land in the wrong columns.
        /// </summary>
        public static Impuesto MapingCFDIToModel(this CFDI.src.ImporteImpuesto importeImpuesto, string IdGuidImpuesto ,TipoProcedencia TipoProcedencia, string uuid, string idGuidComprobante)
        {
            Impuesto IMI = new Impuesto();
            try
            {

                IMI.TotalImpuestosTrasladados = importeImpuesto.getTotalImpuestoTrasladado();
                IMI.TotalImpuestosRetenidos = importeImpuesto.getTotalImpuestoRetenido();
                // The provenance enum becomes the string stored on the entity.
                IMI.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                IMI.UUID = uuid;
                IMI.IdGuidImpuesto = IdGuidImpuesto;
                IMI.IdGuidComprobante = idGuidComprobante;
            }
            catch (Exception e)
            {
                // A null importeImpuesto fails on the first getter and yields an Impuesto with no
                // fields set.
                LoggerService.LogError("Error en mapear Impuesto | " + e.Message);
            }
            return IMI;
        } 
        /// <summary>
        /// Returns only the two totals; no keys or provenance.
        /// </summary>
        public static ImpuestoModel MapingCFDIToModel(this CFDI.src.ImporteImpuesto importeImpuesto)
        {
            ImpuestoModel IMI = new ImpuestoModel();
            try
            {

                IMI.TotalImpuestosTrasladados = importeImpuesto.getTotalImpuestoTrasladado();
                IMI.TotalImpuestosRetenidos = importeImpuesto.getTotalImpuestoRetenido();
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Impuesto | " + e.Message);
            }
            return IMI;
        }

        /// <summary>
        /// A null model maps to null with AutoMapper defaults, replacing the preset empty Impuesto.
        /// </summary>
        public static Impuesto MapingModelToEntities(this ImpuestoModel impuestoModel)
        {
            Impuesto impuesto = new Impuesto();
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<ImpuestoModel, Impuesto>();
                });



                IMapper mapimpuesto = config.CreateMapper();
                impuesto = mapimpuesto.Map<ImpuestoModel, Impuesto>(impuestoModel);

            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Impuesto | " + e.Message);
            }
            return impuesto;
        }

        public static ImpuestoModel MapingEntitiesToModel(this Impuesto impuesto)
        {
            // Unlike the transferred-tax version, this starts with an empty model, so a failure
            // returns that empty object instead of null.
            ImpuestoModel impuestoModel = new ImpuestoModel();
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<Impuesto, ImpuestoModel>();
                });



                IMapper mapartuculo = config.CreateMapper();
                impuestoModel = mapartuculo.Map<Impuesto, ImpuestoModel>(impuesto);

            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Impuesto | " + e.Message);
            }
            return impuestoModel;
        }
        public static IEnumerable<ImpuestoModel> MapingIEnumerableEntitiesToModel(this IEnumerable<Impuesto> impuestos)
        {
            IEnumerable<ImpuestoModel> impuestosModel = null;
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<Impuesto, ImpuestoModel>();
                });

                IMapper mapartuculo = config.CreateMapper();
                // Elements are mapped one by one through the Impuesto map. A failure leaves the
                // result null.
                impuestosModel = mapartuculo.Map<IEnumerable<ImpuestoModel>>(impuestos);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Impuesto | " + e.Message);
            }
            
            return impuestosModel;
        }
    }
}
