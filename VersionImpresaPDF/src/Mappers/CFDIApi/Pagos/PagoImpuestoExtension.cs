/*
 * Converts payment tax totals between three shapes: the CFDI ImporteImpuesto read from a document,
 * the PagoImpuesto entity and the PagoImpuestoModel. The two CFDI overloads copy the transferred
 * and withheld totals by hand. The five-argument overload also stamps the entity with the document
 * UUID, the procedence code and the payment and tax GUIDs that tie the row to its payment. The
 * model and entity conversions build an AutoMapper configuration on every call and copy members
 * that match by name. Every method catches any exception, logs its message and returns whatever it
 * had built up to that point.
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
    public class PagoImpuestoExtension
    {

        /// <summary>
        /// Mapinear de CFDI a Entidad
        /// </summary>
        /// <param name="impuestoCFDI"></param>
        /// <returns></returns>
        public static PagoImpuesto MapingCFDIToModel(CFDI.src.ImporteImpuesto impuestoCFDI, string uuid
                                                     , string IdGuidPago, TipoProcedencia TipoProcedencia
                                                     , string IdGuidPagoImpuesto)
        {
            // The object is created before the try, so a failure still returns an instance. If
            // impuestoCFDI is null, the first getter throws and the caller receives a PagoImpuesto
            // with no totals and no identifiers.
            PagoImpuesto p = new PagoImpuesto();
            try
            {
                p.TotalImpuestoTrasladados = impuestoCFDI.getTotalImpuestoTrasladado();
                p.TotalImpuestoRetenidos = impuestoCFDI.getTotalImpuestoRetenido();
                p.UUID = uuid;
                // Procedence is stored as the string that ParseTipoProcedencia produces, not as
                // the enum. Tax rows mapped in the sibling extensions with the same
                // TipoProcedencia therefore carry the same text.
                p.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                p.IdGuidPago = IdGuidPago;
                p.IdGuidPagoImpuesto = IdGuidPagoImpuesto;
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear PagoImpuesto | " + e.Message, TipoLog.LOG_INFO);
            }
            return p;
        }

        /// <summary>
        /// Mapinear de CFDI a Model
        /// </summary>
        /// <param name="impuestoCFDI"></param>
        /// <returns></returns>
        public static PagoImpuestoModel MapingCFDIToModel(CFDI.src.ImporteImpuesto impuestoCFDI)
        {
            // This overload copies only the two totals. UUID, procedence and GUIDs stay unset on
            // the model and must be supplied elsewhere if the model is later converted to an
            // entity.
            PagoImpuestoModel p = new PagoImpuestoModel();
            try
            {
                p.TotalImpuestoTrasladados = impuestoCFDI.getTotalImpuestoTrasladado();
                p.TotalImpuestoRetenidos = impuestoCFDI.getTotalImpuestoRetenido();
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear PagoImpuesto | " + e.Message, TipoLog.LOG_INFO);
            }
            return p;
        }

        /// <summary>
        /// Mapear del modelo a la entidad
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static PagoImpuesto MapingModelToEntities(PagoImpuestoModel model)
        {
            PagoImpuesto p = new PagoImpuesto();
            try
            {
                // Only the model-to-entity pair is declared. Members are matched by name, and any
                // entity member with no same-named model member keeps its default value.
                var mapper = new MapperConfiguration(cfg => cfg.CreateMap<PagoImpuestoModel, PagoImpuesto>()).CreateMapper();
                p = mapper.Map<PagoImpuestoModel, PagoImpuesto>(model);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear PagoImpuesto | " + e.Message, TipoLog.LOG_INFO);
            }
            return p;
        }

        /// <summary>
        /// Mapear del de la entidad al model
        /// </summary>
        /// <param name="entidad"></param>
        /// <returns></returns>
        public static PagoImpuestoModel MapingEntitiesToModel(PagoImpuesto entidad)
        {
            PagoImpuestoModel p = new PagoImpuestoModel();
            try
            {
                var mapper = new MapperConfiguration(cfg => cfg.CreateMap<PagoImpuesto, PagoImpuestoModel>()).CreateMapper();
                p = mapper.Map<PagoImpuesto, PagoImpuestoModel>(entidad);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear PagoImpuesto | " + e.Message, TipoLog.LOG_INFO);
            }
            return p;
        }

        /// <summary>
        /// Mapear de Ienumerable a Model
        /// </summary>
        /// <param name="entidad"></param>
        /// <returns></returns>
        public static IEnumerable<PagoImpuestoModel> MapingIEnumerableEntitiesToModel(IEnumerable<PagoImpuesto> entidad)
        {
            IEnumerable<PagoImpuestoModel> p = null;
            try
            {
                var mapper = new MapperConfiguration(cfg => cfg.CreateMap<PagoImpuesto, PagoImpuestoModel>()).CreateMapper();
                // If mapping throws, p stays null. Callers of this method can therefore receive
                // null, unlike the single-item methods, which fall back to a new empty instance.
                p = mapper.Map<IEnumerable<PagoImpuestoModel>>(entidad);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear PagoImpuesto | " + e.Message, TipoLog.LOG_INFO);
            }
            return p;
        }
    }
}
