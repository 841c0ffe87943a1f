/*
 * Converts local-tax totals between three shapes: the parsed CFDI tax amounts, the
 * ImpuestosLocales storage entity and ImpuestoLocalModel. MapingCFDIToModel copies the totals by
 * hand and stamps them with origin, invoice UUID and the record's GUID. The other three methods
 * hand the work to an AutoMapper configuration that is built inside each call. Each method catches
 * and logs exceptions and returns the object it started with, so a failure shows up as an empty or
 * partly filled result, or as null from the collection mapper.
 */
using AutoMapper;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Impuestos_locales;
using System;
using System.Collections.Generic;

namespace VersionImpresaPDF.src.Mappers.CFDIApi.Impuestos_Locales
{
    class ImpuestoLocalExtension
    {
        /// <summary>
        /// The GUID passed here is written to IdGuidImpuestoLocal, the key that retained local-tax
        /// rows also carry. If importeimpuesto is null, the GUID is set first and the Version read
        /// then throws, so the caller gets an entity that holds only that GUID.
        /// </summary>
        public static Common.src.Entidades.ImpuestosLocales.ImpuestosLocales MapingCFDIToModel(CFDI.src.ImporteImpuesto importeimpuesto,TipoProcedencia TipoProcedencia, string uuid,string IdGuidLocal)
        {
            Common.src.Entidades.ImpuestosLocales.ImpuestosLocales impuesto_local = new Common.src.Entidades.ImpuestosLocales.ImpuestosLocales();
            try
            {
                impuesto_local.IdGuidImpuestoLocal = IdGuidLocal;
                impuesto_local.Version = importeimpuesto.Version;
                impuesto_local.TotalImmpuestosRetenidos = importeimpuesto.getTotalImpuestoRetenido();
                impuesto_local.TotalImpuestosTrasladados = importeimpuesto.getTotalImpuestoTrasladado();
                impuesto_local.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                impuesto_local.UUID = uuid;
                impuesto_local.IdGuidImpuestoLocal = IdGuidLocal;
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear ImpuestoLocal 1.1 | " + ex.Message, TipoLog.LOG_INFO);
            }
            return impuesto_local;
        }
        public static Common.src.Entidades.ImpuestosLocales.ImpuestosLocales MapingModelToEntities(ImpuestoLocalModel deduccionesModel)
        {
            Common.src.Entidades.ImpuestosLocales.ImpuestosLocales percepciones = new Common.src.Entidades.ImpuestosLocales.ImpuestosLocales();
            try
            {

                // The configuration is rebuilt on every call. It copies properties whose names
                // match between model and entity, and any destination property with no match keeps
                // its default.
                IMapper iMapper = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<ImpuestoLocalModel, Common.src.Entidades.ImpuestosLocales.ImpuestosLocales>();
                }).CreateMapper();

                percepciones = iMapper.Map<ImpuestoLocalModel, Common.src.Entidades.ImpuestosLocales.ImpuestosLocales>(deduccionesModel);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear ImpuestoLocal 1.1 | " + ex.Message,TipoLog.LOG_INFO);
            }

            return percepciones;
        }

        public static ImpuestoLocalModel MapingEntitiesToModel(Common.src.Entidades.ImpuestosLocales.ImpuestosLocales deducciones)
        {
            ImpuestoLocalModel deduccionesModel = new ImpuestoLocalModel();
            try
            {

                IMapper iMapper = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<Common.src.Entidades.ImpuestosLocales.ImpuestosLocales, ImpuestoLocalModel>();
                }).CreateMapper();

                deduccionesModel = iMapper.Map<Common.src.Entidades.ImpuestosLocales.ImpuestosLocales, ImpuestoLocalModel>(deducciones);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear ImpuestoLocal 1.1 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return deduccionesModel;
        }

        public static IEnumerable<ImpuestoLocalModel> MapingIEnumerableEntitiesToModel(IEnumerable<Common.src.Entidades.ImpuestosLocales.ImpuestosLocales> deducciones)
        {
            // This starts as null, so a mapping failure returns null rather than an empty
            // sequence; callers that enumerate the result must check for it.
            IEnumerable<ImpuestoLocalModel> deduccionesModel = null;
            try
            {

                IMapper iMapper = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<Common.src.Entidades.ImpuestosLocales.ImpuestosLocales, ImpuestoLocalModel>();
                }).CreateMapper();

                deduccionesModel = iMapper.Map<IEnumerable<ImpuestoLocalModel>>(deducciones);

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear ImpuestoLocal 1.1 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return deduccionesModel;
        }
    }
}
