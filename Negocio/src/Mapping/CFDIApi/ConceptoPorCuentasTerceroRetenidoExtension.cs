/*
 * Converts third-party withheld-tax data between three shapes: the CFDI Impuesto read from an
 * invoice, the PorCuentaTerceroRetenido entity and the PorCuentaTerceroRetenidoModel. Values on
 * the CFDI side are copied by hand through its getters. Conversions between entity and model go
 * through AutoMapper, which copies properties whose names match. Every method catches any
 * exception, logs its message through LoggerService and still returns a value, so callers get a
 * partly filled object or null instead of an exception. No state is shared between calls, and each
 * AutoMapper configuration is built inside the method that uses it.
 */
using AutoMapper;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Entidades;
using CFDI.src;
using System;
using System.Collections.Generic;
using Common.src.Model.ConceptoPorCuentaParte;
using Impuesto = CFDI.src.Impuesto;

namespace Negocio.src.Mapping.CFDIApi
{
    public static class ConceptoPorCuentasTerceroRetenidoExtension
    {
        /// <summary>
        /// Builds the entity for one withheld tax. A fresh Guid string becomes its Id, and
        /// IdPorCuentaTercero and uuid tie it to the parent third-party record and invoice that the
        /// caller supplies. ConceptoPorCuentasTerceroTrasladadoExtension declares an extension with
        /// this same parameter list on Impuesto, so with both classes in scope an extension-style
        /// call is ambiguous and the class name must be used.
        /// </summary>
        public static PorCuentaTerceroRetenido MapingCFDIToModel(this Impuesto porCuentadeTerceros, string IdPorCuentaTercero, string uuid, TipoProcedencia TipoProcedencia)
        {
            PorCuentaTerceroRetenido porCuentaTercero = new PorCuentaTerceroRetenido();
            try
            {
                var nuevaId = Guid.NewGuid();
                var idRetencion = nuevaId.ToString();
                porCuentaTercero.Id = nuevaId.ToString();
                // If a getter throws, the fields set before it stay filled and the later ones keep
                // their defaults. The half-built entity is still returned after logging.
                porCuentaTercero.Impuesto = porCuentadeTerceros.getTipoImpuesto();
                porCuentaTercero.Importe = porCuentadeTerceros.getImporte();
                porCuentaTercero.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                porCuentaTercero.IdPorCuentaTercero = IdPorCuentaTercero;
                porCuentaTercero.UUID = uuid;
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear el complemento servicios PorCuentaTerceroRetenido | " + ex.Message);
            }
            return porCuentaTercero;
        }

        /// <summary>
        /// This model variant carries no keys: IdPorCuentaTercero and UUID are set to empty strings
        /// rather than left null, and no Id or Procedencia is assigned. The same ambiguity with the
        /// Trasladado class's parameterless overload applies here.
        /// </summary>
        public static PorCuentaTerceroRetenidoModel MapingCFDIToModel(this Impuesto InmuebleCFDI)
        {
            PorCuentaTerceroRetenidoModel PorCuentaTerceroRetenido = new PorCuentaTerceroRetenidoModel();
            try
            {
                PorCuentaTerceroRetenido.Impuesto = InmuebleCFDI.getTipoImpuesto();
                PorCuentaTerceroRetenido.Importe = InmuebleCFDI.getImporte();
                PorCuentaTerceroRetenido.IdPorCuentaTercero = "";
                PorCuentaTerceroRetenido.UUID = "";
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear el complemento servicios PorCuentaTerceroRetenido | " + ex.Message);
            }
            return PorCuentaTerceroRetenido;
        }

        /// <summary>
        /// Starts from a new entity, so a mapping failure returns an empty entity rather than null.
        /// On success it is replaced by the instance AutoMapper creates.
        /// </summary>
        public static PorCuentaTerceroRetenido MapingModelToEntities(this PorCuentaTerceroRetenidoModel model)
        {
            PorCuentaTerceroRetenido entidad = new PorCuentaTerceroRetenido();
            try
            {
                var config = new MapperConfiguration(cfg => {
                    cfg.CreateMap<PorCuentaTerceroRetenidoModel, PorCuentaTerceroRetenido>();
                });
                IMapper mapper = config.CreateMapper();
                entidad = mapper.Map<PorCuentaTerceroRetenidoModel, PorCuentaTerceroRetenido>(model);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear el complemento servicios PorCuentaTerceroRetenido | " + ex.Message);
            }
            return entidad;
        }

        /// <summary>
        /// The result starts as null and stays null if building the configuration or mapping any
        /// element throws.
        /// </summary>
        public static IEnumerable<PorCuentaTerceroRetenidoModel> MapingIEnumerableEntitiesToModel(this IEnumerable<PorCuentaTerceroRetenido> entidad)
        {
            IEnumerable<PorCuentaTerceroRetenidoModel> PorCuentaTerceroRetenidoModels = null;
            try
            {
                var config = new MapperConfiguration(cfg => {
                    cfg.CreateMap<PorCuentaTerceroRetenido, PorCuentaTerceroRetenidoModel>();
                });
                IMapper mapper = config.CreateMapper();
                PorCuentaTerceroRetenidoModels = mapper.Map<IEnumerable<PorCuentaTerceroRetenidoModel>>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear el complemento servicios PorCuentaTerceroRetenido | " + ex.Message);
            }
            return PorCuentaTerceroRetenidoModels;
        }

        /// <summary>
        /// Unlike MapingModelToEntities, this starts from null, so any mapping failure reaches the
        /// caller as null.
        /// </summary>
        public static PorCuentaTerceroRetenidoModel MapingEntitiesToModel(this PorCuentaTerceroRetenido inmueble)
        {
            PorCuentaTerceroRetenidoModel PorCuentaTerceroRetenidoModel = null;
            try
            {
                var config = new MapperConfiguration(cfg => {
                    cfg.CreateMap<PorCuentaTerceroRetenido, PorCuentaTerceroRetenidoModel>();
                });
                IMapper mapper = config.CreateMapper();
                PorCuentaTerceroRetenidoModel = mapper.Map<PorCuentaTerceroRetenido, PorCuentaTerceroRetenidoModel>(inmueble);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear el complemento servicios PorCuentaTerceroRetenido | " + ex.Message);
            }
            return PorCuentaTerceroRetenidoModel;
        }

    }

}
