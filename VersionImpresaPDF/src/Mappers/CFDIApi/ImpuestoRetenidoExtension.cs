/*
 * Converts withheld-tax lines between the CFDI library's Impuesto, the ImpuestosRetenidos entity
 * and its model. Only the tax type and amount come from the CFDI object. The entity overload also
 * stamps origin, UUID and a GUID supplied by the caller. Model and entity conversions use
 * AutoMapper configured inside each call. Every method logs and swallows exceptions, returning a
 * default-filled object or, for sequences, null.
 */
using Common.Loggin;
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Model;
using System;
using System.Collections.Generic;

namespace VersionImpresaPDF.src.Mappers.CFDIApi
{
    public class ImpuestoRetenidoExtension
    {
        /// <summary>
        /// Parameter order differs across the mappers here: this one takes uuid before the origin
        /// and the GUID last, while the concept mapper takes the GUID second and uuid last. Both
        /// are strings, so swapped arguments still compile. The GUID is stored as given, not
        /// generated.
        /// </summary>
        public static ImpuestosRetenidos MapingCFDIToModel(CFDI.src.Impuesto impuestoRetenidoCFDI, string uuid, TipoProcedencia TipoProcedencia, string IdGuidImpuesto)
        {
            var impuestoRetenido = new ImpuestosRetenidos();
            try
            {
                impuestoRetenido.Impuesto = impuestoRetenidoCFDI.getTipoImpuesto();
                impuestoRetenido.Importe = impuestoRetenidoCFDI.getImporte();
                impuestoRetenido.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                impuestoRetenido.UUID = uuid;
                impuestoRetenido.IdGuidImpuesto = IdGuidImpuesto;
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear ImpuestosRetenidos | " + ex.Message);
            }
            return impuestoRetenido;
        }

        /// <summary>
        /// Fills only Impuesto and Importe. A throwing getTipoImpuesto leaves both at their
        /// defaults.
        /// </summary>
        public static ImpuestosRetenidosModel MapingCFDIToModel(CFDI.src.Impuesto impuestoRetenidoCFDI)
        {

            var impuestoRetenido = new ImpuestosRetenidosModel();
            try
            {

                impuestoRetenido.Impuesto = impuestoRetenidoCFDI.getTipoImpuesto();
                impuestoRetenido.Importe = impuestoRetenidoCFDI.getImporte();
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear ImpuestosRetenidos | " + ex.Message);
            }
            return impuestoRetenido;
        }

        /// <summary>
        /// AutoMapper copies same-named members. On any exception, the empty entity created first
        /// is what returns.
        /// </summary>
        public static ImpuestosRetenidos MapingModelToEntities(ImpuestosRetenidosModel impuestoReteniodModel)
        {
            var impuestoReteniodo = new ImpuestosRetenidos();
            try
            {
                var mapper = new AutoMapper.MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<ImpuestosRetenidosModel, ImpuestosRetenidos>();
                }).CreateMapper();
                impuestoReteniodo = mapper.Map<ImpuestosRetenidosModel, ImpuestosRetenidos>(impuestoReteniodModel);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear ImpuestosRetenidos | " + ex.Message);
            }

            return impuestoReteniodo;
        }

        /// <summary>
        /// When the mapping throws, the blank model created first is returned.
        /// </summary>
        public static ImpuestosRetenidosModel MapingEntitiesToModel(ImpuestosRetenidos impuestoRetenido)
        {
            var impuestoModel = new ImpuestosRetenidosModel();
            try
            {
                var mapper = new AutoMapper.MapperConfiguration(cfg =>
                   { cfg.CreateMap<ImpuestosRetenidos, ImpuestosRetenidosModel>(); }).CreateMapper();
                impuestoModel = mapper.Map<ImpuestosRetenidos, ImpuestosRetenidosModel>(impuestoRetenido);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear ImpuestosRetenidos | " + ex.Message);
            }
            return impuestoModel;
        }

        /// <summary>
        /// Each element goes through the single ImpuestosRetenidos map registered here. A thrown
        /// exception leaves the result null.
        /// </summary>
        public static IEnumerable<ImpuestosRetenidosModel> MapingIEnumerableEntitiesToModel(IEnumerable<ImpuestosRetenidos> impuestoRetenido)
        {
            IEnumerable<ImpuestosRetenidosModel> impuestoModel = null;
            try
            {
                var mapper = new AutoMapper.MapperConfiguration(cfg =>
                 { cfg.CreateMap<ImpuestosRetenidos, ImpuestosRetenidosModel>(); }).CreateMapper();
                impuestoModel = mapper.Map<IEnumerable<ImpuestosRetenidosModel>>(impuestoRetenido);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear ImpuestosRetenidos | " + ex.Message);
            }
            return impuestoModel;
        }
    }
}
