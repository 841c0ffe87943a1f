/*
 * Converts one transferred local tax between the CFDI Impuesto object, the
 * ImpuestosTrasladadosLocales entity and ImpuestoLocalTrasladadoModel. It mirrors the retained-tax
 * mapper field for field, but writes to the transferred entity and model types. The CFDI path
 * fills type, rate, amount, provenance, UUID and parent GUID by hand. The other paths rely on
 * AutoMapper name matching with a configuration built per call. Exceptions are logged and
 * swallowed: single-item methods then return default or partly filled objects, and the sequence
 * method returns null.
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
    public static class ImpuestoLocalTrasladadoExtension
    {
        /// <summary>
        /// Callers must qualify this with ImpuestoLocalTrasladadoExtension, because the retained
        /// version takes identical arguments. Assignments run in order, so if getTasaCouta throws,
        /// only Impuesto is set on the returned object.
        /// </summary>
        public static Common.src.Entidades.ImpuestosLocales.ImpuestosTrasladadosLocales MapingCFDIToModel(CFDI.src.Impuesto impuesto,
           TipoProcedencia TipoProcedencia, String uuid, String IdGuidRelacionado)
        {
            Common.src.Entidades.ImpuestosLocales.ImpuestosTrasladadosLocales impuestoLocal = new Common.src.Entidades.ImpuestosLocales.ImpuestosTrasladadosLocales();
            try
            {
                impuestoLocal.Impuesto = impuesto.getTipoImpuesto();
                // The rate becomes a string through ToString on the value getTasaCouta returns;
                // nothing here parses it back to a number.
                impuestoLocal.Tasa = impuesto.getTasaCouta().ToString();
                impuestoLocal.Importe = impuesto.getImporte();
                // Procedencia holds the text form from ParseTipoProcedencia, the same conversion
                // the other mappers use, so rows from every mapper share one encoding.
                impuestoLocal.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                impuestoLocal.UUID = uuid;
                // The caller's GUID lands in IdGuidImpuestoLocal, linking this row to the summary
                // whose own key has that value.
                impuestoLocal.IdGuidImpuestoLocal = IdGuidRelacionado;
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Deduciones 1.1 | " + e.Message, TipoLog.LOG_INFO);
            }
            return impuestoLocal;
        }

        /// <summary>
        /// Properties are copied only where names match on both types. On an exception, the freshly
        /// created empty entity is what callers receive.
        /// </summary>
        public static Common.src.Entidades.ImpuestosLocales.ImpuestosTrasladadosLocales MapingModelToEntities(this ImpuestoLocalTrasladadoModel deduccionesModel)
        {
            Common.src.Entidades.ImpuestosLocales.ImpuestosTrasladadosLocales impuesto = new Common.src.Entidades.ImpuestosLocales.ImpuestosTrasladadosLocales();
            try
            {
                var mapper = new MapperConfiguration(
                cfg => cfg.CreateMap<ImpuestoLocalTrasladadoModel, Common.src.Entidades.ImpuestosLocales.ImpuestosTrasladadosLocales>()
                ).CreateMapper();

                impuesto = mapper.Map<ImpuestoLocalTrasladadoModel, Common.src.Entidades.ImpuestosLocales.ImpuestosTrasladadosLocales>(deduccionesModel);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear ImpuestoLocalTrasladado 1.1 | " + e.Message, TipoLog.LOG_INFO);
            }

            return impuesto;
        }

        /// <summary>
        /// This is the reverse of the method above. Failure yields a blank model rather than null.
        /// </summary>
        public static ImpuestoLocalTrasladadoModel MapingEntitiesToModel(this Common.src.Entidades.ImpuestosLocales.ImpuestosTrasladadosLocales deducciones)
        {
            ImpuestoLocalTrasladadoModel deduccionesModel = new ImpuestoLocalTrasladadoModel();
            try
            {
                var mapper = new MapperConfiguration(
                cfg => cfg.CreateMap<Common.src.Entidades.ImpuestosLocales.ImpuestosTrasladadosLocales, ImpuestoLocalTrasladadoModel>()
                ).CreateMapper();

                deduccionesModel = mapper.Map<Common.src.Entidades.ImpuestosLocales.ImpuestosTrasladadosLocales, ImpuestoLocalTrasladadoModel>(deducciones);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear ImpuestoLocalTrasladado 1.1 | " + e.Message, TipoLog.LOG_INFO);
            }

            return deduccionesModel;
        }

        /// <summary>
        /// The result is null when mapping throws, so code that enumerates it needs a null check
        /// first.
        /// </summary>
        public static IEnumerable<ImpuestoLocalTrasladadoModel> MapingIEnumerableEntitiesToModel(this IEnumerable<Common.src.Entidades.ImpuestosLocales.ImpuestosTrasladadosLocales> deducciones)
        {
            IEnumerable<ImpuestoLocalTrasladadoModel> deduccionesModel = null;
            try
            {
                var mapper = new MapperConfiguration(
                cfg => cfg.CreateMap<Common.src.Entidades.ImpuestosLocales.ImpuestosTrasladadosLocales, ImpuestoLocalTrasladadoModel>()
                ).CreateMapper();

                deduccionesModel = mapper.Map<IEnumerable<ImpuestoLocalTrasladadoModel>>(deducciones);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear ImpuestoLocalTrasladado 1.1 | " + e.Message, TipoLog.LOG_INFO);
            }

            return deduccionesModel;
        }

    }
}
