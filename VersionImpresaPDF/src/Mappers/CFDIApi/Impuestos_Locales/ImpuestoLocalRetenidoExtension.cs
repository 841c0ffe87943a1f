/*
 * Maps retained local-tax rows between the parsed CFDI tax item, the ImpuestosRetenidosLocales
 * entity and ImpuestoLocalRetenidoModel. The hand-written CFDI mapper fills the tax name, rate,
 * amount, origin and invoice UUID, and it links the row to a local-tax totals record through a
 * GUID. The other methods rely on AutoMapper, which copies properties with matching names.
 * Exceptions are caught and logged, and the method then returns its starting object: an empty
 * entity or model, or null from the sequence mapper.
 */
using AutoMapper;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Impuestos_locales;
using System;
using System.Collections.Generic;

namespace VersionImpresaPDF.src.Mappers.CFDIApi.Impuestos_Locales
{
    class ImpuestoLocalRetenidoExtension
    {
        /// <summary>
        /// IdGuidRelacionado is written to IdGuidImpuestoLocal, the same property that
        /// ImpuestoLocalExtension.MapingCFDIToModel fills. Passing the GUID given to that method
        /// therefore makes this retained row and its totals record share one key.
        /// </summary>
        public static Common.src.Entidades.ImpuestosLocales.ImpuestosRetenidosLocales MapingCFDIToModel(CFDI.src.Impuesto impuesto, TipoProcedencia TipoProcedencia, string uuid, string IdGuidRelacionado)
        {
            Common.src.Entidades.ImpuestosLocales.ImpuestosRetenidosLocales impuesto_local = new Common.src.Entidades.ImpuestosLocales.ImpuestosRetenidosLocales();
            try
            {
                impuesto_local.Impuesto = impuesto.getTipoImpuesto();
                // The rate is kept as the text that ToString produces, not as a number, so any
                // code that reads Tasa has to parse it back.
                impuesto_local.Tasa = impuesto.getTasaCouta().ToString();
                impuesto_local.Importe = impuesto.getImporte();
                impuesto_local.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                impuesto_local.UUID = uuid;
                impuesto_local.IdGuidImpuestoLocal = IdGuidRelacionado;
                
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Deduciones 1.1 | " + ex.Message, TipoLog.LOG_INFO);
            }
            // If any getter throws, the fields after it stay unset in the returned row. Those
            // include the UUID and the parent GUID.
            return impuesto_local;
        }
        public static Common.src.Entidades.ImpuestosLocales.ImpuestosRetenidosLocales MapingModelToEntities(ImpuestoLocalRetenidoModel deduccionesModel)
        {
            Common.src.Entidades.ImpuestosLocales.ImpuestosRetenidosLocales deducciones = new Common.src.Entidades.ImpuestosLocales.ImpuestosRetenidosLocales();
            try
            {

                // A fresh mapper configuration is built on each call, and properties are copied by
                // matching name.
                IMapper iMapper = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<ImpuestoLocalRetenidoModel, Common.src.Entidades.ImpuestosLocales.ImpuestosRetenidosLocales>();
                }).CreateMapper();

                deducciones = iMapper.Map<ImpuestoLocalRetenidoModel, Common.src.Entidades.ImpuestosLocales.ImpuestosRetenidosLocales>(deduccionesModel);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Deduciones 1.1 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return deducciones;
        }

        /// <summary>
        /// Mapping failure returns an empty model, so a caller cannot tell a failed map from a row
        /// that has no data.
        /// </summary>
        public static ImpuestoLocalRetenidoModel MapingEntitiesToModel(Common.src.Entidades.ImpuestosLocales.ImpuestosRetenidosLocales deducciones)
        {
            ImpuestoLocalRetenidoModel deduccionesModel = new ImpuestoLocalRetenidoModel();
            try
            {

                IMapper iMapper = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<Common.src.Entidades.ImpuestosLocales.ImpuestosRetenidosLocales, ImpuestoLocalRetenidoModel>();
                }).CreateMapper();

                deduccionesModel = iMapper.Map<Common.src.Entidades.ImpuestosLocales.ImpuestosRetenidosLocales, ImpuestoLocalRetenidoModel>(deducciones);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear ImpuestoLocalRetenido 1.1 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return deduccionesModel;
        }

        public static IEnumerable<ImpuestoLocalRetenidoModel> MapingIEnumerableEntitiesToModel(IEnumerable<Common.src.Entidades.ImpuestosLocales.ImpuestosRetenidosLocales> deducciones)
        {
            // This stays null on failure instead of becoming an empty sequence.
            IEnumerable<ImpuestoLocalRetenidoModel> deduccionesModel = null;
            try
            {

                IMapper iMapper = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<Common.src.Entidades.ImpuestosLocales.ImpuestosRetenidosLocales, ImpuestoLocalRetenidoModel>();
                }).CreateMapper();

                deduccionesModel = iMapper.Map<IEnumerable<ImpuestoLocalRetenidoModel>>(deducciones);

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear ImpuestoLocalRetenido 1.1 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return deduccionesModel;
        }
    }
}
