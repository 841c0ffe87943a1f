/*
 * Maps the individual charges of the airline complement from a CFDI into the storage entity or a
 * model, and converts between entity and model with AutoMapper. A charge is the lowest level. Its
 * entity carries IdGuidOtroCargo, the key that OtrosCargosExtension builds from its own Guid, so
 * the parent key must be known before a charge is mapped. Each AutoMapper method configures itself
 * per call, and every method logs any exception and returns either a new empty object or null.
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
    public static class CargosExtension
    {

        /// <summary>
        /// Code and amount are copied from the CFDI node. Key, parent link, UUID and source kind
        /// come from the caller, so one parent key is passed for every charge under the same
        /// other-charges record.
        /// </summary>
        public static Cargo MapingCFDIToModel(this CFDI.src.Complementos.Aerolineas.Cargo cargo, string idOtroCargo, string uuid, TipoProcedencia TipoProcedencia, Guid guid)
        {
            Cargo cargosModel = new Cargo();
            try
            {
                // Upper-cased hyphenated text, as with the other complement keys, so a lowercase
                // Guid string like 1a2b... is stored as 1A2B....
                cargosModel.IdGuidCargo         = guid.ToString().ToUpper();
                cargosModel.Codigo              = cargo.Codigo;
                cargosModel.Importe             = cargo.Importe;
                // The parent link is stored exactly as given, and an empty or unmatched value is
                // not rejected here.
                cargosModel.IdGuidOtroCargo     = idOtroCargo;
                cargosModel.Procedencia         = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                cargosModel.UUID                = uuid;
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear el complemento servicios CargosExtension" + " | " + ex.Message);
            }
            return cargosModel;
        }

        /// <summary>
        /// Key-free model: parent link and UUID are set to empty strings, and no Guid is assigned.
        /// </summary>
        public static CargosModel MapingCFDIToModel(this CFDI.src.Complementos.Aerolineas.Cargo aerolineas)
        {
            CargosModel cargosModel = new CargosModel();
            try
            {
                cargosModel.Importe         = aerolineas.Importe;
                cargosModel.Codigo          = aerolineas.Codigo;
                cargosModel.IdGuidOtroCargo = "";
                cargosModel.UUID            = "";
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear el complemento servicios CargosExtension" + " | " + ex.Message);
            }
            return cargosModel;
        }

        /// <summary>
        /// Falls back to the new empty entity created above if AutoMapper throws.
        /// </summary>
        public static Cargo MapingModelToEntities(this CargosModel model)
        {
            Cargo contribuyente = new Cargo();
            try
            {
                IMapper iMapper = new MapperConfiguration(cfg => {
                    cfg.CreateMap<CargosModel, Cargo>();
                }).CreateMapper();
                contribuyente = iMapper.Map<CargosModel, Cargo>(model);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear el complemento servicios CargosExtension" + " | " + ex.Message);
            }
            return contribuyente;
        }

        /// <summary>
        /// Returns null on failure, so callers iterating the result must expect null as well as an
        /// empty sequence.
        /// </summary>
        public static IEnumerable<CargosModel> MapingIEnumerableEntitiesToModel(this IEnumerable<Cargo> entidad)
        {
            IEnumerable<CargosModel> model = null;
            try
            {
                IMapper iMapper = new MapperConfiguration(cfg => {
                    cfg.CreateMap<Cargo, CargosModel>();
                }).CreateMapper();
                model = iMapper.Map<IEnumerable<CargosModel>>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear el complemento servicios CargosExtension" + " | " + ex.Message);
            }
            return model;
        }

        /// <summary>
        /// Starts from null, so a failed mapping returns null.
        /// </summary>
        public static CargosModel MapingEntitiesToModel(this Cargo inmueble)
        {
            CargosModel model = null;
            try
            {
                IMapper iMapper = new MapperConfiguration(cfg => {
                    cfg.CreateMap<Cargo, CargosModel>();
                }).CreateMapper();
                model = iMapper.Map<Cargo, CargosModel>(inmueble);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear el complemento servicios CargosExtension" + " | " + ex.Message);
            }
            return model;
        }

    }

}
