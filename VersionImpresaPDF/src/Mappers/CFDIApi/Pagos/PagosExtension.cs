/*
 * Maps the top-level payments complement (Pagos_.Pagos) to the Pagos entity or PagosModel, and
 * converts between that model and entity. From the CFDI object it copies only the version. The
 * long overload also records the procedence string, the document UUID and idGuidPagos, the GUID
 * that identifies this payments block. The entity type is always written with its full namespace.
 * The model and entity conversions use a per-call AutoMapper configuration, and every method logs
 * and swallows exceptions instead of throwing.
 */
using AutoMapper;
using Common.Loggin;
using Common.src.Entidades.Pago_;
using Common.src.Enum;
using Common.src.Model.Pago;
using System;
using System.Collections.Generic;

namespace VersionImpresaPDF.src.Mappers.CFDIApi.Pagos
{
    public class PagosExtension
    {

        /// <summary>
        /// Mapinear de CFDI a Entidad
        /// </summary>
        /// <param name="pagosCFDI"></param>
        /// <returns></returns>
        public static Common.src.Entidades.Pago_.Pagos MapingCFDIToModel(CFDI.src.Complementos.Pagos_.Pagos pagosCFDI, string idGuidPagos, TipoProcedencia TipoProcedencia
                                             , string uuid)
        {
            // The full name is needed because this class lives in the namespace
            // VersionImpresaPDF.src.Mappers.CFDIApi.Pagos. A bare Pagos would resolve to that
            // namespace before the using directive for Common.src.Entidades.Pago_ is consulted.
            Common.src.Entidades.Pago_.Pagos p = new Common.src.Entidades.Pago_.Pagos();
            try
            {
                // Version is read first. If pagosCFDI is null, this throws and the entity is
                // returned without procedence, UUID or idGuidPagos.
                p.Version = pagosCFDI.getVersion();
                p.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                p.UUID = uuid;
                // idGuidPagos is taken as given from the caller. This method creates no GUID, so
                // callers supply one and can reuse it to link child payment rows.
                p.IdGuidPagos = idGuidPagos;
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear pagos | " + e.Message, TipoLog.LOG_INFO);
            }
            return p;
        }

        /// <summary>
        /// Mapinear de CFDI a Model
        /// </summary>
        /// <param name="pagosCFDI"></param>
        /// <returns></returns>
        public static PagosModel MapingCFDIToModel(CFDI.src.Complementos.Pagos_.Pagos pagosCFDI)
        {
            PagosModel p = new PagosModel();
            try
            {
                p.Version = pagosCFDI.getVersion();
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear pagos | " + e.Message, TipoLog.LOG_INFO);
            }
            return p;
        }

        /// <summary>
        /// Mapear del modelo a la entidad
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static Common.src.Entidades.Pago_.Pagos MapingModelToEntities(PagosModel model)
        {
            Common.src.Entidades.Pago_.Pagos p = new Common.src.Entidades.Pago_.Pagos();
            try
            {
                // Only the model-to-entity pair is configured. Name matching copies Version and
                // any other shared members, and the rest of the entity keeps its defaults.
                var mapper = new MapperConfiguration(cfg => cfg.CreateMap<PagosModel, Common.src.Entidades.Pago_.Pagos>()).CreateMapper();
                p = mapper.Map<PagosModel, Common.src.Entidades.Pago_.Pagos>(model);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Pagos | " + e.Message, TipoLog.LOG_INFO);
            }
            return p;
        }

        /// <summary>
        /// Mapear del de la entidad al model
        /// </summary>
        /// <param name="entidad"></param>
        /// <returns></returns>
        public static PagosModel MapingEntitiesToModel(Common.src.Entidades.Pago_.Pagos entidad)
        {
            PagosModel p = new PagosModel();
            try
            {
                var mapper = new MapperConfiguration(cfg => cfg.CreateMap<Common.src.Entidades.Pago_.Pagos, PagosModel>()).CreateMapper();
                p = mapper.Map<Common.src.Entidades.Pago_.Pagos, PagosModel>(entidad);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Pagos | " + e.Message, TipoLog.LOG_INFO);
            }
            return p;
        }

        /// <summary>
        /// Mapear de Ienumerable a Model
        /// </summary>
        /// <param name="entidad"></param>
        /// <returns></returns>
        public static IEnumerable<PagosModel> MapingIEnumerableEntitiesToModel(IEnumerable<Common.src.Entidades.Pago_.Pagos> entidad)
        {
            IEnumerable<PagosModel> p = null;
            try
            {
                var mapper = new MapperConfiguration(cfg => cfg.CreateMap<Common.src.Entidades.Pago_.Pagos, PagosModel>()).CreateMapper();
                // On an exception p stays null, so callers of this collection method must handle a
                // null result.
                p = mapper.Map<IEnumerable<PagosModel>>(entidad);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Pagos | " + e.Message, TipoLog.LOG_INFO);
            }
            return p;
        }
    }
}
