/*
 * Converts third-party account data between three shapes: the parsed CFDI node, the stored
 * ACuentaTerceros entity and the ACuentaTercerosModel. The methods that read the CFDI node copy
 * the RFC, name, fiscal regime and fiscal address by hand. The entity/model conversions build an
 * AutoMapper map on each call and copy properties that share a name. Every method catches any
 * exception, logs it through LoggerService and still returns. Depending on the method, the caller
 * then gets a partly filled object, an empty object or null rather than an exception.
 */
using AutoMapper;
using Common.Loggin;
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Model;
using System;
using System.Collections.Generic;

namespace Negocio.src.Mapping.CFDIApi
{
    public static class ACuentaTercerosExtension
    {
        /// <summary>
        /// Builds the entity form of the node and tags it with the owning concept id, the document
        /// UUID and the procedence code, so the row can be joined back to its concept and document.
        /// If a getter throws partway, the fields already copied stay set and the rest keep their
        /// defaults.
        /// </summary>
        public static ACuentaTerceros MapingCFDIToModel(this CFDI.src.ACuentaTercerosCFDI porCuentadeTerceros, string idConcepto, string uuid, TipoProcedencia TipoProcedencia, Guid guid)
        {
            ACuentaTerceros model = new ACuentaTerceros();

            try
            {

            
            model.RfcACuentaTerceros = porCuentadeTerceros.getRfcACuentaTerceros();
            model.DomicilioFiscalACuentaTerceros = porCuentadeTerceros.getDomicilioFiscalACuentaTerceros();
            model.NombreACuentaTerceros = porCuentadeTerceros.getNombreACuentaTerceros();
            model.RegimenFiscalACuentaTerceros = porCuentadeTerceros.getRegimenFiscalACuentaTerceros();
            // The enum is stored as the string code returned by
            // parceTipoProcedenciaToStringnumero, not as the enum value itself.
            model.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
           model.IdGuidConcepto = idConcepto;
            model.UUID = uuid;

        }
            catch (Exception ex)
            {

                LoggerService.LogError("Error en mapear el complemento servicios ACuentaTercero | " + ex.Message, TipoLog.LOG_INFO);
            }

        return model;
        }
        /// <summary>
        /// Builds the model form with no linkage. IdGuidConcepto and UUID are set to empty strings
        /// rather than left null, so the caller can fill them in later.
        /// </summary>
        public static ACuentaTercerosModel MapingCFDIToModel(this CFDI.src.ACuentaTercerosCFDI InmuebleCFDI)
        {
            ACuentaTercerosModel model = new ACuentaTercerosModel();

            try
            {

           
            model.RfcACuentaTerceros = InmuebleCFDI.getRfcACuentaTerceros();
            model.NombreACuentaTerceros = InmuebleCFDI.getNombreACuentaTerceros();
            model.RegimenFiscalACuentaTerceros = InmuebleCFDI.getRegimenFiscalACuentaTerceros();
            model.DomicilioFiscalACuentaTerceros = InmuebleCFDI.getDomicilioFiscalACuentaTerceros();
            model.IdGuidConcepto = "";
            model.UUID = "";

            }
            catch (Exception ex)
            {

                LoggerService.LogError("Error en mapear el complemento servicios ACuentaTerceroModel | " + ex.Message, TipoLog.LOG_INFO);
            }
            return model;
        }

        /// <summary>
        /// On failure this returns the empty entity created above, not null, so a mapping error
        /// looks like a row with default fields.
        /// </summary>
        public static ACuentaTerceros MapingModelToEntities(this ACuentaTercerosModel model)
        {
            ACuentaTerceros PorCuentaDeTerceros = new ACuentaTerceros();

            try
            {
                // A new configuration and mapper are built on every call. Nothing is cached
                // between calls, and a configuration error surfaces as an exception that the catch
                // below absorbs.
                var config =
                    new MapperConfiguration(cfg => cfg.CreateMap<ACuentaTercerosModel, ACuentaTerceros>());
                var mapper = config.CreateMapper();
                PorCuentaDeTerceros = mapper.Map<ACuentaTercerosModel, ACuentaTerceros>(model);

            }
            catch (Exception ex)
            {

                LoggerService.LogError("Error en mapear el complemento servicios PorCuentaTerceroModel | " + ex.Message, TipoLog.LOG_INFO);
            }

            return PorCuentaDeTerceros;
        }

        /// <summary>
        /// Returns null when mapping fails, so callers must check the result before enumerating it.
        /// </summary>
        public static IEnumerable<ACuentaTercerosModel> MapingIEnumerableEntitiesToModel(this IEnumerable<ACuentaTerceros> entidad)
        {
            IEnumerable<ACuentaTercerosModel> inmuebleModelo = null;

            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<ACuentaTerceros, ACuentaTercerosModel>());
                var mapper = config.CreateMapper();
                inmuebleModelo = mapper.Map<IEnumerable<ACuentaTercerosModel>>(entidad);

            }
            catch (Exception ex)
            {

                LoggerService.LogError("Error en mapear el complemento servicios ACuentaTerceroModel | " + ex.Message, TipoLog.LOG_INFO);
            }
            return inmuebleModelo;

        }

        /// <summary>
        /// Unlike MapingModelToEntities, this starts from null, so a failed map returns null rather
        /// than an empty model.
        /// </summary>
        public static ACuentaTercerosModel MapingEntitiesToModel(this ACuentaTerceros inmueble)
        {

            ACuentaTercerosModel inmuebleModelo = null;

            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<ACuentaTerceros, ACuentaTercerosModel>());
                var mapper = config.CreateMapper();
                inmuebleModelo = mapper.Map<ACuentaTerceros, ACuentaTercerosModel>(inmueble);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear el complemento servicios ACuentaTerceroModel | " + ex.Message, TipoLog.LOG_INFO);
            }
            return inmuebleModelo;

        }
    }
}
