/*
 * Converts issuer data between the CFDI library's EmpresaFiscal, the Emisores entity and
 * EmisorModel. The hand-written CFDI overloads read RFC, name and tax regime, and the entity
 * overload also records origin and UUID. Entity and model conversions use AutoMapper maps
 * configured per call. Exceptions are logged and swallowed, and the default or partly filled
 * object is returned.
 */
using Common.Loggin;
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Model;
using System;
using System.Collections.Generic;

namespace VersionImpresaPDF.src.Mappers.CFDIApi
{
    public class EmisorExtension
    {
        /// <summary>
        /// RFC is read first, through the returned object's own getRFC. A null from the outer
        /// getRFC throws at that point, is logged, and yields an Emisores with every field,
        /// including UUID, at its default.
        /// </summary>
        public static Emisores MapingCFDIToModel(CFDI.src.EmpresaFiscal emisorCFDI, TipoProcedencia TipoProcedencia, string uuid)
        {
            var emisor = new Emisores();
            try
            {
                emisor.RFC = emisorCFDI.getRFC().getRFC();
                emisor.Nombre = emisorCFDI.getNombre();
                emisor.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                emisor.RegimenFiscal = emisorCFDI.getRegimenFiscal();
                emisor.UUID = uuid;

            }catch(Exception ex)
            {
                LoggerService.LogError("Error en mapear Emisor | " + ex.Message);
            }
            

            return emisor;

        }
        /// <summary>
        /// Same reads as the entity overload, without origin and UUID. A failure leaves the model
        /// blank from the first failing field onward.
        /// </summary>
        public static EmisorModel MapingCFDIToModel(CFDI.src.EmpresaFiscal emisorCFDI)
        {
            var emisor = new EmisorModel();
            try
            {
                emisor.RFC = emisorCFDI.getRFC().getRFC();
                emisor.Nombre = emisorCFDI.getNombre();
                emisor.RegimenFiscal = emisorCFDI.getRegimenFiscal();
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Emisor | " + ex.Message);
            }


            return emisor;
        }

        /// <summary>
        /// Members are matched by name. If mapping throws, the new empty Emisores is returned
        /// instead.
        /// </summary>
        public static Emisores MapingModelToEntities(EmisorModel emisorModel)
        {
            var emisor = new Emisores();
            try
            {

                var mapper = new AutoMapper.MapperConfiguration(cfg => { cfg.CreateMap<EmisorModel, Emisores>(); }).CreateMapper();
                emisor = mapper.Map<EmisorModel, Emisores>(emisorModel);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Emisor | " + ex.Message);
            }

            return emisor;
        }

        /// <summary>
        /// When mapping throws, the blank EmisorModel created first is what the caller gets.
        /// </summary>
        public static EmisorModel MapingEntitiesToModel(Emisores emisor)
        {
            var emisorModel = new EmisorModel();
            try
            {
                var mapper = new AutoMapper.MapperConfiguration(cfg => { cfg.CreateMap<Emisores, EmisorModel>(); }).CreateMapper();
                emisorModel = mapper.Map<Emisores, EmisorModel>(emisor);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Emisor | " + ex.Message);
            }

            return emisorModel;
        }

        /// <summary>
        /// Returns null, not an empty sequence, when mapping throws, because the variable starts as
        /// null.
        /// </summary>
        public static IEnumerable<EmisorModel> MapingIEnumerableEntitiesToModel(IEnumerable<Emisores> emisores)
        {
            IEnumerable<EmisorModel> emisorModel = null;
            try
            {
                var mapper = new AutoMapper.MapperConfiguration(cfg => { cfg.CreateMap<Emisores, EmisorModel>(); }).CreateMapper();
                emisorModel = mapper.Map<IEnumerable<EmisorModel>>(emisores);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Emisor | " + ex.Message);
            }

            return emisorModel;
        }
    }
}
