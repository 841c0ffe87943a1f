/*
 * Converts third-party transferred-tax data between the CFDI Impuesto, the
 * PorCuentaTerceroTrasladado entity and its model. It mirrors the withheld-tax mapper, except that
 * the rate or quota is also carried, stored as text. CFDI values are read through getters by hand,
 * and conversions between entity and model use AutoMapper, which copies same-named properties.
 * Every method catches any exception, logs it and returns what it has so far. Depending on how the
 * result was initialised, that is a default-filled object or null.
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
    public static class ConceptoPorCuentasTerceroTrasladadoExtension
    {
        /// <summary>
        /// Builds the entity for one transferred tax. Its Id is a newly generated Guid string,
        /// while IdPorCuentaTercero and uuid link it to the caller's parent record and invoice.
        /// ConceptoPorCuentasTerceroRetenidoExtension has an Impuesto extension with the same
        /// parameters, so an extension-style call with both in scope is ambiguous and needs the
        /// class name.
        /// </summary>
        public static PorCuentaTerceroTrasladado MapingCFDIToModel(this Impuesto porCuentadeTerceros, string IdPorCuentaTercero, string uuid, TipoProcedencia TipoProcedencia)
        {
            PorCuentaTerceroTrasladado porCuentadTercero = new PorCuentaTerceroTrasladado();
            try
            {
                var nuevaId = Guid.NewGuid();
                var idTraslado = nuevaId.ToString();
                porCuentadTercero.Id = nuevaId.ToString();
                porCuentadTercero.Impuesto = porCuentadeTerceros.getTipoImpuesto();
                // The rate or quota is stored as the ToString() form of whatever getTasaCouta
                // returns. If this or a later getter throws, Importe, Procedencia and both keys
                // stay at their defaults in the returned entity.
                porCuentadTercero.TasaCouta = porCuentadeTerceros.getTasaCouta().ToString();
                porCuentadTercero.Importe = porCuentadeTerceros.getImporte();
                porCuentadTercero.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                porCuentadTercero.IdPorCuentaTercero = IdPorCuentaTercero;
                porCuentadTercero.UUID = uuid;
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear el complemento servicios PorCuentaTerceroTrasladado | " + ex.Message);
            }
            return porCuentadTercero;

        }

        /// <summary>
        /// This model variant copies tax type, rate and amount only. IdPorCuentaTercero and UUID
        /// become empty strings, and no Id or Procedencia is set.
        /// </summary>
        public static PorCuentaTerceroTrasladadoModel MapingCFDIToModel(this Impuesto InmuebleCFDI)
        {
            PorCuentaTerceroTrasladadoModel PorCuentaTerceroTrasladado = new PorCuentaTerceroTrasladadoModel();
            try
            {
                PorCuentaTerceroTrasladado.Impuesto = InmuebleCFDI.getTipoImpuesto();
                PorCuentaTerceroTrasladado.TasaCouta = InmuebleCFDI.getTasaCouta().ToString();
                PorCuentaTerceroTrasladado.Importe = InmuebleCFDI.getImporte();
                PorCuentaTerceroTrasladado.IdPorCuentaTercero = "";
                PorCuentaTerceroTrasladado.UUID = "";
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear el complemento servicios PorCuentaTerceroTrasladado | " + ex.Message);
            }
            return PorCuentaTerceroTrasladado;
        }

        /// <summary>
        /// The result is initialised to a new entity, so after a logged failure the caller receives
        /// an empty entity, not null.
        /// </summary>
        public static PorCuentaTerceroTrasladado MapingModelToEntities(this PorCuentaTerceroTrasladadoModel model)
        {
            PorCuentaTerceroTrasladado entidad = new PorCuentaTerceroTrasladado();
            try
            {
                var config = new MapperConfiguration(cfg => {
                    cfg.CreateMap<PorCuentaTerceroTrasladadoModel, PorCuentaTerceroTrasladado>();
                });
                IMapper mapper = config.CreateMapper();
                entidad = mapper.Map<PorCuentaTerceroTrasladadoModel, PorCuentaTerceroTrasladado>(model);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear el complemento servicios PorCuentaTerceroTrasladado | " + ex.Message);
            }
            return entidad;
        }

        /// <summary>
        /// Maps each entity with the single registered map. The result stays null if configuration
        /// or mapping throws.
        /// </summary>
        public static IEnumerable<PorCuentaTerceroTrasladadoModel> MapingIEnumerableEntitiesToModel(this IEnumerable<PorCuentaTerceroTrasladado> entidad)
        {
            IEnumerable<PorCuentaTerceroTrasladadoModel> PorCuentaTerceroTrasladados = null;
            try
            {
                var config = new MapperConfiguration(cfg => {
                    cfg.CreateMap<PorCuentaTerceroTrasladado, PorCuentaTerceroTrasladadoModel>();
                });
                IMapper mapper = config.CreateMapper();
                PorCuentaTerceroTrasladados = mapper.Map<IEnumerable<PorCuentaTerceroTrasladadoModel>>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear el complemento servicios PorCuentaTerceroTrasladado | " + ex.Message);
            }
            return PorCuentaTerceroTrasladados;
        }

        /// <summary>
        /// Starting from null means a failure here is reported to the caller only as a null return.
        /// </summary>
        public static PorCuentaTerceroTrasladadoModel MapingEntitiesToModel(this PorCuentaTerceroTrasladado inmueble)
        {
            PorCuentaTerceroTrasladadoModel PorCuentaTerceroTrasladadoModel = null;
            try
            {
                var config = new MapperConfiguration(cfg => {
                    cfg.CreateMap<PorCuentaTerceroTrasladado, PorCuentaTerceroTrasladadoModel>();
                });
                IMapper mapper = config.CreateMapper();
                PorCuentaTerceroTrasladadoModel = mapper.Map<PorCuentaTerceroTrasladado, PorCuentaTerceroTrasladadoModel>(inmueble);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear el complemento servicios PorCuentaTerceroTrasladado | " + ex.Message);
            }
            return PorCuentaTerceroTrasladadoModel;
        }

    }
}
