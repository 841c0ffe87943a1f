/*
 * Maps the CFDI LeyendasFiscales complement, of which only the Version is read here, into the
 * LeyendasFiscales entity or LeyendasFiscalesModel, and converts entity and model with AutoMapper.
 * The entity is the parent of the Leyenda rows built by LeyendaExtension: both carry
 * IdGuidLeyendasFiscales. This record also points at its comprobante through IdGuidComprobante.
 * All keys are supplied by the caller. Each method logs any exception and returns its current
 * result instead of rethrowing.
 */
using AutoMapper;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Entidades;
using System;
using System.Collections.Generic;
using Common.src.Model;
using LeyendasFiscalesCFDI = CFDI.src.Complementos.LeyendasFiscales.LeyendasFiscales;

namespace Negocio.src.Mapping.CFDIApi
{
    public static class LeyendasFiscalesExtencion
    {
        /// <summary>
        /// Version is the only value taken from the CFDI object, and everything else comes from the
        /// parameters. Because getVersion runs first, a failure there leaves all keys and
        /// Procedencia unset.
        /// </summary>
        public static LeyendasFiscales MapingCFDIToModel(this LeyendasFiscalesCFDI leyendasFiscales, string idGuidLeyendasFiscales, string uuid ,TipoProcedencia TipoProcedencia, string idGuidComprobante)
        {
            LeyendasFiscales LeyendasFiscales = new LeyendasFiscales();
            try
            {
                LeyendasFiscales.Version = leyendasFiscales.getVersion();
                LeyendasFiscales.UUID = uuid;
                LeyendasFiscales.IdGuidLeyendasFiscales = idGuidLeyendasFiscales;
                LeyendasFiscales.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                LeyendasFiscales.IdGuidComprobante = idGuidComprobante;
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Leyendas Fiscales | " + ex.Message);
            }
            return LeyendasFiscales;
        }

        /// <summary>
        /// This model variant copies Version only and sets no keys, so they keep whatever defaults
        /// the model type gives them.
        /// </summary>
        public static LeyendasFiscalesModel MapingCFDIToModel(this LeyendasFiscalesCFDI leyendasFiscales)
        {
            LeyendasFiscalesModel LeyendasFiscales = new LeyendasFiscalesModel();
            try
            {
                LeyendasFiscales.Version = leyendasFiscales.getVersion();
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Leyendas Fiscales | " + ex.Message);
            }
            return LeyendasFiscales;
        }

        /// <summary>
        /// The new entity serves as the fallback, so a logged failure yields an empty entity rather
        /// than null.
        /// </summary>
        public static LeyendasFiscales MapingModelToEntities(this LeyendasFiscalesModel model)
        {
            LeyendasFiscales entidad = new LeyendasFiscales();
            try
            {
                var config = new MapperConfiguration(cfg => {
                    cfg.CreateMap<LeyendasFiscalesModel, LeyendasFiscales>();
                });
                IMapper mapper = config.CreateMapper();
                entidad = mapper.Map<LeyendasFiscalesModel, LeyendasFiscales>(model);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Leyendas Fiscales | " + ex.Message);
            }
            return entidad;
        }

        /// <summary>
        /// Starts from a new model, so failure returns an empty model. The collection method below
        /// returns null instead.
        /// </summary>
        public static LeyendasFiscalesModel MapingEntitiesToModel(this LeyendasFiscales entidad)
        {
            LeyendasFiscalesModel entidadModel = new LeyendasFiscalesModel();
            try
            {
                var config = new MapperConfiguration(cfg => {
                    cfg.CreateMap<LeyendasFiscales, LeyendasFiscalesModel>();
                });
                IMapper mapper = config.CreateMapper();
                entidadModel = mapper.Map<LeyendasFiscales, LeyendasFiscalesModel>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Leyendas Fiscales | " + ex.Message);
            }
            return entidadModel;
        }

        /// <summary>
        /// Stays null if configuration or mapping of any element throws.
        /// </summary>
        public static IEnumerable<LeyendasFiscalesModel> MapingIEnumerableEntitiesToModel(this IEnumerable<LeyendasFiscales> entidad)
        {
            IEnumerable<LeyendasFiscalesModel> entidadModel = null;
            try
            {
                var config = new MapperConfiguration(cfg => {
                    cfg.CreateMap<LeyendasFiscales, LeyendasFiscalesModel>();
                });
                IMapper mapper = config.CreateMapper();
                entidadModel = mapper.Map<IEnumerable<LeyendasFiscalesModel>>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Leyendas Fiscales | " + ex.Message);
            }
            return entidadModel;
        }
    }
}
