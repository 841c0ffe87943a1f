/*
 * Maps transferred-tax data (CFDI.src.Impuesto) to a PagoImpuestoTrasladado entity or model, and
 * converts between the model and the entity. Unlike the withheld-tax mapper, it also copies the
 * factor type and the rate or quota, which it stores as text. The long CFDI overload adds the
 * UUID, the procedence string and the IdGuidPagoImpuesto link to the parent PagoImpuesto. The two
 * short conversions use a per-call AutoMapper configuration that matches members by name. Every
 * method swallows exceptions after logging them, so callers always get an object back, or null
 * from the collection method.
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
    public class PagoImpuestoTrasladadoExtension
    {

        /// <summary>
        /// Mapinear de CFDI a Entidad
        /// </summary>
        /// <param name="pagoImpuestoTrasladadoCFDI"></param>
        /// <returns></returns>
        public static PagoImpuestoTrasladado MapingCFDIToModel(CFDI.src.Impuesto pagoImpuestoTrasladadoCFDI, string uuid
                                                     , TipoProcedencia TipoProcedencia, string IdGuidPagoImpuesto)
        {
            // If pagoImpuestoTrasladadoCFDI is null, the first getter throws and the returned
            // entity has no tax data and no UUID or link GUID.
            PagoImpuestoTrasladado p = new PagoImpuestoTrasladado();
            try
            {
                p.Impuesto = pagoImpuestoTrasladadoCFDI.getTipoImpuesto();
                p.TipoFactor = pagoImpuestoTrasladadoCFDI.getTipoFactor();
                // The rate is converted to a string before being stored. Convert.ToString applies
                // the current culture to IConvertible values, so if the getter returns a number,
                // the decimal separator in TasaCouta can depend on the machine's regional
                // settings.
                p.TasaCouta = Convert.ToString(pagoImpuestoTrasladadoCFDI.getTasaCouta());
                p.Importe = pagoImpuestoTrasladadoCFDI.getImporte();
                // The same procedence string as the other payment mappers is stored here, so rows
                // from one document can be grouped by it together with UUID.
                p.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                p.UUID = uuid;
                // Setting this GUID last means an exception in any earlier getter leaves the row
                // without its link to the parent PagoImpuesto.
                p.IdGuidPagoImpuesto = IdGuidPagoImpuesto;
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear PagoImpuestoTrasladado | " + e.Message, TipoLog.LOG_INFO);
            }
            return p;
        }

        /// <summary>
        /// Mapinear de CFDI a Model
        /// </summary>
        /// <param name="pagoImpuestoTrasladadoCFDI"></param>
        /// <returns></returns>
        public static PagoImpuestoTrasladadoModel MapingCFDIToModel(CFDI.src.Impuesto pagoImpuestoTrasladadoCFDI)
        {
            PagoImpuestoTrasladadoModel p = new PagoImpuestoTrasladadoModel();
            try
            {
                p.Impuesto = pagoImpuestoTrasladadoCFDI.getTipoImpuesto();
                p.TipoFactor = pagoImpuestoTrasladadoCFDI.getTipoFactor();
                p.TasaCouta = Convert.ToString(pagoImpuestoTrasladadoCFDI.getTasaCouta());
                p.Importe = pagoImpuestoTrasladadoCFDI.getImporte();
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear PagoImpuestoTrasladado | " + e.Message, TipoLog.LOG_INFO);
            }
            return p;
        }

        /// <summary>
        /// Mapear del modelo a la entidad
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static PagoImpuestoTrasladado MapingModelToEntities(PagoImpuestoTrasladadoModel model)
        {
            PagoImpuestoTrasladado p = new PagoImpuestoTrasladado();
            try
            {
                // Because TasaCouta is already a string in the model, AutoMapper copies it as
                // text. Name matching applies, and unmatched entity members keep their defaults.
                var mapper = new MapperConfiguration(cfg => cfg.CreateMap<PagoImpuestoTrasladadoModel, PagoImpuestoTrasladado>()).CreateMapper();
                p = mapper.Map<PagoImpuestoTrasladadoModel, PagoImpuestoTrasladado>(model);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear PagoImpuestoTrasladado | " + e.Message, TipoLog.LOG_INFO);
            }
            return p;
        }

        /// <summary>
        /// Mapear del de la entidad al model
        /// </summary>
        /// <param name="entidad"></param>
        /// <returns></returns>
        public static PagoImpuestoTrasladadoModel MapingEntitiesToModel(PagoImpuestoTrasladado entidad)
        {
            PagoImpuestoTrasladadoModel p = new PagoImpuestoTrasladadoModel();
            try
            {
                var mapper = new MapperConfiguration(cfg => cfg.CreateMap<PagoImpuestoTrasladado, PagoImpuestoTrasladadoModel>()).CreateMapper();
                p = mapper.Map<PagoImpuestoTrasladado, PagoImpuestoTrasladadoModel>(entidad);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear PagoImpuestoTrasladado | " + e.Message, TipoLog.LOG_INFO);
            }
            return p;
        }

        /// <summary>
        /// Mapear de Ienumerable a Model
        /// </summary>
        /// <param name="entidad"></param>
        /// <returns></returns>
        public static IEnumerable<PagoImpuestoTrasladadoModel> MapingIEnumerableEntitiesToModel(IEnumerable<PagoImpuestoTrasladado> entidad)
        {
            IEnumerable<PagoImpuestoTrasladadoModel> p = null;
            try
            {
                var mapper = new MapperConfiguration(cfg => cfg.CreateMap<PagoImpuestoTrasladado, PagoImpuestoTrasladadoModel>()).CreateMapper();
                // On failure p remains null rather than an empty sequence, so callers need a null
                // check before enumerating.
                p = mapper.Map<IEnumerable<PagoImpuestoTrasladadoModel>>(entidad);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear PagoImpuestoTrasladado | " + e.Message, TipoLog.LOG_INFO);
            }
            return p;
        }
    }
}
