/*
 * Maps the employer node of a CFDI payroll complement to a storage entity or a plain model, and
 * maps between that model and the entity with AutoMapper. CURP and origin RFC come from optional
 * nested nodes read with null-conditional calls, so missing nodes do not abort the mapping. The
 * entity overload also stores the UUID, the origin code, the parent payroll key and the employer
 * row key. Each method catches and logs any exception, returning a default or partly filled
 * object, or null from the sequence mapper.
 */
using AccesoDatos.Entities.Nomina.Nomina12;
using AutoMapper;
using CFDI.src.Complementos.Nomina;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Nomina._1_2;
using System;
using System.Collections.Generic;
using PE = Common.src.Enum.ParseTipoProcedencia;
using Patron = AccesoDatos.Entities.Nomina.Nomina12.Patron;
using PatronCFDI = CFDI.src.Complementos.Nomina.Patron;

namespace VersionImpresaPDF.src.Mappers.CFDIApi.Nomina12
{
    public class PatronExtension
    {

        /// <summary>
        /// Argument order matches the other-payment mapper: uuid, payroll key, origin, employer
        /// key. Only the origin is not a string.
        /// </summary>
        public static Patron MapingCFDIToModel(PatronCFDI patronCFDI, String uuid, String IdGuidNomina, TipoProcedencia TipoProcedencia, String IdGuidPatron)
        {

            Patron patron= new Patron();

            try
            {

                // CURP and origin RFC are read through nested nodes; if either is missing, that
                // field is left null and the remaining fields, keys included, are still set.
                patron.Curp = patronCFDI.getCurp()?.getCurp();
                // The employer registration is read directly from the node, with no
                // null-conditional step.
                patron.RegistroPatronal = patronCFDI.getRegistroPatronal();
                patron.RFCPatronOrigen = patronCFDI.getRfcPatronOrigen()?.getRFC();
                // The origin enum is stored as the string code that
                // PE.parceTipoProcedenciaToStringnumero returns.
                patron.Procedencia = PE.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                patron.UUID = uuid;
                patron.IdGuidNomina = IdGuidNomina;
                patron.IdGuidPatron = IdGuidPatron;
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear los datos de Patron V12 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return patron;

        }

        /// <summary>
        /// Copies the employer fields without storage keys; a missing CURP or origin RFC node
        /// leaves only that field empty.
        /// </summary>
        public static PatronModel MapingCFDIToModel(PatronCFDI patronCFDI)
        {

            PatronModel patron = new PatronModel();

            try
            {

                patron.Curp = patronCFDI.getCurp()?.getCurp();
                patron.RegistroPatronal = patronCFDI.getRegistroPatronal();
                patron.RFCPatronOrigen = patronCFDI.getRfcPatronOrigen()?.getRFC();
            }
            catch (Exception ex)
            {

                LoggerService.LogError("Error en mapear los datos de Patron V12 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return patron;

        }




        #region Conversion Model -> Entities -> Model

        /// <summary>
        /// Builds a fresh AutoMapper configuration on each call and copies name-matched properties.
        /// If mapping throws, the caller gets the empty entity built above.
        /// </summary>
        public static Patron MapingModelToEntities(PatronModel model)
        {
            Patron nomina = new Patron();

            try
            {
                var config = new MapperConfiguration(cfg => {
                    cfg.CreateMap<PatronModel, Patron>();
                });

                IMapper iMapper = config.CreateMapper();

                nomina = iMapper.Map<PatronModel, Patron>(model);

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Patron | " + ex.Message, TipoLog.LOG_INFO);
            }

            return nomina;
        }

        /// <summary>
        /// Entity-to-model counterpart. A failure yields a new, empty model rather than null.
        /// </summary>
        public static PatronModel MapingEntitiesToModel(Patron entidad)
        {
            PatronModel nomina = new PatronModel();

            try
            {

                var config = new MapperConfiguration(cfg =>
                    {
                        cfg.CreateMap<Patron, PatronModel>();
                    });

                IMapper iMapper = config.CreateMapper();

                nomina = iMapper.Map<Patron, PatronModel>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Patron | " + ex.Message, TipoLog.LOG_INFO);
            }

            return nomina;
        }

        /// <summary>
        /// After a logged failure this returns null, not an empty sequence, so callers must test
        /// for null before iterating.
        /// </summary>
        public static IEnumerable<PatronModel> MapingIEnumerableEntitiesToModel(IEnumerable<Patron> entidad)
        {
            IEnumerable<PatronModel> facturaModel = null;
            
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<Patron, PatronModel>();
                });

                IMapper iMapper = config.CreateMapper();

                facturaModel = iMapper.Map<IEnumerable<PatronModel>>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Patron | " + ex.Message, TipoLog.LOG_INFO);
            }

            return facturaModel;
        }


        #endregion
    }
}
