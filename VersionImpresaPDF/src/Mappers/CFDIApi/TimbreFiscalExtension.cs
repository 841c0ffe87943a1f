/*
 * Turns a parsed CFDI fiscal stamp into a Common.src.Entidades.TimbreFiscal entity or a
 * TimbreFiscalModel, and converts between those two with AutoMapper. Both the CFDI class and the
 * entity are named TimbreFiscal, so the CFDI type is written with its full namespace. The
 * hand-written overloads copy the same stamp fields, with only the entity overload adding
 * Procedencia, and return a partly filled object on error. The AutoMapper methods return null on
 * error.
 */
using System;
using System.Collections.Generic;
using Common.Loggin;
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Pago;

namespace VersionImpresaPDF.src.Mappers.CFDIApi
{
    public class TimbreFiscalExtension
    {
        /// <summary>
        /// Unlike the other CFDI mappers, no UUID parameter is taken: the UUID is read from the
        /// stamp itself.
        /// </summary>
        public static Common.src.Entidades.TimbreFiscal MapingCFDIToModel(CFDI.src.Complementos.TimbreFiscal.TimbreFiscal timbreFiscalCFDI,TipoProcedencia TipoProcedencia)
        {
            TimbreFiscal newTimbreFiscal = new TimbreFiscal();
            try
            {
                newTimbreFiscal.Version = timbreFiscalCFDI.getVersion();
                // getUUID() is dereferenced without a null check; if it returns null, Version is
                // already set but UUID and everything after it, Procedencia included, stay default
                // in the returned entity.
                newTimbreFiscal.UUID = timbreFiscalCFDI.getUUID().getUUIDMayusculas();
                newTimbreFiscal.FechaTimbrado = timbreFiscalCFDI.getFechaTimbrado();
                // An absent RFCProveedorCertificado or Leyenda becomes ""; the seals, version,
                // date and SAT certificate number are copied as returned, null included.
                newTimbreFiscal.RFCProveedorCertificado = timbreFiscalCFDI.getRFCProovedorCertificador() == null ? "" :  timbreFiscalCFDI.getRFCProovedorCertificador().getRFC();
                newTimbreFiscal.Leyenda = timbreFiscalCFDI.getLeyenda() == null ? "" : timbreFiscalCFDI.getLeyenda();
                newTimbreFiscal.SelloCFD = timbreFiscalCFDI.getSelloCFD();
                newTimbreFiscal.NumeroCertificadoSAT = timbreFiscalCFDI.getNumeroCertificadorSAT();
                newTimbreFiscal.SelloSAT = timbreFiscalCFDI.getSelloSAT();
                newTimbreFiscal.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear TimbreFiscal | " + ex.Message);
            }

            return newTimbreFiscal;
        }
        /// <summary>
        /// Model overload: identical copy without Procedencia, with the same log-and-return
        /// handling.
        /// </summary>
        public static TimbreFiscalModel MapingCFDIToModel(CFDI.src.Complementos.TimbreFiscal.TimbreFiscal timbreFiscalCFDI)
        {
            TimbreFiscalModel timbreFiscalModel = new TimbreFiscalModel();
            try
            {
                timbreFiscalModel.Version = timbreFiscalCFDI.getVersion();
                timbreFiscalModel.UUID = timbreFiscalCFDI.getUUID().getUUIDMayusculas();
                timbreFiscalModel.FechaTimbrado = timbreFiscalCFDI.getFechaTimbrado();
                timbreFiscalModel.RFCProveedorCertificado = timbreFiscalCFDI.getRFCProovedorCertificador() == null ? "" : timbreFiscalCFDI.getRFCProovedorCertificador().getRFC();
                timbreFiscalModel.Leyenda = timbreFiscalCFDI.getLeyenda()==null?"" : timbreFiscalCFDI.getLeyenda();
                timbreFiscalModel.SelloCFD = timbreFiscalCFDI.getSelloCFD();
                timbreFiscalModel.NumeroCertificadoSAT = timbreFiscalCFDI.getNumeroCertificadorSAT();
                timbreFiscalModel.SelloSAT = timbreFiscalCFDI.getSelloSAT();
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear TimbreFiscal | " + ex.Message);
            }

            return timbreFiscalModel;
        }
        public static TimbreFiscal MapingModelToEntities(TimbreFiscalModel timbreFiscalModel)
        {
            // Starts null, so a failed mapping returns null rather than an empty stamp.
            TimbreFiscal timbreFiscal = null;
            try
            {
                var config = new AutoMapper.MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<TimbreFiscalModel, TimbreFiscal>();
                });

                var mapper = config.CreateMapper();
                timbreFiscal =
                    mapper.Map<TimbreFiscalModel, TimbreFiscal>(timbreFiscalModel);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear TimbreFiscal | " + e.Message);
            }
            return timbreFiscal;
        }
        /// <summary>
        /// Reverse map, matched by property name; a failure likewise returns null.
        /// </summary>
        public static TimbreFiscalModel MapingEntitiesToModel(TimbreFiscal timbreFiscal)
        {
            TimbreFiscalModel timbreFiscalModel = null;
            try
            {
                var config = new AutoMapper.MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<TimbreFiscal, TimbreFiscalModel>();
                });

                var mapper = config.CreateMapper();
                timbreFiscalModel =
                    mapper.Map<TimbreFiscal,TimbreFiscalModel >(timbreFiscal);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear TimbreFiscal | " + e.Message);
            }
            return timbreFiscalModel;
        }
        public static IEnumerable<TimbreFiscalModel> MapingIEnumerableEntitiesToModel(IEnumerable<TimbreFiscal> timbreFiscal)
        {
            // Elements go through the single entity-to-model map; null is returned if mapping
            // fails.
            IEnumerable<TimbreFiscalModel> timbreFiscalModel = null;
            try
            {
                // As in the other methods, the configuration is rebuilt on every call, so no
                // cached mapper needs updating when a property is added.
                var config = new AutoMapper.MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<TimbreFiscal, TimbreFiscalModel>();
                });

                var mapper = config.CreateMapper();
                timbreFiscalModel =
                    mapper.Map<IEnumerable<TimbreFiscalModel>>(timbreFiscal);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear TimbreFiscal | " + e.Message);
            }
            return timbreFiscalModel;
        }
    }
}
