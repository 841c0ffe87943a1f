/*
 * Converts the employer (Patron) node of the Nomina12 complement between three shapes: the parsed
 * CFDI object, PatronModel and the AccesoDatos Patron entity. The conversions from the CFDI object
 * copy fields by hand. The model-to-entity and entity-to-model conversions let AutoMapper match
 * properties by name, using a configuration built inside each call, so the methods share no state.
 * Each method catches any exception, logs it and returns what it has built so far: a partly filled
 * object, or null from the list form.
 */
using AccesoDatos.Entities.Nomina.Nomina12;
using AutoMapper;
using CFDI.src.Complementos.Nomina;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Nomina._1_2;
using System;
using System.Collections.Generic;

namespace Negocio.src.Mappers.CFDIApi.Nomina12
{
    public static class PatronExtension
    {
        /// <summary>
        /// Builds the stored entity from a parsed CFDI employer node. It also adds what the model
        /// overload below leaves out: the origin code, the receipt UUID, and the IdGuidNomina and
        /// IdGuidPatron keys the caller passes in.
        /// </summary>
        public static AccesoDatos.Entities.Nomina.Nomina12.Patron MapingCFDIToModel(this CFDI.src.Complementos.Nomina.Patron patronCFDI, string uuid, string IdGuidNomina, TipoProcedencia TipoProcedencia, string IdGuidPatron)
        {
            AccesoDatos.Entities.Nomina.Nomina12.Patron entidadTemp = new AccesoDatos.Entities.Nomina.Nomina12.Patron();
            try
            {
                // If the receipt has no CURP or no source RFC, that field is left null
                // and the rest of the fields are still filled.
                entidadTemp.Curp = patronCFDI.getCurp() != null ? patronCFDI.getCurp().getCurp() : null;
                // RegistroPatronal is read straight off the node, while Curp and RFCPatronOrigen
                // are unwrapped from nested objects.
                entidadTemp.RegistroPatronal = patronCFDI.getRegistroPatronal();
                entidadTemp.RFCPatronOrigen = patronCFDI.getRfcPatronOrigen() != null ? patronCFDI.getRfcPatronOrigen().getRFC() : null;
                // Procedencia stores the value ParseTipoProcedencia converts the enum into, not
                // the enum itself.
                entidadTemp.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                // The UUID and keys are assigned last, so if any getter above throws, control
                // jumps to the catch and the entity comes back with no UUID, IdGuidNomina or
                // IdGuidPatron.
                entidadTemp.UUID = uuid;
                entidadTemp.IdGuidNomina = IdGuidNomina;
                entidadTemp.IdGuidPatron = IdGuidPatron;
            }
            catch (Exception ex)
            {
                // The exception is only logged; the caller still receives the partly filled
                // entity.
                LoggerService.LogError("Error en mapear los datos de Patron V12 | " + ex.Message, TipoLog.LOG_INFO);
            }
            return entidadTemp;
        }

        /// <summary>
        /// Model overload: copies the same three CFDI fields with the same null guards, but sets no
        /// UUID, keys or Procedencia.
        /// </summary>
        public static PatronModel MapingCFDIToModel(this CFDI.src.Complementos.Nomina.Patron patronCFDI)
        {
            PatronModel modelTemp = new PatronModel();
            try
            {
                modelTemp.Curp = patronCFDI.getCurp() != null ? patronCFDI.getCurp().getCurp() : null;
                modelTemp.RegistroPatronal = patronCFDI.getRegistroPatronal();
                modelTemp.RFCPatronOrigen = patronCFDI.getRfcPatronOrigen() != null ? patronCFDI.getRfcPatronOrigen().getRFC() : null;
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear los datos de Patron V12 | " + ex.Message, TipoLog.LOG_INFO);
            }
            return modelTemp;
        }
        
        public static AccesoDatos.Entities.Nomina.Nomina12.Patron MapingModelToEntities(this PatronModel model)
        {
            AccesoDatos.Entities.Nomina.Nomina12.Patron entidadTemp = new AccesoDatos.Entities.Nomina.Nomina12.Patron();
            try
            {
                // A new MapperConfiguration is built on each call. With no member rules, CreateMap
                // copies only properties whose names match, and destination members with no
                // matching source keep their defaults.
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<PatronModel, AccesoDatos.Entities.Nomina.Nomina12.Patron>();
                });
                var mapper = config.CreateMapper();
                // If mapping throws, the empty entity created above is returned instead of null.
                entidadTemp = mapper.Map<PatronModel, AccesoDatos.Entities.Nomina.Nomina12.Patron>(model);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Patron | " + ex.Message, TipoLog.LOG_INFO);
            }
            return entidadTemp;
        }

        public static PatronModel MapingEntitiesToModel(this AccesoDatos.Entities.Nomina.Nomina12.Patron entidad)
        {
            PatronModel modelTemp = new PatronModel();
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<AccesoDatos.Entities.Nomina.Nomina12.Patron, PatronModel>();
                });
                var mapper = config.CreateMapper();
                modelTemp = mapper.Map<AccesoDatos.Entities.Nomina.Nomina12.Patron, PatronModel>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Patron | " + ex.Message, TipoLog.LOG_INFO);
            }
            return modelTemp;
        }

        public static IEnumerable<PatronModel> MapingIEnumerableEntitiesToModel(this IEnumerable<AccesoDatos.Entities.Nomina.Nomina12.Patron> entidad)
        {
            // Starts as null, so a failure while mapping the sequence returns null, not an empty
            // list.
            IEnumerable<PatronModel> modelTemp = null;
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<AccesoDatos.Entities.Nomina.Nomina12.Patron, PatronModel>();
                });
                var mapper = config.CreateMapper();
                modelTemp = mapper.Map<IEnumerable<PatronModel>>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Patron | " + ex.Message, TipoLog.LOG_INFO);
            }
            return modelTemp;
        }
    }
}
