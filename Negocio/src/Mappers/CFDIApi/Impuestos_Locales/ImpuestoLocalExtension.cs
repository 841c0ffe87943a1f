/*
 * Converts local-tax summaries between three shapes: the CFDI ImporteImpuesto read from a receipt,
 * the ImpuestosLocales entity and ImpuestoLocalModel. The CFDI path copies totals by hand and adds
 * the caller's provenance, UUID and GUIDs. The entity and model paths use AutoMapper with a
 * configuration built inside each call, so no mapping state is shared between calls. Every method
 * catches any exception, logs its message and still returns, so a failure shows only as a default
 * or partly filled object, or as null for the sequence method.
 */
using AccesoDatos.Entities.Nomina.Nomina11;
using AutoMapper;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Impuestos_locales;
using Common.src.Model.Nomina._1_1;
using System;
using System.Collections.Generic;

namespace Negocio.src.Mappers.CFDIApi.Impuestos_Locales
{
    public static class ImpuestoLocalExtension
    {
        /// <summary>
        /// This is not an extension method, so callers reach it through the class name. Fields are
        /// assigned top to bottom, and an exception stops at the failing getter. For example, if
        /// getTotalImpuestoTrasladado throws, Version and TotalImmpuestosRetenidos are already set
        /// while the later fields keep their defaults, and that partial object is returned.
        /// </summary>
        public static Common.src.Entidades.ImpuestosLocales.ImpuestosLocales MapingCFDIToModel(CFDI.src.ImporteImpuesto importeimpuesto,
           TipoProcedencia TipoProcedencia, String uuid, String IdGuidLocal, String idGuidComprobante)
        {
            Common.src.Entidades.ImpuestosLocales.ImpuestosLocales impuestoLocal = new Common.src.Entidades.ImpuestosLocales.ImpuestosLocales();
            try
            {
                impuestoLocal.IdGuidImpuestoLocal = IdGuidLocal;
                impuestoLocal.Version = importeimpuesto.Version;
                impuestoLocal.TotalImmpuestosRetenidos = importeimpuesto.getTotalImpuestoRetenido();
                impuestoLocal.TotalImpuestosTrasladados = importeimpuesto.getTotalImpuestoTrasladado();
                // The enum is not stored as is; ParseTipoProcedencia turns it into the text value
                // kept in Procedencia.
                impuestoLocal.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                impuestoLocal.UUID = uuid;
                impuestoLocal.IdGuidImpuestoLocal = IdGuidLocal;
                // IdGuidImpuestoLocal is this summary's own key. The retained and transferred
                // mappers write a GUID they receive into a property of the same name, which ties
                // their rows to this summary when the caller passes it this value.
                impuestoLocal.IdGuidComprobante = idGuidComprobante;
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear ImpuestoLocal 1.1 | " + e.Message, TipoLog.LOG_INFO);
            }
            return impuestoLocal;
        }

        /// <summary>
        /// AutoMapper copies the properties whose names match between model and entity; entity
        /// properties with no counterpart keep their defaults. If mapping throws, the blank entity
        /// created above is returned.
        /// </summary>
        public static Common.src.Entidades.ImpuestosLocales.ImpuestosLocales MapingModelToEntities(this ImpuestoLocalModel deduccionesModel)
        {
            Common.src.Entidades.ImpuestosLocales.ImpuestosLocales impuestoLocal = new Common.src.Entidades.ImpuestosLocales.ImpuestosLocales();
            try
            {
                var mapper = new MapperConfiguration(
                cfg => cfg.CreateMap<ImpuestoLocalModel, Common.src.Entidades.ImpuestosLocales.ImpuestosLocales>()
                ).CreateMapper();

                impuestoLocal = mapper.Map<ImpuestoLocalModel, Common.src.Entidades.ImpuestosLocales.ImpuestosLocales>(deduccionesModel);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear ImpuestoLocal 1.1 | " + e.Message, TipoLog.LOG_INFO);
            }

            return impuestoLocal;
        }

        /// <summary>
        /// This runs in the opposite direction with the same name-matching rule. On failure the
        /// caller gets a blank ImpuestoLocalModel rather than null.
        /// </summary>
        public static ImpuestoLocalModel MapingEntitiesToModel(this Common.src.Entidades.ImpuestosLocales.ImpuestosLocales deducciones)
        {
            ImpuestoLocalModel deduccionesModel = new ImpuestoLocalModel();
            try
            {
                var mapper = new MapperConfiguration(
                cfg => cfg.CreateMap<Common.src.Entidades.ImpuestosLocales.ImpuestosLocales, ImpuestoLocalModel>()
                ).CreateMapper();

                deduccionesModel = mapper.Map<Common.src.Entidades.ImpuestosLocales.ImpuestosLocales, ImpuestoLocalModel>(deducciones);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear ImpuestoLocal 1.1 | " + e.Message, TipoLog.LOG_INFO);
            }

            return deduccionesModel;
        }

        /// <summary>
        /// Only the element map is configured, and AutoMapper builds the sequence from it. The
        /// variable starts as null and stays null if mapping throws, so callers must test for null,
        /// not just for emptiness.
        /// </summary>
        public static IEnumerable<ImpuestoLocalModel> MapingIEnumerableEntitiesToModel(this IEnumerable<Common.src.Entidades.ImpuestosLocales.ImpuestosLocales> deducciones)
        {
            IEnumerable<ImpuestoLocalModel> deduccionesModel = null;
            try
            {
                var mapper = new MapperConfiguration(
                cfg => cfg.CreateMap<Common.src.Entidades.ImpuestosLocales.ImpuestosLocales, ImpuestoLocalModel>()
                ).CreateMapper();

                deduccionesModel = mapper.Map<IEnumerable<ImpuestoLocalModel>>(deducciones);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear ImpuestoLocal 1.1 | " + e.Message, TipoLog.LOG_INFO);
            }

            return deduccionesModel;
        }

    }
}
