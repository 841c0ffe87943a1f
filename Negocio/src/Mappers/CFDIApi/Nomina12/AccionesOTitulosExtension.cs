/*
 * Maps the stock-or-securities entries of payroll 1.2 perceptions between the parsed
 * AccionesTitulo, the AccionTitulo data entity and AccionTituloModel. Only two values are carried:
 * the market value and the price when granted, both converted to strings. The entity version also
 * gets provenance, the document UUID and the key of its parent perception. Entity/model
 * conversions run AutoMapper with a per-call configuration, and every method logs and swallows its
 * exceptions.
 */
using AutoMapper;
using CFDI.src.Complementos.Nomina;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Nomina._1_2;
using System;
using System.Collections.Generic;
using AccesoDatos.Entities.Nomina.Nomina12;

namespace Negocio.src.Mappers.CFDIApi.Nomina12
{
    public static class AccionesOTitulosExtension
    {
        /// <summary>
        /// The row is linked to its parent perception by IdGuidPercepcion and not to the receipt,
        /// so the caller must pass the perception's key.
        /// </summary>
        public static AccionTitulo MapingCFDIToModel(this AccionesTitulo accionesTituloCFDI, string uuid,
            TipoProcedencia TipoProcedencia, string IdGuidPercepcion)
        {
            AccionTitulo AC = new AccionTitulo();
            try
            {
                // Both amounts are converted with Convert.ToString, so the entity holds text
                // rather than numbers.
                AC.ValorMercado = Convert.ToString(accionesTituloCFDI.getValorMercado());
                AC.PrecioAlOtorgarse = Convert.ToString(accionesTituloCFDI.getPrecioAlOtorgarse());
                AC.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                AC.UUID = uuid;
                AC.IdGuidPercepcion = IdGuidPercepcion;
            }
            catch (Exception e)
            {
                // A null accionesTituloCFDI throws on the first getter, and the caller gets an
                // AccionTitulo with every field unset.
                LoggerService.LogError("Error en mapear los datos de AccionesTitulo V12 | " + e.Message);
            }
            return AC;
        }
        /// <summary>
        /// Returns just the two values as text, without keys or provenance.
        /// </summary>
        public static AccionTituloModel MapingCFDIToModel(this AccionesTitulo accionesTituloCFDI)
        {
            AccionTituloModel AC = new AccionTituloModel();
            try
            {
                AC.ValorMercado = Convert.ToString(accionesTituloCFDI.getValorMercado());
                AC.PrecioAlOtorgarse = Convert.ToString(accionesTituloCFDI.getPrecioAlOtorgarse());
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear los datos de AccionesTitulo V12 | " + e.Message);
            }
            return AC;
        }

        /// <summary>
        /// Properties with matching names are copied. On failure the empty entity is returned. A
        /// null model maps to null under AutoMapper defaults.
        /// </summary>
        public static AccionTitulo MapingModelToEntities(this AccionTituloModel model)
        {
            AccionTitulo accionTitulo = new AccionTitulo();
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<AccionTituloModel, AccionTitulo>();
                });

                IMapper mapacciones = config.CreateMapper();
                accionTitulo = mapacciones.Map<AccionTituloModel, AccionTitulo>(model);

            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear AccionTituloModel | " + e.Message);
            }
            return accionTitulo;
        }

        /// <summary>
        /// Starts from an empty model, so a failure returns an empty model rather than null.
        /// </summary>
        public static AccionTituloModel MapingEntitiesToModel(this AccionTitulo entidad)
        {
            AccionTituloModel model = new AccionTituloModel();
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<AccionTitulo, AccionTituloModel>();
                });

                IMapper mapacciones = config.CreateMapper();
                model = mapacciones.Map<AccionTitulo, AccionTituloModel>(entidad);

            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear AccionTituloModel | " + e.Message);
            }
            return model;
        }

        public static IEnumerable<AccionTituloModel> MapingIEnumerableEntitiesToModel(this IEnumerable<AccionTitulo> entidad)
        {
            IEnumerable<AccionTituloModel> model = null;
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<AccionTitulo, AccionTituloModel>();
                });

                IMapper mapacciones = config.CreateMapper();
                // Each entity is mapped through the AccionTitulo map. The result stays null if
                // mapping throws.
                model = mapacciones.Map<IEnumerable<AccionTituloModel>>(entidad);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear AccionTituloModel | " + e.Message);
            }

            return model;
        }
    }
}
