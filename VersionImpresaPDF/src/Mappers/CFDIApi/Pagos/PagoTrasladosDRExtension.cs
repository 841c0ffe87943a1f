/*
 * Maps a per-related-document tax line (ImpuestosDR) from a CFDI payment complement into the
 * PagoTrasladosDR entity or its model. The line holds the tax, amount, base, factor type and rate
 * or quota, and AutoMapper converts between entity and model. The entity form also records the
 * document uuid, the origin code and the GUID that links it to its parent tax record. Every method
 * is static and keeps no state. Each one logs and swallows any exception and returns what it had
 * built.
 */
using Common;
using Common.src.Entidades.Pago;
using Common.src.Enum;
using Common.src.Model.Pago;
using CFDI.src.Complementos.Pagos;
using Common.Loggin;
using System;
using System.Collections.Generic;

namespace VersionImpresaPDF.src.Mappers.CFDIApi.Pagos
{
    public class PagoTrasladosDRExtension
    {
        /// <summary>
        /// Copies the five values straight from the getters. The caller's IdGuidPagoImpuesto is
        /// stored in IdGuidDR, which is the entity's link to the parent record under a different
        /// property name.
        /// </summary>
        public static PagoTrasladosDR MapingCFDIToModel(ImpuestosDR pagoImpuestoRetenidoCFDI, string uuid, TipoProcedencia TipoProcedencia,string IdGuidPagoImpuesto)
        {
            PagoTrasladosDR clase = new PagoTrasladosDR();
            try
            {
                clase.ImpuestoDR = pagoImpuestoRetenidoCFDI.getImpuestoDR();
                clase.ImporteDR= pagoImpuestoRetenidoCFDI.getImporteDR();
                clase.BaseDR = pagoImpuestoRetenidoCFDI.getBaseDR();
                clase.TipoFactorDR = pagoImpuestoRetenidoCFDI.getTipoFactorDR();
                clase.TasaOCuotaDR = pagoImpuestoRetenidoCFDI.getTasaOCuotaDR();
                // Origin, UUID and IdGuidDR are set after the tax values, so a getter that throws
                // leaves all three unset.
                clase.Procedencia = Common.src.Enum.ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                clase.UUID = uuid;
                clase.IdGuidDR = IdGuidPagoImpuesto;
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Pago RetencionesDR | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return clase;
        }


        /// <summary>
        /// Model overload that copies the same five values without uuid, origin or link.
        /// </summary>
        public static PagoTrasladosDRModel MapingCFDIToModel(ImpuestosDR pagoImpuestoRetenidoCFDI)
        {
            PagoTrasladosDRModel clase = new PagoTrasladosDRModel();
            try
            {
                clase.ImpuestoDR = pagoImpuestoRetenidoCFDI.getImpuestoDR();
                clase.ImporteDR = pagoImpuestoRetenidoCFDI.getImporteDR();
                clase.BaseDR = pagoImpuestoRetenidoCFDI.getBaseDR();
                clase.TipoFactorDR = pagoImpuestoRetenidoCFDI.getTipoFactorDR();
                clase.TasaOCuotaDR = pagoImpuestoRetenidoCFDI.getTasaOCuotaDR();
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear PagoImpuestoRetenido | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return clase;
        }



        public static PagoTrasladosDR MapingModelToEntities(PagoTrasladosDRModel model)
        {
            PagoTrasladosDR clase = new PagoTrasladosDR();
            try
            {
                // The map is configured afresh on each call and matches members by name, so
                // IdGuidDR and the other fields carry over only where the model has properties of
                // the same names.
                var mapper = new AutoMapper.MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<PagoTrasladosDRModel, PagoTrasladosDR>();
                }).CreateMapper();
                // Replaces the empty entity created above. On failure that empty entity is
                // returned.
                clase = mapper.Map<PagoTrasladosDRModel, PagoTrasladosDR>(model);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear PagoImpuestoRetenido | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return clase;
        }



        public static PagoTrasladosDRModel MapingEntitiesToModel(PagoTrasladosDR entidad)
        {
            PagoTrasladosDRModel clase = new PagoTrasladosDRModel();
            try
            {
                var mapper = new AutoMapper.MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<PagoTrasladosDR, PagoTrasladosDRModel>();
                }).CreateMapper();
                clase = mapper.Map<PagoTrasladosDR, PagoTrasladosDRModel>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear PagoImpuestoRetenido | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return clase;
        }

        public static IEnumerable<PagoTrasladosDRModel> MapingIEnumerableEntitiesToModel(IEnumerable<PagoTrasladosDR> entidad)
        {
            // The result starts as null, so a failed configuration or mapping returns null rather
            // than an empty sequence.
            IEnumerable<PagoTrasladosDRModel> clase = null;
            try
            {
                var mapper = new AutoMapper.MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<PagoTrasladosDR, PagoTrasladosDRModel>();
                }).CreateMapper();
                clase = mapper.Map<IEnumerable<PagoTrasladosDRModel>>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear PagoImpuestoRetenido | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return clase;
        }
    }
}
