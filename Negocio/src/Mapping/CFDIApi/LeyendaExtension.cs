/*
 * Maps a single fiscal legend (disposicionFiscal, norma and legend text) from the CFDI
 * LeyendasFiscales complement into the Leyenda entity or LeyendaModel, and converts entity and
 * model both ways with AutoMapper. The entity overload links each legend to its parent
 * LeyendasFiscales record through IdGuidLeyendasFiscales and to the invoice through UUID. Both
 * keys, and the legend's own IdGuidLeyenda, come from the caller rather than being generated here.
 * Failures are caught and logged, and the method returns whatever it has built.
 */
using AutoMapper;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Entidades;
using System;
using System.Collections.Generic;
using Common.src.Model;
using LeyendaCFDI = CFDI.src.Complementos.LeyendasFiscales.Leyenda;

namespace Negocio.src.Mapping.CFDIApi
{
    public static class LeyendaExtension
    {
        /// <summary>
        /// idGuidLeyendasFiscales is the same field that LeyendasFiscalesExtencion writes on the
        /// parent entity. Passing one value to both mappers gives parent and child matching keys.
        /// </summary>
        public static Leyenda MapingCFDIToModel(this LeyendaCFDI leyendaCFDI, string idGuidLeyenda, string idGuidLeyendasFiscales, string uuid, TipoProcedencia TipoProcedencia)
        {
            Leyenda Leyenda = new Leyenda();
            try
            {
                // The three getters run before any key is assigned. If one throws, IdGuidLeyenda,
                // IdGuidLeyendasFiscales, UUID and Procedencia all stay at their defaults in the
                // returned entity.
                Leyenda.disposicionFiscal = leyendaCFDI.getdisposicionFiscal();
                Leyenda.norma = leyendaCFDI.getNorma();
                Leyenda.textoLeyenda = leyendaCFDI.getTextoLeyenda();
                Leyenda.IdGuidLeyenda = idGuidLeyenda;
                Leyenda.IdGuidLeyendasFiscales = idGuidLeyendasFiscales;
                Leyenda.UUID = uuid;
                Leyenda.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Leyenda | " + ex.Message);
            }
            return Leyenda;
        }

        /// <summary>
        /// This model variant copies the three text fields and sets all three keys to empty
        /// strings.
        /// </summary>
        public static LeyendaModel MapingCFDIToModel(this LeyendaCFDI leyendaCFDI)
        {
            LeyendaModel Leyenda = new LeyendaModel();
            try
            {
                Leyenda.disposicionFiscal = leyendaCFDI.getdisposicionFiscal();
                Leyenda.norma = leyendaCFDI.getNorma();
                Leyenda.textoLeyenda = leyendaCFDI.getTextoLeyenda();
                Leyenda.UUID = "";
                Leyenda.IdGuidLeyenda = "";
                Leyenda.IdGuidLeyendasFiscales = "";
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Leyenda | " + ex.Message);
            }
            return Leyenda;
        }

        /// <summary>
        /// A new entity is the fallback, so the caller receives an empty entity instead of null
        /// when mapping fails.
        /// </summary>
        public static Leyenda MapingModelToEntities(this LeyendaModel model)
        {
            Leyenda entidad = new Leyenda();
            try
            {
                var config = new MapperConfiguration(cfg => {
                    cfg.CreateMap<LeyendaModel, Leyenda>();
                });
                IMapper mapper = config.CreateMapper();
                entidad = mapper.Map<LeyendaModel, Leyenda>(model);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Leyenda | " + ex.Message);
            }
            return entidad;
        }

        /// <summary>
        /// Returns null, not an empty sequence, when configuration or mapping throws.
        /// </summary>
        public static IEnumerable<LeyendaModel> MapingIEnumerableEntitiesToModel(this IEnumerable<Leyenda> entidad)
        {
            IEnumerable<LeyendaModel> entidadModel = null;
            try
            {
                var config = new MapperConfiguration(cfg => {
                    cfg.CreateMap<Leyenda, LeyendaModel>();
                });
                IMapper mapper = config.CreateMapper();
                entidadModel = mapper.Map<IEnumerable<LeyendaModel>>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Leyenda | " + ex.Message);
            }
            return entidadModel;
        }

        /// <summary>
        /// Starts from null, so a failed mapping of this single legend returns null.
        /// </summary>
        public static LeyendaModel MapingEntitiesToModel(this Leyenda leyenda)
        {
            LeyendaModel entidadModel = null;
            try
            {
                var config = new MapperConfiguration(cfg => {
                    cfg.CreateMap<Leyenda, LeyendaModel>();
                });
                IMapper mapper = config.CreateMapper();
                entidadModel = mapper.Map<Leyenda, LeyendaModel>(leyenda);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Leyenda | " + ex.Message);
            }
            return entidadModel;
        }

    }
}
