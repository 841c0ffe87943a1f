/*
 * Converts the tax summary, the transferred and withheld totals, between the CFDI library's
 * ImporteImpuesto, the Impuesto type imported here, and ImpuestoModel. The entity overload adds
 * origin, UUID and a caller-supplied GUID to the two totals. Entity and model conversions use
 * AutoMapper maps built inside each call. Exceptions are logged and swallowed.
 */
using Common.Loggin;
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Model;
using System;
using System.Collections.Generic;

namespace VersionImpresaPDF.src.Mappers.CFDIApi
{
    public class ImpuestosExtension
    {
        /// <summary>
        /// Here the GUID comes second and uuid last, the reverse of the tax-line mappers. Both are
        /// strings, so swapped arguments compile without warning.
        /// </summary>
        public static Impuesto MapingCFDIToModel(CFDI.src.ImporteImpuesto importeImpuesto, string IdGuidImpuesto, TipoProcedencia TipoProcedencia, string uuid)
        {

            var impuesto = new Impuesto();
            try
            {
                // If the transferred-total getter throws, the withheld total, origin, UUID and
                // GUID are all left at their defaults.
                impuesto.TotalImpuestosTrasladados = importeImpuesto.getTotalImpuestoTrasladado();
                impuesto.TotalImpuestosRetenidos = importeImpuesto.getTotalImpuestoRetenido();
                impuesto.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                impuesto.UUID = uuid;
                impuesto.IdGuidImpuesto = IdGuidImpuesto;
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Impuesto | " + ex.Message);
            }
            return impuesto;
        }
        /// <summary>
        /// Returns only the two totals. A null argument throws on the first read and yields a blank
        /// model.
        /// </summary>
        public static ImpuestoModel MapingCFDIToModel(CFDI.src.ImporteImpuesto importeImpuesto)
        {

            var impuesto = new ImpuestoModel();
            try
            {
                impuesto.TotalImpuestosTrasladados = importeImpuesto.getTotalImpuestoTrasladado();
                impuesto.TotalImpuestosRetenidos = importeImpuesto.getTotalImpuestoRetenido();
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Impuesto | " + ex.Message);
            }
            return impuesto;
        }

        /// <summary>
        /// Copies same-named members. The unqualified Impuesto here is the type brought in by the
        /// using directives, not CFDI.src.Impuesto, which the tax-line mappers name in full.
        /// </summary>
        public static Impuesto MapingModelToEntities(ImpuestoModel impuestoModel)
        {
            var impuesto = new Impuesto();
            try
            {
                var mapper = new AutoMapper.MapperConfiguration(cfg =>
                { cfg.CreateMap<ImpuestoModel, Impuesto>(); }).CreateMapper();
                impuesto = mapper.Map<ImpuestoModel, Impuesto>(impuestoModel);

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Impuesto | " + ex.Message);
            }


            return impuesto;

        }
        /// <summary>
        /// On failure, the blank ImpuestoModel created first is returned.
        /// </summary>
        public static ImpuestoModel MapingEntitiesToModel(Impuesto impuesto)
        {
            var impuestoModel = new ImpuestoModel();
            try
            {
                var mapper = new AutoMapper.MapperConfiguration(cfg =>
                  { cfg.CreateMap<Impuesto, ImpuestoModel>(); }).CreateMapper();
                impuestoModel = mapper.Map<Impuesto, ImpuestoModel>(impuesto);

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Impuesto | " + ex.Message);
            }

            return impuestoModel;
        }

        /// <summary>
        /// Starts from null, so a failed mapping returns null rather than an empty sequence.
        /// </summary>
        public static IEnumerable<ImpuestoModel> MapingIEnumerableEntitiesToModel(IEnumerable<Impuesto> impuestos)
        {
            IEnumerable<ImpuestoModel> impuestoModel = null;
            try
            {
                var mapper = new AutoMapper.MapperConfiguration(cfg =>
                { cfg.CreateMap<Impuesto, ImpuestoModel>(); }).CreateMapper();
                impuestoModel = mapper.Map<IEnumerable<ImpuestoModel>>(impuestos);

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Impuesto | " + ex.Message);
            }

            return impuestoModel;
        }

    }
}
