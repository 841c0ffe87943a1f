/*
 * Converts "por cuenta de terceros" concept data between the parsed CFDI node, the stored
 * PorCuentaTercero entity and PorCuentaTerceroModel. Reading the CFDI node copies RFC, version and
 * name by hand. The entity/model conversions use an AutoMapper map built on each call. Each method
 * logs any exception through LoggerService and returns a default, partly filled or null object
 * instead of throwing.
 */
using AutoMapper;
using Common.Loggin;
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Model.ConceptoPorCuentaParte;
using System;
using System.Collections.Generic;

namespace Negocio.src.Mapping.CFDIApi
{
    public static class ConceptoPorCuentasTerceroExtension
    {
        /// <summary>
        /// Creates the entity from the CFDI node. It gets a fresh primary key from the supplied
        /// Guid and is linked to its concept and document through idConcepto and uuid.
        /// </summary>
        public static PorCuentaTercero MapingCFDIToModel(this CFDI.src.PorCuentadeTerceros porCuentadeTerceros,string idConcepto,string uuid, TipoProcedencia TipoProcedencia, Guid guid)
        {
            PorCuentaTercero porCuentaTercero = new PorCuentaTercero();

            try
            {
               
            // Guid.ToString() gives the lowercase hyphenated 36-character form, so a value like
            // "ab12cd34-..." is stored as "AB12CD34-...". Keys generated here therefore compare in
            // uppercase.
            porCuentaTercero.IdPorCuentaTercero = guid.ToString().ToUpper();
            porCuentaTercero.RFC = porCuentadeTerceros.getRFC();
            porCuentaTercero.Version = porCuentadeTerceros.getVersion();
            porCuentaTercero.Nombre = porCuentadeTerceros.getNombre();
            // Stores the procedence as its string code, matching how the other CFDI-to-entity
            // mappers record it.
            porCuentaTercero.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
            porCuentaTercero.IdGuidConcepto = idConcepto;
            porCuentaTercero.UUID = uuid;
            }
            catch (Exception ex)
            {

                LoggerService.LogError("Error en mapear el complemento servicios PorCuentaTercero | " + ex.Message, TipoLog.LOG_INFO);
            }

            return porCuentaTercero;
        }
       /// <summary>
       /// Model form with empty-string links. IdPorCuentaTercero and Procedencia are not set here,
       /// so they keep the model's defaults.
       /// </summary>
       public static PorCuentaTerceroModel MapingCFDIToModel(this CFDI.src.PorCuentadeTerceros InmuebleCFDI)
        {
            PorCuentaTerceroModel porCuentaTerceroModel = new PorCuentaTerceroModel();

            try
            {

            
            porCuentaTerceroModel.RFC = InmuebleCFDI.getRFC();
            porCuentaTerceroModel.Version = InmuebleCFDI.getVersion();
            porCuentaTerceroModel.Nombre = InmuebleCFDI.getNombre();
            porCuentaTerceroModel.IdGuidConcepto = "";
            porCuentaTerceroModel.UUID = "";

            }
            catch (Exception ex)
            {

                LoggerService.LogError("Error en mapear el complemento servicios PorCuentaTerceroModel | " + ex.Message, TipoLog.LOG_INFO);
            }
            return porCuentaTerceroModel;
        }

        /// <summary>
        /// If AutoMapper throws, the empty PorCuentaTercero created above is returned in place of
        /// null.
        /// </summary>
        public static PorCuentaTercero MapingModelToEntities(this PorCuentaTerceroModel model)
        {
            PorCuentaTercero PorCuentaDeTerceros = new PorCuentaTercero();

            try
            {
                // Maps by matching property names only; a property present on just one side is
                // left at its default.
                var config =
                    new MapperConfiguration(cfg => cfg.CreateMap<PorCuentaTerceroModel, PorCuentaTercero>());
                var mapper = config.CreateMapper();
                PorCuentaDeTerceros = mapper.Map<PorCuentaTerceroModel, PorCuentaTercero>(model);

            }
            catch (Exception ex)
            {

                LoggerService.LogError("Error en mapear el complemento servicios PorCuentaTerceroModel | " + ex.Message, TipoLog.LOG_INFO);
            }

            return PorCuentaDeTerceros;
        }

        /// <summary>
        /// A failure leaves the result null. The sequence is produced inside the try, so errors
        /// while mapping any element are logged here too.
        /// </summary>
        public static IEnumerable<PorCuentaTerceroModel> MapingIEnumerableEntitiesToModel(this IEnumerable<PorCuentaTercero> entidad)
        {
            IEnumerable<PorCuentaTerceroModel> inmuebleModelo = null;

            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<PorCuentaTercero, PorCuentaTerceroModel>());
                var mapper = config.CreateMapper();
                inmuebleModelo = mapper.Map<IEnumerable<PorCuentaTerceroModel>>(entidad);

            }
            catch (Exception ex)
            {

                LoggerService.LogError("Error en mapear el complemento servicios PorCuentaTerceroModel | " + ex.Message, TipoLog.LOG_INFO);
            }
            return inmuebleModelo;

        }

        /// <summary>
        /// Starts from null, so a failed map gives null, while MapingModelToEntities gives an empty
        /// entity.
        /// </summary>
        public static PorCuentaTerceroModel MapingEntitiesToModel(this PorCuentaTercero inmueble)
        {

            PorCuentaTerceroModel inmuebleModelo = null;

            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<PorCuentaTercero, PorCuentaTerceroModel>());
                var mapper = config.CreateMapper();
                inmuebleModelo = mapper.Map<PorCuentaTercero, PorCuentaTerceroModel>(inmueble);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear el complemento servicios PorCuentaTerceroModel | " + ex.Message, TipoLog.LOG_INFO);
            }
            return inmuebleModelo;

        }
    }
}
