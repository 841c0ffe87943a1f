/*
 * Converts the global-information block (periodicity, months, year) between the CFDI library's
 * InformacionGlobal, the entity of the same name, and its model. The entity overload tolerates a
 * missing CFDI block and still records origin, UUID and idGuidComprobante, while the model
 * overload has no null check. Entity and model conversions use per-call AutoMapper maps, and every
 * method logs exceptions instead of throwing.
 */
using Common.Loggin;
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Model;
using System;
using System.Collections.Generic;

namespace VersionImpresaPDF.src.Mappers.CFDIApi
{
    public class InformacionGlobalExtension
    {
        /// <summary>
        /// A null globalCFDI leaves Periodicidad, Meses and Ano unset; Procedencia, UUID and
        /// IdGuidComprobante are still filled.
        /// </summary>
        public static InformacionGlobal MapingCFDIToModel(CFDI.InformacionGlobal globalCFDI, TipoProcedencia TipoProcedencia, string uuid, string idGuidComprobante)
        {
            // The entity is created before the try, so an exception from a getter still returns
            // this object with whatever was assigned before the failure.
            var informacionGlobal = new InformacionGlobal();
            try
            {
                informacionGlobal.Periodicidad = globalCFDI?.getPeriodicidad();
                if (globalCFDI != null)
                {
                    informacionGlobal.Meses = globalCFDI.getMeses();
                    informacionGlobal.Ano = globalCFDI.getAño();
                }
                informacionGlobal.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                informacionGlobal.UUID = uuid;
                informacionGlobal.IdGuidComprobante = idGuidComprobante;
                

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Informacion Global | " + ex.Message);
            }
            return informacionGlobal;
        }
        /// <summary>
        /// Unlike the entity overload, a null argument throws a NullReferenceException on
        /// getPeriodicidad. That exception is caught, so the caller gets a model with all three
        /// fields at their defaults.
        /// </summary>
        public static InformacionGlobalModel MapingCFDIToModel(CFDI.InformacionGlobal emisorCFDI)
        {
            var informacionGlobal = new InformacionGlobalModel();
            try
            {
                informacionGlobal.Periodicidad = emisorCFDI.getPeriodicidad();
                informacionGlobal.Meses = emisorCFDI.getMeses();
                informacionGlobal.Ano = emisorCFDI.getAño();
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Informacion Global | " + ex.Message);
            }


            return informacionGlobal;
        }

        /// <summary>
        /// Members are matched by name, so Ano maps only to a destination member also named Ano. On
        /// failure, the empty entity is returned.
        /// </summary>
        public static InformacionGlobal MapingModelToEntities(InformacionGlobalModel globalModel)
        {
            var global = new InformacionGlobal();
            try
            {

                var mapper = new AutoMapper.MapperConfiguration(cfg => { cfg.CreateMap<InformacionGlobalModel, InformacionGlobal>(); }).CreateMapper();
                global = mapper.Map<InformacionGlobalModel, InformacionGlobal>(globalModel);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Informacion Global | " + ex.Message);
            }

            return global;
        }

        /// <summary>
        /// If mapping throws, the blank model created first is returned.
        /// </summary>
        public static InformacionGlobalModel MapingEntitiesToModel(InformacionGlobal global)
        {
            var globalModel = new InformacionGlobalModel();
            try
            {
                var mapper = new AutoMapper.MapperConfiguration(cfg => { cfg.CreateMap<InformacionGlobal, InformacionGlobalModel>(); }).CreateMapper();
                globalModel = mapper.Map<InformacionGlobal, InformacionGlobalModel>(global);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Emisor | " + ex.Message);
            }

            return globalModel;
        }

        /// <summary>
        /// The result starts as null and stays null if the sequence mapping throws.
        /// </summary>
        public static IEnumerable<InformacionGlobalModel> MapingIEnumerableEntitiesToModel(IEnumerable<InformacionGlobal> globales)
        {
            IEnumerable<InformacionGlobalModel> globalModel = null;
            try
            {
                var mapper = new AutoMapper.MapperConfiguration(cfg =>
                { cfg.CreateMap<InformacionGlobal, InformacionGlobalModel>(); }).CreateMapper();
                globalModel = mapper.Map<IEnumerable<InformacionGlobalModel>>(globales);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Emisor | " + ex.Message);
            }

            return globalModel;
        }
    }
}
