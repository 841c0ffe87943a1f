/*
 * Converts the perceptions summary of a payroll, which holds its salary, severance, pension,
 * exempt and taxed totals, between the parsed CFDI Percepciones node, the Percepciones entity and
 * the PercepcionesModel. The CFDI is read through its getters into either an entity that also
 * carries the UUID, origin and two GUID keys passed in, or a bare model. Entity and model are
 * converted both ways by AutoMapper, singly or as a sequence. Any exception is caught and logged,
 * and the partly built object is returned.
 */
using AccesoDatos.Entities.Nomina.Nomina12;
using AutoMapper;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Nomina._1_2;
using System;
using System.Collections.Generic;

namespace VersionImpresaPDF.src.Mappers.CFDIApi.Nomina12
{
    public class PercepcionesExtension {
        /// <summary>
        /// Fields are assigned in order. If, say, getTotalExento throws, the first three totals are
        /// kept while TotalGravado, Procedencia and all keys stay at their defaults.
        /// </summary>
        public static Percepciones MapingCFDIToModel(CFDI.src.Complementos.Nomina.Percepciones percepcionesCFDI, string uuid, string IdGuidNomina, TipoProcedencia TipoProcedencia, string IdGuidPercepciones) {
            var model = new Percepciones();
            try
            {
                model.TotalSueldos = percepcionesCFDI.getTotalSueldos();
                // The getters are spelled getTotalSeparacionIndmnizacion and getTotalAgravado;
                // those are the members' actual names, and they feed TotalSeparacionIndemizacion
                // and TotalGravado.
                model.TotalSeparacionIndemizacion = percepcionesCFDI.getTotalSeparacionIndmnizacion();
                model.TotalJubilacionPensionRetiro = percepcionesCFDI.getTotalJubilacionPensionRetiro();
                model.TotalExento = percepcionesCFDI.getTotalExento();
                model.TotalGravado = percepcionesCFDI.getTotalAgravado();
                model.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                model.UUID = uuid;
                model.IdGuidNomina = IdGuidNomina;
                // IdGuidPercepciones is the same key that PercepcionExtension stores on each
                // Percepcion, so passing one value to both links the detail rows to this summary.
                model.IdGuidPercepciones = IdGuidPercepciones;
            }
            catch (Exception x) {
                LoggerService.LogError("Error en mapear los datos de Percepciones V12 | " + x.Message);
            }

            return model;
        }

        /// <summary>
        /// Copies only the five totals. Origin, UUID and keys are left unset on the model.
        /// </summary>
        public static PercepcionesModel MapingCFDIToModel(CFDI.src.Complementos.Nomina.Percepciones percepcionesCFDI) {
            var modelo = new PercepcionesModel();

            try
            {
                modelo.TotalSueldos = percepcionesCFDI.getTotalSueldos();
                modelo.TotalSeparacionIndemizacion = percepcionesCFDI.getTotalSeparacionIndmnizacion();
                modelo.TotalJubilacionPensionRetiro = percepcionesCFDI.getTotalJubilacionPensionRetiro();
                modelo.TotalExento = percepcionesCFDI.getTotalExento();
                modelo.TotalGravado = percepcionesCFDI.getTotalAgravado();

            }
            catch (Exception x) {
                LoggerService.LogError("Error en mapear los datos de Percepciones V12 | " + x.Message);
            }

            return modelo;
        }

        public static Percepciones MapingModelToEntities(PercepcionesModel model) {
            Percepciones p = new Percepciones();
            try
            {
                // The configuration is rebuilt on each call, and properties are matched by name
                // only.
                var configurationMapper = new MapperConfiguration(cfg => cfg.CreateMap<PercepcionesModel, Percepciones>());
                IMapper iMapper = configurationMapper.CreateMapper();
                p = iMapper.Map<PercepcionesModel, Percepciones>(model);
            }
            catch (Exception x)
            {
                LoggerService.LogError("Error en mapear Percepciones | " + x.Message);

            }

            return p;
        }

        public static PercepcionesModel MapingEntitiesToModel(Percepciones entidad) {
            PercepcionesModel p = new PercepcionesModel();
            try
            {
                // On failure the empty instance created above is returned, not null.
                var configurationMapper = new MapperConfiguration(cfg => cfg.CreateMap<Percepciones, PercepcionesModel>());
                IMapper iMapper = configurationMapper.CreateMapper();
                p = iMapper.Map<Percepciones, PercepcionesModel>(entidad);
            }
            catch (Exception x)
            {
                LoggerService.LogError("Error en mapear Percepciones | " + x.Message);

            }
            return p;
        }

        public static IEnumerable<PercepcionesModel> MapingIEnumerableEntitiesToModel(IEnumerable<Percepciones> entidad) {
            IEnumerable<PercepcionesModel> p = null;
            try
            {
                var configurationMapper = new MapperConfiguration(cfg => cfg.CreateMap<Percepciones, PercepcionesModel>());
                IMapper iMapper = configurationMapper.CreateMapper();
                // Returns null on failure, unlike the single-item methods, which return an empty
                // instance.
                p = iMapper.Map<IEnumerable<PercepcionesModel>>(entidad);
            }
            catch (Exception x)
            {
                LoggerService.LogError("Error en mapear Percepciones | " + x.Message);

            }
            return p;
        }
    }
}
