/*
 * Converts an invoice issuer between CFDI.src.EmpresaFiscal, Common.src.Model.EmisorModel and
 * Common.src.Entidades.Emisores. The CFDI-to-entity overload also records procedencia, the invoice
 * UUID and the comprobante guid. It turns a missing RegimenFiscal or FacAtrAdquirente into an
 * empty string, whereas the CFDI-to-model overload copies those values unchanged, nulls included.
 * Model and entity are converted through AutoMapper configurations built per call. Exceptions are
 * logged, and the partly built object, or null for the sequence method, is returned.
 */
using AutoMapper;
using Common.src.Enum;
using CFDI.src;
using System;
using System.Collections.Generic;

namespace Negocio.src.Mappers.CFDIApi
{
    public static class EmisorExtension
    {
        public static Common.src.Entidades.Emisores MapingCFDIToModel(this EmpresaFiscal emisorCFDI, TipoProcedencia TipoProcedencia, string uuid, string idGuidComprobante)
        {
            Common.src.Entidades.Emisores emisorModels = new Common.src.Entidades.Emisores();
            try
            {
                // RFC is read from the nested RFC object's own getRFC, and the null-conditional
                // chain yields null when either the issuer or that object is missing. With a null
                // emisorCFDI this line stores null, the next line throws, and the catch returns an
                // entity holding no other values.
                emisorModels.RFC = emisorCFDI?.getRFC()?.getRFC();
                emisorModels.Nombre = emisorCFDI.getNombre();
                emisorModels.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                // A null regime is stored as an empty string instead of null. The getter is called
                // twice, once to test and once to read.
                emisorModels.RegimenFiscal = emisorCFDI.getRegimenFiscal() == null ? "" : emisorCFDI.getRegimenFiscal();
                // FacAtrAdquirente gets the same null-to-empty rule, guarded again against a null
                // issuer.
                emisorModels.FacAtrAdquirente = emisorCFDI != null && emisorCFDI.getFacAtrAdquirente() != null ? emisorCFDI?.getFacAtrAdquirente() : "";
                emisorModels.UUID = uuid;
                emisorModels.IdGuidComprobante = idGuidComprobante;
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear Emisor | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return emisorModels;
        }


        /// <summary>
        /// Here nulls pass through unchanged and getRFC() is dereferenced without a check. An
        /// issuer without an RFC object throws on this first assignment, gets logged, and leaves
        /// Nombre, RegimenFiscal and FacAtrAdquirente unset.
        /// </summary>
        public static Common.src.Model.EmisorModel MapingCFDIToModel(this EmpresaFiscal emisorCFDI)
        {
            Common.src.Model.EmisorModel emisorModels = new Common.src.Model.EmisorModel();
            try
            {
                emisorModels.RFC = emisorCFDI.getRFC().getRFC();
                emisorModels.Nombre = emisorCFDI.getNombre();
                emisorModels.RegimenFiscal = emisorCFDI.getRegimenFiscal();
                emisorModels.FacAtrAdquirente = emisorCFDI.getFacAtrAdquirente();
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear Emisor | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return emisorModels;
        }

        /// <summary>
        /// Properties are paired by identical name between EmisorModel and Emisores. Entity
        /// properties with no model counterpart keep their defaults.
        /// </summary>
        public static Common.src.Entidades.Emisores MapingModelToEntities(this Common.src.Model.EmisorModel emisorModel)
        {
            Common.src.Entidades.Emisores emisor = new Common.src.Entidades.Emisores();
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<Common.src.Model.EmisorModel, Common.src.Entidades.Emisores>();
                });

                var mapper = config.CreateMapper();
                emisor = mapper.Map<Common.src.Model.EmisorModel, Common.src.Entidades.Emisores>(emisorModel);
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear Emisor | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return emisor;
        }

        /// <summary>
        /// This is the reverse of MapingModelToEntities. The blank EmisorModel created above is
        /// returned only when mapping throws.
        /// </summary>
        public static Common.src.Model.EmisorModel MapingEntitiesToModel(this Common.src.Entidades.Emisores emisor)
        {
            Common.src.Model.EmisorModel emisorModel = new Common.src.Model.EmisorModel();
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<Common.src.Entidades.Emisores, Common.src.Model.EmisorModel>();
                });

                var mapper = config.CreateMapper();
                emisorModel = mapper.Map<Common.src.Entidades.Emisores, Common.src.Model.EmisorModel>(emisor);
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear Emisor | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return emisorModel;
        }

        public static IEnumerable<Common.src.Model.EmisorModel> MapingIEnumerableEntitiesToModel(this IEnumerable<Common.src.Entidades.Emisores> emisores)
        {
            // On failure this stays null, so the caller receives null, not an empty sequence.
            IEnumerable<Common.src.Model.EmisorModel> emisoresModel = null;
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<Common.src.Entidades.Emisores, Common.src.Model.EmisorModel>();
                });

                var mapper = config.CreateMapper();
                emisoresModel = mapper.Map<IEnumerable<Common.src.Model.EmisorModel>>(emisores);
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear Emisor | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return emisoresModel;
        }
    }
}
