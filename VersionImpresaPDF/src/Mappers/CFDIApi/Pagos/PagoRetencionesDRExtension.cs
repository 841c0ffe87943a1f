/*
 * Maps the per-document tax detail node (ImpuestosDR) to a PagoRetencionesDR entity or model, and
 * converts between that model and entity. The CFDI mappers copy five tax fields: tax code, amount,
 * base, factor type and rate or quota. The long overload also sets the UUID, the procedence string
 * and the IdGuidDR link. The model and entity conversions rely on AutoMapper name matching with a
 * configuration built per call. Exceptions are logged and swallowed, so single-item methods return
 * a possibly partial object and the collection method may return null.
 */
using AutoMapper;
using Common.Loggin;
using Common.src.Entidades.Pago;
using Common.src.Enum;
using Common.src.Model.Pago;
using System;
using System.Collections.Generic;

namespace VersionImpresaPDF.src.Mappers.CFDIApi.Pagos
{
    public class PagoRetencionesDRExtension
    {

        /// <summary>
        /// Mapinear de CFDI a Entidad
        /// </summary>
        /// <param name="pagoImpuestoRetenidoCFDI"></param>
        /// <returns></returns>
        public static PagoRetencionesDR MapingCFDIToModel(CFDI.src.Complementos.Pagos.ImpuestosDR pagoImpuestoRetenidoCFDI, string uuid
                                                     , TipoProcedencia TipoProcedencia, string IdGuidPagoImpuesto)
        {
            // If pagoImpuestoRetenidoCFDI is null, the first getter throws and an entity with no
            // tax fields, UUID or link GUID is returned.
            PagoRetencionesDR p = new PagoRetencionesDR();
            try
            {
                p.ImpuestoDR = pagoImpuestoRetenidoCFDI.getImpuestoDR();
                p.ImporteDR = pagoImpuestoRetenidoCFDI.getImporteDR();
                p.BaseDR = pagoImpuestoRetenidoCFDI.getBaseDR();
                p.TipoFactorDR = pagoImpuestoRetenidoCFDI.getTipoFactorDR();
                // TasaOCuotaDR is assigned directly, with no string conversion, unlike TasaCouta
                // in the transferred-tax mapper.
                p.TasaOCuotaDR = pagoImpuestoRetenidoCFDI.getTasaOCuotaDR();
                p.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                p.UUID = uuid;
                // The IdGuidPagoImpuesto argument is stored in IdGuidDR, so the parameter name and
                // the entity member differ.
                p.IdGuidDR = IdGuidPagoImpuesto;
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Pago RetencionesDR | " + e.Message, TipoLog.LOG_INFO);
            }
            return p;
        }

        /// <summary>
        /// Mapinear de CFDI a Model
        /// </summary>
        /// <param name="pagoImpuestoRetenidoCFDI"></param>
        /// <returns></returns>
        public static PagoRetencionesDRModel MapingCFDIToModel(CFDI.src.Complementos.Pagos.ImpuestosDR pagoImpuestoRetenidoCFDI)
        {
            // Returns the same five tax fields as the entity overload, but leaves UUID, procedence
            // and IdGuidDR unset.
            PagoRetencionesDRModel p = new PagoRetencionesDRModel();
            try
            {
                p.ImpuestoDR = pagoImpuestoRetenidoCFDI.getImpuestoDR();
                p.ImporteDR = pagoImpuestoRetenidoCFDI.getImporteDR();
                p.BaseDR = pagoImpuestoRetenidoCFDI.getBaseDR();
                p.TipoFactorDR = pagoImpuestoRetenidoCFDI.getTipoFactorDR();
                p.TasaOCuotaDR = pagoImpuestoRetenidoCFDI.getTasaOCuotaDR();
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear PagoImpuestoRetenido | " + e.Message, TipoLog.LOG_INFO);
            }
            return p;
        }

        /// <summary>
        /// Mapear del modelo a la entidad
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static PagoRetencionesDR MapingModelToEntities(PagoRetencionesDRModel model)
        {
            PagoRetencionesDR p = new PagoRetencionesDR();
            try
            {
                // Members are matched by name. Any PagoRetencionesDR member missing from the
                // model, such as one set only by the long CFDI overload, keeps its default unless
                // the model has a same-named member.
                var mapper = new MapperConfiguration(cfg => cfg.CreateMap<PagoRetencionesDRModel, PagoRetencionesDR>()).CreateMapper();
                p = mapper.Map<PagoRetencionesDRModel, PagoRetencionesDR>(model);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear PagoImpuestoRetenido | " + e.Message, TipoLog.LOG_INFO);
            }
            return p;
        }

        /// <summary>
        /// Mapear del de la entidad al model
        /// </summary>
        /// <param name="entidad"></param>
        /// <returns></returns>
        public static PagoRetencionesDRModel MapingEntitiesToModel(PagoRetencionesDR entidad)
        {
            PagoRetencionesDRModel p = new PagoRetencionesDRModel();
            try
            {
                var mapper = new MapperConfiguration(cfg => cfg.CreateMap<PagoRetencionesDR, PagoRetencionesDRModel>()).CreateMapper();
                p = mapper.Map<PagoRetencionesDR, PagoRetencionesDRModel>(entidad);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear PagoImpuestoRetenido | " + e.Message, TipoLog.LOG_INFO);
            }
            return p;
        }

        /// <summary>
        /// Mapear de Ienumerable a Model
        /// </summary>
        /// <param name="entidad"></param>
        /// <returns></returns>
        public static IEnumerable<PagoRetencionesDRModel> MapingIEnumerableEntitiesToModel(IEnumerable<PagoRetencionesDR> entidad)
        {
            IEnumerable<PagoRetencionesDRModel> p = null;
            try
            {
                var mapper = new MapperConfiguration(cfg => cfg.CreateMap<PagoRetencionesDR, PagoRetencionesDRModel>()).CreateMapper();
                // If the mapping throws, p stays null, so the caller gets null instead of an empty
                // sequence.
                p = mapper.Map<IEnumerable<PagoRetencionesDRModel>>(entidad);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear PagoImpuestoRetenido | " + e.Message, TipoLog.LOG_INFO);
            }
            return p;
        }
    }
}
