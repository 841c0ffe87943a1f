/*
 * Static helpers that convert a local transferred tax between a CFDI Impuesto object, the
 * ImpuestosTrasladadosLocales entity and ImpuestoLocalTrasladadoModel. The CFDI conversion copies
 * fields by hand, while the entity and model conversions use AutoMapper with a configuration built
 * anew on each call. Every method catches any exception, logs it and still returns a result: a
 * freshly built object for the single-item methods and null for the collection method.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Entidades.ImpuestosLocales;
using Common.src.Model.Impuestos_locales;
using CFDI.src;
using AutoMapper;
using System.Collections.Generic;

namespace VersionImpresaPDF.src.Mappers.CFDIApi.Impuestos_Locales
{
    class ImpuestoLocalTrasladadoExtension
    {
        /// <summary>
        /// If one of the getters throws, the fields assigned before it stay set and the rest keep
        /// their defaults. For example, a failure in getImporte returns an object that has Impuesto
        /// and Tasa filled and no UUID.
        /// </summary>
        public static ImpuestosTrasladadosLocales MapingCFDIToModel(Impuesto impuesto, TipoProcedencia TipoProcedencia, string uuid, string IdGuidRelacionado)
        {
            ImpuestosTrasladadosLocales ImpuestosTrasladadosLocales = new ImpuestosTrasladadosLocales();

            try
            {

                ImpuestosTrasladadosLocales.Impuesto = impuesto.getTipoImpuesto();
                // The rate is stored as text, formatted by ToString under the current culture.
                ImpuestosTrasladadosLocales.Tasa = impuesto.getTasaCouta().ToString();
                ImpuestosTrasladadosLocales.Importe = impuesto.getImporte();
                // The origin enum is stored as a numeric string rather than as the enum value.
                ImpuestosTrasladadosLocales.Procedencia = Common.src.Enum.ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                ImpuestosTrasladadosLocales.UUID = uuid;
                ImpuestosTrasladadosLocales.IdGuidImpuestoLocal = IdGuidRelacionado;

            }
            catch (System.Exception e)
            {
                LoggerService.LogError("Error en mapear Deduciones 1.1 | " + e.Message, TipoLog.LOG_INFO);
            }

            return ImpuestosTrasladadosLocales;
        }

        public static ImpuestosTrasladadosLocales MapingModelToEntities(ImpuestoLocalTrasladadoModel deduccionesModel)
        {
            ImpuestosTrasladadosLocales ImpuestosTrasladadosLocales = new ImpuestosTrasladadosLocales();

            try
            {

                // Only a map between these two types is registered, so properties are copied by
                // matching names.
                var mapper = new MapperConfiguration(cfg => {
                    cfg.CreateMap<ImpuestoLocalTrasladadoModel, ImpuestosTrasladadosLocales>();
                }).CreateMapper();

                ImpuestosTrasladadosLocales = mapper.Map<ImpuestoLocalTrasladadoModel, ImpuestosTrasladadosLocales>(deduccionesModel);


            }
            catch (System.Exception e)
            {
                LoggerService.LogError("Error en mapear ImpuestoLocalTrasladado 1.1 | " + e.Message, TipoLog.LOG_INFO);
            }

            return ImpuestosTrasladadosLocales;
        }

        public static ImpuestoLocalTrasladadoModel MapingEntitiesToModel(ImpuestosTrasladadosLocales deducciones)
        {
            ImpuestoLocalTrasladadoModel DeduccionVeiculoModel = new ImpuestoLocalTrasladadoModel();

            try
            {

                // This registers the reverse map of the one in MapingModelToEntities, from entity
                // to model.
                var mapper = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<ImpuestosTrasladadosLocales, ImpuestoLocalTrasladadoModel>();
                }).CreateMapper();

                DeduccionVeiculoModel = mapper.Map<ImpuestosTrasladadosLocales, ImpuestoLocalTrasladadoModel>(deducciones);


            }
            catch (System.Exception e)
            {
                LoggerService.LogError("Error en mapear ImpuestoLocalTrasladado 1.1 | " + e.Message, TipoLog.LOG_INFO);
            }

            return DeduccionVeiculoModel;
        }

        public static IEnumerable<ImpuestoLocalTrasladadoModel> MapingIEnumerableEntitiesToModel(IEnumerable<ImpuestosTrasladadosLocales> deducciones)
        {
            IEnumerable<ImpuestoLocalTrasladadoModel> ImpuestoLocalTrasladadoModel = null;

            try
            {

                var mapper = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<ImpuestosTrasladadosLocales, ImpuestoLocalTrasladadoModel>();
                }).CreateMapper();

                // AutoMapper maps the collection element by element, using the entity-to-model map
                // registered above.
                ImpuestoLocalTrasladadoModel = mapper.Map<IEnumerable<ImpuestoLocalTrasladadoModel>>(deducciones);
            }
            catch (System.Exception e)
            {
                LoggerService.LogError("Error en mapear ImpuestoLocalTrasladado 1.1 | " + e.Message, TipoLog.LOG_INFO);
            }

            // This stays null when mapping fails, so callers get null rather than an empty
            // sequence.
            return ImpuestoLocalTrasladadoModel;
        }
    }
}
