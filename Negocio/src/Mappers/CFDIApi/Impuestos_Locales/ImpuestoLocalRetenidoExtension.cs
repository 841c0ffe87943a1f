/*
 * Converts one retained local tax between the CFDI Impuesto object, the ImpuestosRetenidosLocales
 * entity and ImpuestoLocalRetenidoModel. The CFDI path copies the tax type, rate and amount by
 * hand, then tags the row with provenance, UUID and the GUID of the summary it belongs to. Model
 * and entity conversions go through an AutoMapper configuration created in each call. Errors are
 * logged and swallowed, so each method returns something: a default or partly filled object, or
 * null for the sequence.
 */
using AccesoDatos.Entities.Nomina.Nomina11;
using AutoMapper;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Impuestos_locales;
using System;
using System.Collections.Generic;

namespace Negocio.src.Mappers.CFDIApi.Impuestos_Locales
{
    public static class ImpuestoLocalRetenidoExtension
    {
        /// <summary>
        /// The transferred-tax mapper has the same name and parameter list, and neither is an
        /// extension method, so callers choose the kind of row by naming the class. If getImporte
        /// throws, the type and rate are kept and the tags stay unset.
        /// </summary>
        public static Common.src.Entidades.ImpuestosLocales.ImpuestosRetenidosLocales MapingCFDIToModel(CFDI.src.Impuesto impuesto,
           TipoProcedencia TipoProcedencia, String uuid, String IdGuidRelacionado)
        {
            Common.src.Entidades.ImpuestosLocales.ImpuestosRetenidosLocales impuestoLocal = new Common.src.Entidades.ImpuestosLocales.ImpuestosRetenidosLocales();
            try
            {
                impuestoLocal.Impuesto = impuesto.getTipoImpuesto();
                // The rate is stored as text, using whatever ToString produces for the value
                // getTasaCouta returns, not as a number.
                impuestoLocal.Tasa = impuesto.getTasaCouta().ToString();
                impuestoLocal.Importe = impuesto.getImporte();
                impuestoLocal.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                impuestoLocal.UUID = uuid;
                // IdGuidRelacionado is written into IdGuidImpuestoLocal, the same property
                // ImpuestoLocalExtension uses as a summary's own key. Passing that summary's GUID
                // here links the retained row to it.
                impuestoLocal.IdGuidImpuestoLocal = IdGuidRelacionado;
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Deduciones 1.1 | " + e.Message, TipoLog.LOG_INFO);
            }
            return impuestoLocal;
        }

        /// <summary>
        /// This is a name-matched AutoMapper copy. If it throws, the blank entity built first is
        /// returned, so a failure looks like an empty row.
        /// </summary>
        public static Common.src.Entidades.ImpuestosLocales.ImpuestosRetenidosLocales MapingModelToEntities(this ImpuestoLocalRetenidoModel deduccionesModel)
        {
            Common.src.Entidades.ImpuestosLocales.ImpuestosRetenidosLocales impuesto = new Common.src.Entidades.ImpuestosLocales.ImpuestosRetenidosLocales();
            try
            {
                var mapper = new MapperConfiguration(
                cfg => cfg.CreateMap<ImpuestoLocalRetenidoModel, Common.src.Entidades.ImpuestosLocales.ImpuestosRetenidosLocales>()
                ).CreateMapper();

                impuesto = mapper.Map<ImpuestoLocalRetenidoModel, Common.src.Entidades.ImpuestosLocales.ImpuestosRetenidosLocales>(deduccionesModel);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Deduciones 1.1 | " + e.Message, TipoLog.LOG_INFO);
            }

            return impuesto;
        }

        /// <summary>
        /// This works in the reverse direction. On failure it returns a new, empty
        /// ImpuestoLocalRetenidoModel, never null.
        /// </summary>
        public static ImpuestoLocalRetenidoModel MapingEntitiesToModel(this Common.src.Entidades.ImpuestosLocales.ImpuestosRetenidosLocales deducciones)
        {
            ImpuestoLocalRetenidoModel deduccionesModel = new ImpuestoLocalRetenidoModel();
            try
            {
                var mapper = new MapperConfiguration(
                cfg => cfg.CreateMap<Common.src.Entidades.ImpuestosLocales.ImpuestosRetenidosLocales, ImpuestoLocalRetenidoModel>()
                ).CreateMapper();

                deduccionesModel = mapper.Map<Common.src.Entidades.ImpuestosLocales.ImpuestosRetenidosLocales, ImpuestoLocalRetenidoModel>(deducciones);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear ImpuestoLocalRetenido 1.1 | " + e.Message, TipoLog.LOG_INFO);
            }

            return deduccionesModel;
        }

        /// <summary>
        /// AutoMapper expands the single element map to the whole sequence. The result stays null
        /// when mapping throws, unlike the single-item methods, which return empty objects.
        /// </summary>
        public static IEnumerable<ImpuestoLocalRetenidoModel> MapingIEnumerableEntitiesToModel(this IEnumerable<Common.src.Entidades.ImpuestosLocales.ImpuestosRetenidosLocales> deducciones)
        {
            IEnumerable<ImpuestoLocalRetenidoModel> deduccionesModel = null;
            try
            {
                var mapper = new MapperConfiguration(
                cfg => cfg.CreateMap<Common.src.Entidades.ImpuestosLocales.ImpuestosRetenidosLocales, ImpuestoLocalRetenidoModel>()
                ).CreateMapper();

                deduccionesModel = mapper.Map<IEnumerable<ImpuestoLocalRetenidoModel>>(deducciones);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear ImpuestoLocalRetenido 1.1 | " + e.Message, TipoLog.LOG_INFO);
            }

            return deduccionesModel;
        }
    }
}
