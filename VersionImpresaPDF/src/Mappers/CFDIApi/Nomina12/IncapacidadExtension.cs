/*
 * Converts one incapacity node of a CFDI payroll complement into a storage entity or a plain
 * model, and maps between that model and the entity with AutoMapper, singly or as a sequence. Both
 * CFDI readers copy the same three fields. Only the entity overload also stamps the document UUID,
 * the payroll key and the origin code. Every method catches any exception, logs it and returns
 * anyway: single mappers return a new or partly filled object, and the sequence mapper returns
 * null.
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
using Incapacidad = AccesoDatos.Entities.Nomina.Nomina12.Incapacidad;
using IncapacidadCFDI = CFDI.src.Complementos.Nomina.Incapacidad;

namespace VersionImpresaPDF.src.Mappers.CFDIApi.Nomina12
{
    public class IncapacidadExtension
    {

        /// <summary>
        /// Fills the entity one getter at a time; the key arguments are copied as given, with no
        /// check. If a getter throws, fields set before it keep their values, and later ones,
        /// including UUID and IdGuidNomina, stay at their defaults. The object is still returned.
        /// </summary>
        public static Incapacidad MapingCFDIToModel(IncapacidadCFDI incapacidadCFDI, String uuid, TipoProcedencia TipoProcedencia, String IdGuidNomina)
        {

            Incapacidad incapacidad = new Incapacidad();

            try
            {

                // Convert.ToString turns the day count into text for the string field, so 3 is
                // stored as "3".
                incapacidad.DiasIncapacidad = Convert.ToString(incapacidadCFDI.getDiasIncapacidad());
                incapacidad.TipoIncapacidad = incapacidadCFDI.getTipoIncapacidad();
                incapacidad.ImporteMonetario = incapacidadCFDI.getImporteMonetario();
                // Procedencia stores the string that PE.parceTipoProcedenciaToStringnumero returns
                // for the origin enum, not the enum value itself.
                incapacidad.Procedencia = PE.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                incapacidad.UUID = uuid;
                incapacidad.IdGuidNomina = IdGuidNomina;
            }
            catch (Exception ex)
            {

                LoggerService.LogError("Error en mapear los datos de Incapacidad V12 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return incapacidad;

        }

        /// <summary>
        /// Copies the same three fields as the entity overload but leaves out the UUID, the origin
        /// and the parent key.
        /// </summary>
        public static IncapacidadModel MapingCFDIToModel(IncapacidadCFDI incapacidadCFDI)
        {

            IncapacidadModel incapacidad = new IncapacidadModel();

            try
            {

                incapacidad.DiasIncapacidad = Convert.ToString(incapacidadCFDI.getDiasIncapacidad());
                incapacidad.TipoIncapacidad = incapacidadCFDI.getTipoIncapacidad();
                incapacidad.ImporteMonetario = incapacidadCFDI.getImporteMonetario();
            }
            catch (Exception ex)
            {

                LoggerService.LogError("Error en mapear los datos de Incapacidad V12 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return incapacidad;

        }





        #region Conversion Model -> Entities -> Model

        /// <summary>
        /// Builds a new MapperConfiguration on every call and copies the properties whose names
        /// match. The default entity created above is returned only when configuration or mapping
        /// throws.
        /// </summary>
        public static Incapacidad MapingModelToEntities(IncapacidadModel model)
        {
            Incapacidad nomina = new Incapacidad();

            try
            {
                var config = new MapperConfiguration(cfg => {
                    cfg.CreateMap<IncapacidadModel, Incapacidad>();
                });

                IMapper iMapper = config.CreateMapper();

                nomina = iMapper.Map<IncapacidadModel, Incapacidad>(model);

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Incapacidad | " + ex.Message, TipoLog.LOG_INFO);
            }

            return nomina;
        }

        public static IncapacidadModel MapingEntitiesToModel(Incapacidad entidad)
        {
            IncapacidadModel nomina = new IncapacidadModel();

            try
            {

                var config = new MapperConfiguration(cfg =>
                    {
                        cfg.CreateMap<Incapacidad, IncapacidadModel>();
                    });

                IMapper iMapper = config.CreateMapper();

                nomina = iMapper.Map<Incapacidad, IncapacidadModel>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Incapacidad | " + ex.Message, TipoLog.LOG_INFO);
            }

            return nomina;
        }

        /// <summary>
        /// Unlike the single-item mappers, this one falls back to null. If configuration or mapping
        /// throws, it logs and returns null, so callers must check the result before they iterate.
        /// </summary>
        public static IEnumerable<IncapacidadModel> MapingIEnumerableEntitiesToModel(IEnumerable<Incapacidad> entidad)
        {
            IEnumerable<IncapacidadModel> facturaModel = null;
            
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<Incapacidad, IncapacidadModel>();
                });

                IMapper iMapper = config.CreateMapper();

                facturaModel = iMapper.Map<IEnumerable<IncapacidadModel>>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Incapacidad | " + ex.Message, TipoLog.LOG_INFO);
            }

            return facturaModel;
        }


        #endregion
    }
}
