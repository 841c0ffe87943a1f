/*
 * Maps the other-charges block of the airline complement, which sits between the airline record
 * and its individual charges. The entity overload links upward by storing the airline key it is
 * given and downward by minting its own upper-cased key, which CargosExtension receives as each
 * charge's parent link. Because of this, the airline key must exist before this runs, and this key
 * must exist before any charge is mapped. The remaining methods convert entity and model with an
 * AutoMapper configuration built per call, logging exceptions and returning either an empty object
 * or null.
 */
using AutoMapper;
using Common.src.Entidades.AerolineasE;
using CFDI.src.Complementos.Aerolineas;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.AerolineasM;
using System;
using System.Collections.Generic;

namespace Negocio.src.Mapping.CFDIApi.AerolineaE
{
    public static class OtrosCargosExtension
    {

        /// <summary>
        /// Only the total is read from the CFDI node; key, airline link, UUID and source kind all
        /// come from the caller.
        /// </summary>
        public static OtroCargo MapingCFDIToModel(this CFDI.src.Complementos.Aerolineas.OtrosCargos otrosCargos, string idAerolinea, string uuid, TipoProcedencia TipoProcedencia, Guid guid)
        {
            OtroCargo otrosCargosModel = new OtroCargo();
            try
            {
                // This upper-cased Guid text is the value later passed to CargosExtension as the
                // charge's parent link.
                otrosCargosModel.IdGuidOtroCargo        = guid.ToString().ToUpper();
                otrosCargosModel.TotalOtrosCargos       = otrosCargos.TotalOtrosCargos;
                // Stored as given, and not checked against any existing airline record.
                otrosCargosModel.IdGuidAerolinea        = idAerolinea;
                otrosCargosModel.Procedencia            = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                otrosCargosModel.UUID                   = uuid;
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear el complemento servicios OtrosCargosExtension" + " | " + ex.Message);
            }
            return otrosCargosModel;
        }

        /// <summary>
        /// Key and UUID become empty strings, and the airline link is not set at all, so the model
        /// is tied to no stored row.
        /// </summary>
        public static OtrosCargosModel MapingCFDIToModel(this CFDI.src.Complementos.Aerolineas.OtrosCargos aerolineas)
        {
            OtrosCargosModel otrosCargosModel = new OtrosCargosModel();
            try
            {
                otrosCargosModel.TotalOtrosCargos       = aerolineas.TotalOtrosCargos;
                otrosCargosModel.IdGuidOtroCargo        = "";
                otrosCargosModel.UUID                   = "";
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear el complemento servicios OtrosCargosExtension" + " | " + ex.Message);
            }
            return otrosCargosModel;
        }

        /// <summary>
        /// A failed mapping returns the new empty entity created above rather than null.
        /// </summary>
        public static OtroCargo MapingModelToEntities(this OtrosCargosModel model)
        {
            OtroCargo contribuyente = new OtroCargo();
            try
            {
                IMapper iMapper = new MapperConfiguration(cfg => {
                    cfg.CreateMap<OtrosCargosModel, OtroCargo>();
                }).CreateMapper();
                contribuyente = iMapper.Map<OtrosCargosModel, OtroCargo>(model);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear el complemento servicios OtrosCargosExtension" + " | " + ex.Message);
            }
            return contribuyente;
        }

        /// <summary>
        /// Returns null on failure.
        /// </summary>
        public static IEnumerable<OtrosCargosModel> MapingIEnumerableEntitiesToModel(this IEnumerable<OtroCargo> entidad)
        {
            IEnumerable<OtrosCargosModel> model = null;
            try
            {
                IMapper iMapper = new MapperConfiguration(cfg => {
                    cfg.CreateMap<OtroCargo, OtrosCargosModel>();
                }).CreateMapper();
                model = iMapper.Map<IEnumerable<OtrosCargosModel>>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear el complemento servicios OtrosCargosExtension" + " | " + ex.Message);
            }
            return model;
        }

        /// <summary>
        /// Starts from null, so a failed mapping returns null rather than an empty model.
        /// </summary>
        public static OtrosCargosModel MapingEntitiesToModel(this OtroCargo inmueble)
        {
            OtrosCargosModel model = null;
            try
            {
                IMapper iMapper = new MapperConfiguration(cfg => {
                    cfg.CreateMap<OtroCargo, OtrosCargosModel>();
                }).CreateMapper();
                model = iMapper.Map<OtroCargo, OtrosCargosModel>(inmueble);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear el complemento servicios OtrosCargosExtension" + " | " + ex.Message);
            }
            return model;
        }

    }
}
