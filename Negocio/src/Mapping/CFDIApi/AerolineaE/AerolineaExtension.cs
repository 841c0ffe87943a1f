/*
 * Turns the airline complement read from a CFDI into either the storage entity or a model, and
 * converts between entity and model with AutoMapper. The entity path stamps a caller-supplied Guid
 * as the record key along with the CFDI UUID and the source kind. OtrosCargosExtension later takes
 * that key as the parent link of each other-charges record. Each AutoMapper method builds its
 * configuration per call, so nothing is shared between calls. Every method logs and swallows
 * exceptions, returning either a new empty object or null depending on the method.
 */
using AutoMapper;
using Common.src.Entidades.AerolineasE;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.AerolineasM;
using System;
using System.Collections.Generic;

namespace Negocio.src.Mapping.CFDIApi.AerolineaE
{
    public static class AerolineaExtension
    {

        /// <summary>
        /// The key comes from the caller rather than being generated here, so the same Guid can be
        /// reused as the parent link when the other-charges records are mapped.
        /// </summary>
        public static Aerolinea MapingCFDIToModel(this CFDI.src.Complementos.Aerolineas.Aerolinea aerolinea, string uuid, TipoProcedencia TipoProcedencia, Guid guid)
        {
            Aerolinea aerolineaModel = new Aerolinea();
            try
            {
                // Guid.ToString gives lowercase hyphenated hex, so a key such as
                // 9c1e4b20-0a1d-4e2f-8b3c-5d6e7f809a1b is stored as
                // 9C1E4B20-0A1D-4E2F-8B3C-5D6E7F809A1B.
                aerolineaModel.IdGuidAerolinea              = guid.ToString().ToUpper();
                aerolineaModel.Version                      = aerolinea.Version;
                aerolineaModel.TUA                          = aerolinea.TUA;
                // The source kind is turned into its stored text by ParseTipoProcedencia; its
                // value is not checked here.
                aerolineaModel.Procedencia                  = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                aerolineaModel.UUID                         = uuid;
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear el complemento servicios AerolineaExtension" + " | " + ex.Message);
            }
            return aerolineaModel;
        }

        /// <summary>
        /// Produces a model with no identity: key and UUID are empty strings, so the result is tied
        /// to no CFDI and no stored row.
        /// </summary>
        public static AerolineaModel MapingCFDIToModel(this CFDI.src.Complementos.Aerolineas.Aerolinea aerolineas)
        {
            AerolineaModel aerolineaModel = new AerolineaModel();
            try
            {
                aerolineaModel.Version                      = aerolineas.Version;
                aerolineaModel.TUA                          = aerolineas.TUA;
                aerolineaModel.IdGuidAerolinea              = "";
                aerolineaModel.UUID                         = "";
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear el complemento servicios AerolineaExtension" + " | " + ex.Message);
            }
            return aerolineaModel;
        }

        public static Aerolinea MapingModelToEntities(this AerolineaModel model)
        {
            Aerolinea contribuyente = new Aerolinea();
            try
            {
                IMapper iMapper = new MapperConfiguration(cfg => {
                    cfg.CreateMap<AerolineaModel, Aerolinea>();
                }).CreateMapper();
                contribuyente = iMapper.Map<AerolineaModel, Aerolinea>(model);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear el complemento servicios AerolineaExtension" + " | " + ex.Message);
            }
            return contribuyente;
        }

        /// <summary>
        /// Returns null if mapping fails.
        /// </summary>
        public static IEnumerable<AerolineaModel> MapingIEnumerableEntitiesToModel(this IEnumerable<Aerolinea> entidad)
        {
            IEnumerable<AerolineaModel> model = null;
            try
            {
                IMapper iMapper = new MapperConfiguration(cfg => {
                    cfg.CreateMap<Aerolinea, AerolineaModel>();
                }).CreateMapper();
                model = iMapper.Map<IEnumerable<AerolineaModel>>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear el complemento servicios AerolineaExtension" + " | " + ex.Message);
            }
            return model;
        }

        /// <summary>
        /// Starts from null, so a failed mapping returns null rather than an empty model.
        /// </summary>
        public static AerolineaModel MapingEntitiesToModel(this Aerolinea inmueble)
        {
            AerolineaModel model = null;
            try
            {
                IMapper iMapper = new MapperConfiguration(cfg => {
                    cfg.CreateMap<Aerolinea, AerolineaModel>();
                }).CreateMapper();
                model = iMapper.Map<Aerolinea, AerolineaModel>(inmueble);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear el complemento servicios AerolineaExtension" + " | " + ex.Message);
            }
            return model;
        }

    }

}
