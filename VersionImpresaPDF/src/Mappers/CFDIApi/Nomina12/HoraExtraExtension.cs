/*
 * Converts an overtime entry of a 1.2 payroll perception between the CFDI HoraExtra object,
 * HorasExtraModel and the HorasExtra database entity. Each entry carries days, hour type and
 * amount paid, and the days value is stored as text. The CFDI-to-entity overload also records the
 * caller's UUID, origin code and perception id. The model and entity directions use AutoMapper
 * with a map created on every call, and each method catches and logs exceptions, returning a value
 * or null.
 */
using System;
using System.Collections.Generic;

namespace VersionImpresaPDF.src.Mappers.CFDIApi.Nomina12
{
    /// <summary>
    /// Only static methods and no fields, so calls share no state.
    /// </summary>
    public class HoraExtraExtension
    {
        /// <summary>
        /// Mapea una clase externa de tipo Hora Extra de la api al modelo para guardar en base de datos
        /// </summary>
        /// <param name="horaExtraCFDI"></param>
        /// <returns></returns>
        public static AccesoDatos.Entities.Nomina.Nomina12.HorasExtra MapingCFDIToModel(CFDI.src.Complementos.Nomina.HoraExtra horaExtraCFDI,
            String uuid, Common.src.Enum.TipoProcedencia TipoProcedencia, String IdGuidPercepcion)
        {
            // Allocated before the try so that the method returns an object even if a getter
            // throws. Fields assigned before the failure keep their values.
            AccesoDatos.Entities.Nomina.Nomina12.HorasExtra horaExtra = new AccesoDatos.Entities.Nomina.Nomina12.HorasExtra();
            try
            {
                // Dia is a text field, so the days count from getDias() is converted with
                // Convert.ToString.
                horaExtra.Dia = Convert.ToString(horaExtraCFDI.getDias());
                horaExtra.TipoHora = horaExtraCFDI.getTipoHoras();
                horaExtra.ImportePagado = horaExtraCFDI.getImportePagado();
                // The origin text, the UUID and IdGuidPercepcion come from the caller.
                // IdGuidPercepcion attaches the entry to the perception it belongs to.
                horaExtra.Procedencia = Common.src.Enum.ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                horaExtra.UUID = uuid;
                horaExtra.IdGuidPercepcion = IdGuidPercepcion;
            }
            catch (Exception ex)
            {
                // Only the message is logged. The partly or fully filled entity is returned below.
                Common.Loggin.LoggerService.LogError("Error en mapear los datos de HorasExtra V12 | " + ex.Message);
            }
            return horaExtra;
        }

        /// <summary>
        /// Mapea un CFDI e un Model
        /// </summary>
        /// <param name="horaExtraCFDI"></param>
        /// <returns></returns>
        public static Common.src.Model.Nomina._1_2.HorasExtraModel MapingCFDIToModel(CFDI.src.Complementos.Nomina.HoraExtra horaExtraCFDI)
        {
            // Same three CFDI fields as the entity overload, with no UUID, origin or perception id
            // on the model.
            Common.src.Model.Nomina._1_2.HorasExtraModel horaExtra = new Common.src.Model.Nomina._1_2.HorasExtraModel();
            try
            {
                horaExtra.Dia = Convert.ToString(horaExtraCFDI.getDias());
                horaExtra.TipoHora = horaExtraCFDI.getTipoHoras();
                horaExtra.ImportePagado = horaExtraCFDI.getImportePagado();
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear los datos de HorasExtra V12 | " + ex.Message);
            }
            return horaExtra;
        }

        /// <summary>
        /// Mapea un model V12 a una entidad de accesoDatos Entities.Nomina.Nomina12
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static AccesoDatos.Entities.Nomina.Nomina12.HorasExtra MapingModelToEntities(Common.src.Model.Nomina._1_2.HorasExtraModel model)
        {
            // Replaced by AutoMapper's result on success. It is returned only when the mapping
            // throws.
            AccesoDatos.Entities.Nomina.Nomina12.HorasExtra horaExtra = new AccesoDatos.Entities.Nomina.Nomina12.HorasExtra();
            try
            {
                // The map is compiled on every call and pairs properties by name. Entity-only
                // members stay at their defaults.
                var config = new AutoMapper.MapperConfiguration(cfg => cfg.CreateMap<Common.src.Model.Nomina._1_2.HorasExtraModel, AccesoDatos.Entities.Nomina.Nomina12.HorasExtra>());
                var mapper = config.CreateMapper();
                horaExtra = mapper.Map<Common.src.Model.Nomina._1_2.HorasExtraModel, AccesoDatos.Entities.Nomina.Nomina12.HorasExtra>(model);
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear HorasExtra | " + ex.Message);
            }
            return horaExtra;
        }


        /// <summary>
        /// Mapear entity a objeto modelclass
        /// </summary>
        /// <param name="entidad"></param>
        /// <returns></returns>
        public static Common.src.Model.Nomina._1_2.HorasExtraModel MapingEntitiesToModel(AccesoDatos.Entities.Nomina.Nomina12.HorasExtra entidad)
        {
            // Returned unchanged only if the mapping below throws.
            Common.src.Model.Nomina._1_2.HorasExtraModel horaExtraModel = new Common.src.Model.Nomina._1_2.HorasExtraModel();
            try
            {
                var config = new AutoMapper.MapperConfiguration(cfg => cfg.CreateMap<AccesoDatos.Entities.Nomina.Nomina12.HorasExtra, Common.src.Model.Nomina._1_2.HorasExtraModel>());
                var mapper = config.CreateMapper();
                horaExtraModel = mapper.Map<AccesoDatos.Entities.Nomina.Nomina12.HorasExtra, Common.src.Model.Nomina._1_2.HorasExtraModel>(entidad);
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear HorasExtra | " + ex.Message);
            }
            return horaExtraModel;

        }

        /// <summary>
        /// Maps a sequence of overtime entities with one Map call, using the same per-item map as
        /// the method above.
        /// </summary>
        public static  IEnumerable <Common.src.Model.Nomina._1_2.HorasExtraModel> MapingIEnumerableEntitiesToModel(IEnumerable<AccesoDatos.Entities.Nomina.Nomina12.HorasExtra> entidad)
        {
            // Left null when mapping fails, so the caller receives null rather than an empty
            // sequence.
            IEnumerable<Common.src.Model.Nomina._1_2.HorasExtraModel> horaExtraModelList = null;
            try
            {
                var config = new AutoMapper.MapperConfiguration(cfg => cfg.CreateMap<AccesoDatos.Entities.Nomina.Nomina12.HorasExtra, Common.src.Model.Nomina._1_2.HorasExtraModel>());
                var mapper = config.CreateMapper();
                horaExtraModelList = mapper.Map<IEnumerable<Common.src.Model.Nomina._1_2.HorasExtraModel>>(entidad);
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear HorasExtra | " + ex.Message);
            }
            return horaExtraModelList;
        }

    }
}
