/*
 * Reads the shares-or-titles data from a CFDI payroll complement into one of two shapes and
 * converts between those shapes with AutoMapper. The entity shape carries the document uuid, an
 * origin code and the GUID of its parent perception. The model shape holds only the two values.
 * Each method is static and keeps no state, so calls can come in any order. Each method catches
 * any exception, logs its message and returns what it had built.
 */
using System;
using System.Collections.Generic;
using Common;
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Model.Nomina._1_2;
using CFDI.src.Complementos.Nomina;
using Common.Loggin;
using AccesoDatos.Entities.Nomina.Nomina12;

namespace VersionImpresaPDF.src.Mappers.CFDIApi.Nomina12
{
    public class AccionesOTitulosExtension
    {

        /// <summary>
        /// Both values are turned into strings, then the uuid, the origin and IdGuidPercepcion tie
        /// the row to its document and parent perception. If a getter throws, fields assigned
        /// before it stay set and later ones keep their defaults.
        /// </summary>
        public static AccionTitulo MapingCFDIToModel(AccionesTitulo accionesTituloCFDI, string uuid, TipoProcedencia TipoProcedencia, string IdGuidPercepcion)
        {
            AccionTitulo clase = new AccionTitulo();
            try
            {
                clase.ValorMercado = System.Convert.ToString(accionesTituloCFDI.getValorMercado());
                clase.PrecioAlOtorgarse = System.Convert.ToString(accionesTituloCFDI.getPrecioAlOtorgarse());
                // The enum is turned into its stored form by ParseTipoProcedencia rather than
                // being kept as the enum.
                clase.Procedencia = Common.src.Enum.ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                clase.UUID = uuid;
                clase.IdGuidPercepcion = IdGuidPercepcion;
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear los datos de AccionesTitulo V12 | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return clase;
        }

        /// <summary>
        /// Copies the same two values as the overload above but sets no uuid, origin or parent
        /// link.
        /// </summary>
        public static AccionTituloModel MapingCFDIToModel(AccionesTitulo accionesTituloCFDI)
        {
            AccionTituloModel clase = new AccionTituloModel();
            try
            {
                clase.ValorMercado = System.Convert.ToString(accionesTituloCFDI.getValorMercado());
                clase.PrecioAlOtorgarse = System.Convert.ToString(accionesTituloCFDI.getPrecioAlOtorgarse());
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear los datos de AccionesTitulo V12 | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return clase;
        }

        public static AccionTitulo MapingModelToEntities(AccionTituloModel model)
        {
            AccionTitulo clase = new AccionTitulo();
            try
            {
                // A new configuration is built on every call, with one map that pairs members by
                // name. Destination members with no same-named source member keep their defaults.
                var mapper = new AutoMapper.MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<AccionTituloModel, AccionTitulo>();
                }).CreateMapper();
                // On success this replaces the empty instance created above. If configuration or
                // mapping throws, that empty instance is returned.
                clase = mapper.Map<AccionTituloModel, AccionTitulo>(model);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear AccionTituloModel | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return clase;
        }



        public static AccionTituloModel MapingEntitiesToModel(AccionTitulo entidad)
        {
            AccionTituloModel clase = new AccionTituloModel();

            try
            {
                var mapper = new AutoMapper.MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<AccionTitulo, AccionTituloModel>();
                }).CreateMapper();
                clase = mapper.Map<AccionTitulo, AccionTituloModel>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear AccionTituloModel | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return clase;
        }

        public static IEnumerable<AccionTituloModel> MapingIEnumerableEntitiesToModel(IEnumerable<AccionTitulo> entidad)
        {
            // Starts as null, so a failed mapping returns null rather than an empty object.
            IEnumerable<AccionTituloModel> clase = null;
            try
            {
                var mapper = new AutoMapper.MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<AccionTitulo, AccionTituloModel>();
                }).CreateMapper();
                clase = mapper.Map<IEnumerable<AccionTituloModel>>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear AccionTituloModel | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return clase;
        }

    }
}
