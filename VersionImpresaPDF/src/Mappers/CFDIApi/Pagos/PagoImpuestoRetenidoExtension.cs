/*
 * Turns a withheld-tax node (CFDI.src.Impuesto) into a PagoImpuestoRetenido entity or model, and
 * converts between that model and entity. The long CFDI overload adds the document UUID, the
 * procedence string and IdGuidPagoImpuesto, the GUID that links the withheld tax to its
 * PagoImpuesto parent row. The short overload copies only the tax code and the amount. The model
 * and entity conversions rely on AutoMapper name matching, with a configuration built inside each
 * call. Each method catches, logs and returns its current result instead of throwing.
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
    public class PagoImpuestoRetenidoExtension
    {

        /// <summary>
        /// Mapinear de CFDI a Entidad
        /// </summary>
        /// <param name="pagoImpuestoRetenidoCFDI"></param>
        /// <returns></returns>
        public static PagoImpuestoRetenido MapingCFDIToModel(CFDI.src.Impuesto pagoImpuestoRetenidoCFDI, string uuid
                                                     , TipoProcedencia TipoProcedencia, string IdGuidPagoImpuesto)
        {
            // The assignments below run in order inside one try. If a getter throws partway, the
            // fields set before it are kept and the rest stay at their defaults, so a partly
            // filled entity is returned after the error is logged.
            PagoImpuestoRetenido p = new PagoImpuestoRetenido();
            try
            {
                p.Impuesto = pagoImpuestoRetenidoCFDI.getTipoImpuesto();
                p.Importe = pagoImpuestoRetenidoCFDI.getImporte();
                p.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                p.UUID = uuid;
                // IdGuidPagoImpuesto must match the value given to the PagoImpuesto mapping of the
                // same payment, because that shared GUID is the link between the two rows.
                p.IdGuidPagoImpuesto = IdGuidPagoImpuesto;
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear PagoImpuestoRetenido | " + e.Message, TipoLog.LOG_INFO);
            }
            return p;
        }

        /// <summary>
        /// Mapinear de CFDI a Model
        /// </summary>
        /// <param name="pagoImpuestoRetenidoCFDI"></param>
        /// <returns></returns>
        public static PagoImpuestoRetenidoModel MapingCFDIToModel(CFDI.src.Impuesto pagoImpuestoRetenidoCFDI)
        {
            // Returns an empty model when pagoImpuestoRetenidoCFDI is null, because the
            // NullReferenceException from the first getter is caught here.
            PagoImpuestoRetenidoModel p = new PagoImpuestoRetenidoModel();
            try
            {
                p.Impuesto = pagoImpuestoRetenidoCFDI.getTipoImpuesto();
                p.Importe = pagoImpuestoRetenidoCFDI.getImporte();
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
        public static PagoImpuestoRetenido MapingModelToEntities(PagoImpuestoRetenidoModel model)
        {
            PagoImpuestoRetenido p = new PagoImpuestoRetenido();
            try
            {
                // A new MapperConfiguration is compiled on each call, so repeated calls pay that
                // setup cost each time. Members without a same-named counterpart are left at their
                // defaults.
                var mapper = new MapperConfiguration(cfg => cfg.CreateMap<PagoImpuestoRetenidoModel, PagoImpuestoRetenido>()).CreateMapper();
                p = mapper.Map<PagoImpuestoRetenidoModel, PagoImpuestoRetenido>(model);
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
        public static PagoImpuestoRetenidoModel MapingEntitiesToModel(PagoImpuestoRetenido entidad)
        {
            PagoImpuestoRetenidoModel p = new PagoImpuestoRetenidoModel();
            try
            {
                var mapper = new MapperConfiguration(cfg => cfg.CreateMap<PagoImpuestoRetenido, PagoImpuestoRetenidoModel>()).CreateMapper();
                p = mapper.Map<PagoImpuestoRetenido, PagoImpuestoRetenidoModel>(entidad);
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
        public static IEnumerable<PagoImpuestoRetenidoModel> MapingIEnumerableEntitiesToModel(IEnumerable<PagoImpuestoRetenido> entidad)
        {
            IEnumerable<PagoImpuestoRetenidoModel> p = null;
            try
            {
                var mapper = new MapperConfiguration(cfg => cfg.CreateMap<PagoImpuestoRetenido, PagoImpuestoRetenidoModel>()).CreateMapper();
                // The collection result is produced by AutoMapper from the single-item map. On an
                // exception p stays null, so callers should check for null before enumerating.
                p = mapper.Map<IEnumerable<PagoImpuestoRetenidoModel>>(entidad);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear PagoImpuestoRetenido | " + e.Message, TipoLog.LOG_INFO);
            }
            return p;
        }
    }
}
