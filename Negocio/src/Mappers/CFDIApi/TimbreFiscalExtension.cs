/*
 * Maps the fiscal stamp complement of a CFDI between the parsed TimbreFiscal, the TimbreFiscal
 * entity and TimbreFiscalModel. The CFDI overloads copy the version, UUID, stamping date,
 * certifier RFC, legend, both seals and the SAT certificate number. Only the certifier RFC and the
 * legend get empty-string defaults. The entity overload also adds provenance and the receipt key.
 * Entity/model conversions use a per-call AutoMapper configuration. Every method logs and swallows
 * exceptions, and the AutoMapper ones return null on failure.
 */
using AutoMapper;
using Common.Loggin;
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Negocio.src.Mappers.CFDIApi
{
    public static class TimbreFiscalExtension
    {

        /// <summary>
        /// Takes no uuid parameter, because the stamp carries its own: the entity's UUID is read
        /// from the stamp itself, and idGuidComprobante links it to the receipt.
        /// </summary>
        public static TimbreFiscal MapingCFDIToModel(this CFDI.src.Complementos.TimbreFiscal.TimbreFiscal timbreFiscalCFDI, TipoProcedencia TipoProcedencia, string idGuidComprobante)
        {
            TimbreFiscal TimbreFiscalNeg = new TimbreFiscal();
            try
            {
                TimbreFiscalNeg.Version = timbreFiscalCFDI.getVersion();
                // getUUID() is dereferenced without a null check. If it throws, only Version has
                // been set, and every later field stays unset.
                TimbreFiscalNeg.UUID = timbreFiscalCFDI.getUUID().getUUIDMayusculas();
                TimbreFiscalNeg.FechaTimbrado = timbreFiscalCFDI.getFechaTimbrado();
                // The certifier RFC and the legend are the only optional values here: a null
                // becomes "", and for the RFC the nested getRFC() is reached only when the wrapper
                // exists.
                TimbreFiscalNeg.RFCProveedorCertificado = timbreFiscalCFDI.getRFCProovedorCertificador() == null ? "" : timbreFiscalCFDI.getRFCProovedorCertificador().getRFC();
                TimbreFiscalNeg.Leyenda = timbreFiscalCFDI.getLeyenda() == null ? "" : timbreFiscalCFDI.getLeyenda();
                // The seals and certificate number are copied as returned, so a null value stays
                // null in the entity.
                TimbreFiscalNeg.SelloCFD = timbreFiscalCFDI.getSelloCFD();
                TimbreFiscalNeg.NumeroCertificadoSAT = timbreFiscalCFDI.getNumeroCertificadorSAT();
                TimbreFiscalNeg.SelloSAT = timbreFiscalCFDI.getSelloSAT();
                TimbreFiscalNeg.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                TimbreFiscalNeg.IdGuidComprobante = idGuidComprobante;
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear TimbreFiscal | " + e.Message);
            }
            return TimbreFiscalNeg;
        }
        /// <summary>
        /// Same field copy as above without provenance or receipt key, giving a model that is not
        /// tied to a stored receipt.
        /// </summary>
        public static TimbreFiscalModel MapingCFDIToModel(this CFDI.src.Complementos.TimbreFiscal.TimbreFiscal timbreFiscalCFDI)
        {
            TimbreFiscalModel TimbreFiscalMod = new TimbreFiscalModel();
            try
            {
                TimbreFiscalMod.Version = timbreFiscalCFDI.getVersion();
                TimbreFiscalMod.UUID = timbreFiscalCFDI.getUUID().getUUIDMayusculas();
                TimbreFiscalMod.FechaTimbrado = timbreFiscalCFDI.getFechaTimbrado();
                TimbreFiscalMod.RFCProveedorCertificado = timbreFiscalCFDI.getRFCProovedorCertificador() == null ? "" : timbreFiscalCFDI.getRFCProovedorCertificador().getRFC();
                TimbreFiscalMod.Leyenda = timbreFiscalCFDI.getLeyenda() == null ? "" : timbreFiscalCFDI.getLeyenda();
                TimbreFiscalMod.SelloCFD = timbreFiscalCFDI.getSelloCFD();
                TimbreFiscalMod.NumeroCertificadoSAT = timbreFiscalCFDI.getNumeroCertificadorSAT();
                TimbreFiscalMod.SelloSAT = timbreFiscalCFDI.getSelloSAT();
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear TimbreFiscal | " + e.Message);
            }
            return TimbreFiscalMod;
        }

        /// <summary>
        /// Starts as null: a failure or a null model both return null.
        /// </summary>
        public static TimbreFiscal MapingModelToEntities(this TimbreFiscalModel timbreFiscalModel)
        {
            TimbreFiscal tfiscal = null;
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<TimbreFiscalModel, TimbreFiscal>();
                });

                IMapper maptfiscal = config.CreateMapper();
                tfiscal = maptfiscal.Map<TimbreFiscalModel, TimbreFiscal>(timbreFiscalModel);
               
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear TimbreFiscal | " + e.Message);
            }
            return tfiscal;
        }

        /// <summary>
        /// Property names must match between TimbreFiscal and TimbreFiscalModel for values to carry
        /// over, since only the default map is configured.
        /// </summary>
        public static TimbreFiscalModel MapingEntitiesToModel(this TimbreFiscal timbreFiscal)
        {
            TimbreFiscalModel timbreFiscalModel = null;
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<TimbreFiscal, TimbreFiscalModel>();
                });

                IMapper maptfiscal = config.CreateMapper();
                timbreFiscalModel = maptfiscal.Map<TimbreFiscal, TimbreFiscalModel>(timbreFiscal);
                
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear TimbreFiscal | " + e.Message);
            }
            return timbreFiscalModel;
        }

        public static IEnumerable<TimbreFiscalModel> MapingIEnumerableEntitiesToModel(this IEnumerable<TimbreFiscal> timbreFiscal)
        {
            IEnumerable<TimbreFiscalModel> timbreFiscalModel = null;
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<TimbreFiscal, TimbreFiscalModel>();
                });

                IMapper maptfiscal = config.CreateMapper();
                // Each element goes through the single TimbreFiscal map. If this throws, null is
                // returned.
                timbreFiscalModel = maptfiscal.Map<IEnumerable<TimbreFiscalModel>>(timbreFiscal);
                if (timbreFiscal != null)
                {
                    timbreFiscal.ToList().Clear();
                    timbreFiscal = null;
                }
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear TimbreFiscal | " + e.Message);
            }
            return timbreFiscalModel;
        }
    }
}
