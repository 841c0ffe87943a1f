/*
 * Maps the payroll 1.1 perceptions group, which holds the taxed and exempt totals, between the
 * parsed CFDI Percepciones object, the Percepciones entity and PercepcionesModel. The entity
 * overload of MapingCFDIToModel takes two GUIDs. IdGuidRelacionadon becomes IdGuidNomina and links
 * the group to the payroll record. IdGuidPercepciones becomes the group's own key, which each
 * perception line repeats. The other methods convert between entity and model with AutoMapper, and
 * each one logs exceptions rather than throwing.
 */
using AccesoDatos.Entities.Nomina.Nomina11;
using AutoMapper;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Nomina._1_1;
using System;
using System.Collections.Generic;

namespace VersionImpresaPDF.src.Mappers.CFDIApi.Nomina11
{
    public class PercepcionesExtension
    {
        /// <summary>
        /// The links hold only if IdGuidRelacionadon matches the payroll's IdGuidNomina and
        /// IdGuidPercepciones matches the value passed to PercepcionExtension for each line.
        /// Nothing here checks either value.
        /// </summary>
        public static Percepciones MapingCFDIToModel(CFDI.src.Complementos.Nomina.Percepciones percepcionesModel,TipoProcedencia TipoProcedencia, string uuid, string IdGuidRelacionadon,string IdGuidPercepciones)
        {
            Percepciones percepcionesEntiti = new Percepciones();
            try
            {
                // getTotalAgravado supplies TotalGravado. If the group is null, this first read
                // throws and the entity is returned with no fields set.
                percepcionesEntiti.TotalGravado = percepcionesModel.getTotalAgravado();
                percepcionesEntiti.TotalExento = percepcionesModel.getTotalExento();
                percepcionesEntiti.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                percepcionesEntiti.UUID = uuid;
                percepcionesEntiti.IdGuidNomina = IdGuidRelacionadon;
                percepcionesEntiti.IdGuidPercepciones = IdGuidPercepciones;
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Percepciones 1.1 | " + ex.Message, TipoLog.LOG_INFO);
            }
            return percepcionesEntiti;
        }
        /// <summary>
        /// The model overload copies only the two totals and leaves out origin, UUID and both
        /// GUIDs.
        /// </summary>
        public static PercepcionesModel MapingCFDIToModel(CFDI.src.Complementos.Nomina.Percepciones percepcionesModel)
        {
            PercepcionesModel percepcionesEntiti = new PercepcionesModel();
            try
            {
                percepcionesEntiti.TotalGravado = percepcionesModel.getTotalAgravado();
                percepcionesEntiti.TotalExento = percepcionesModel.getTotalExento();
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Percepciones 1.1 | " + ex.Message, TipoLog.LOG_INFO);
            }
            return percepcionesEntiti;
        }
        public static Percepciones MapingModelToEntities(PercepcionesModel percepcionesModel)
        {
            Percepciones percepciones = new Percepciones();
            try
            {

                // The configuration is rebuilt on each call, and copying goes by property name.
                IMapper iMapper = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<PercepcionesModel, Percepciones>();
                }).CreateMapper();

                percepciones = iMapper.Map<PercepcionesModel, Percepciones>(percepcionesModel);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear percepciones 1.1 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return percepciones;
        }

        public static PercepcionesModel MapingEntitiesToModel(Percepciones percecpiones)
        {
            PercepcionesModel modelPercepciones = new PercepcionesModel();
            try
            {

                IMapper iMapper = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<Percepciones, PercepcionesModel>();
                }).CreateMapper();

                modelPercepciones = iMapper.Map<Percepciones, PercepcionesModel>(percecpiones);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear percepciones 1.1 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return modelPercepciones;
        }

        public static IEnumerable<PercepcionesModel> MapingIEnumerableEntitiesToModel(IEnumerable<Percepciones> percepciones)
        {
            // This stays null when mapping throws, unlike the single-object methods, which return
            // a blank object.
            IEnumerable<PercepcionesModel> percepcionesModel = null;
            try
            {

                IMapper iMapper = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<Percepciones, PercepcionesModel>();
                }).CreateMapper();

                percepcionesModel = iMapper.Map<IEnumerable<PercepcionesModel>>(percepciones);

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Deducciones 1.1 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return percepcionesModel;
        }
    }
}
