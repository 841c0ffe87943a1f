/*
 * Transfers mortgage-interest retention data from the CFDI InteresesHipotecarios complement into
 * the InteresesHipotecario entity or InteresesHipotecariosModel, and converts between entity and
 * model with AutoMapper. Both CFDI overloads read the same getters in the same order. Only the
 * entity overload records the document uuid and origin, while the model overload blanks them.
 * Entity and model conversions build their own name-based map on every call. All methods log
 * failures through LoggerService with a mortgage-interest prefix and return a fallback: a partly
 * filled or blank object, or null for the conversions that start from entities.
 */
using AutoMapper;
using Common.Loggin;
using Common.src.Entidades.Retenciones;
using Common.src.Enum;
using Common.src.Model.Retencion;
using CFDI.src.Complementos.InteresesHipotecarios;
using System;
using System.Collections.Generic;

namespace Negocio.src.Mapping.Retencion
{
    /// <summary>
    /// Extension para el mapeo de las clases tipo EF
    /// </summary>
    public static class InteresesHipotecariosExtension
    {
        #region Mapeo del CFDI a los modelos..

        /// <summary>
        /// Returns the entity rather than the model, and is the only overload here that links the
        /// record to a document uuid.
        /// </summary>
        public static Common.src.Entidades.Retenciones.InteresesHipotecario
            MapingCFDIToModel(this InteresesHipotecarios intereses,
            string uuid, TipoProcedencia TipoProcedencia)
        {
            Common.src.Entidades.Retenciones.InteresesHipotecario interesModel = new Common.src.Entidades.Retenciones.InteresesHipotecario();

            try
            {
                // Only Version and CreditoDeInstFinanc tolerate a null source. The direct
                // getSaldoInsoluto call throws next, so a null intereses yields nulls for those
                // two and defaults for every later field.
                interesModel.Version = intereses?.getVersion();
                interesModel.CreditoDeInstFinanc = intereses?.getCreditoDeInstFinanc();
                interesModel.SaldoInsoluto = intereses.getSaldoInsoluto();
                interesModel.PropDeducDelCredit = intereses.getPropDeducDelCredit();
                interesModel.MontTotIntNominalesDev = intereses.getMontTotIntNominalesDev();
                interesModel.MontTotIntNominalesDevYPag = intereses.getMontTotIntNominalesDevYPag();
                interesModel.MontTotIntRealPagDeduc = intereses.getMontTotIntRealPagDeduc();
                // NumContrato is copied after all amounts, so a failure in any amount getter
                // leaves it unset.
                interesModel.NumContrato = intereses.getNumContrato();
                interesModel.UUID = uuid;
                // Assigned after UUID, so the origin code is present only when every getter above
                // succeeded.
                interesModel.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
            }
            catch (Exception Ex)
            {
                LoggerService.LogError("Error en mapear los InteresesHipotecarios | " + Ex.Message);
            }

            return interesModel;
        }


        /// <summary>
        /// Model variant of the copy above; it takes no uuid or TipoProcedencia and fills those two
        /// fields with empty strings.
        /// </summary>
        public static Common.src.Model.Retencion.InteresesHipotecariosModel
            MapingCFDIToModel(this InteresesHipotecarios intereses)
        {
            Common.src.Model.Retencion.InteresesHipotecariosModel interesModel = new Common.src.Model.Retencion.InteresesHipotecariosModel();

            try
            {
                interesModel.Version = intereses?.getVersion();
                interesModel.CreditoDeInstFinanc = intereses?.getCreditoDeInstFinanc();
                interesModel.SaldoInsoluto = intereses.getSaldoInsoluto();
                interesModel.PropDeducDelCredit = intereses.getPropDeducDelCredit();
                interesModel.MontTotIntNominalesDev = intereses.getMontTotIntNominalesDev();
                interesModel.MontTotIntNominalesDevYPag = intereses.getMontTotIntNominalesDevYPag();
                interesModel.MontTotIntRealPagDeduc = intereses.getMontTotIntRealPagDeduc();
                interesModel.NumContrato = intereses.getNumContrato();
                // Empty strings mark the model as not yet linked to a document; they are skipped
                // if a getter above throws.
                interesModel.Procedencia = "";
                interesModel.UUID = "";
            }
            catch (Exception Ex)
            {
                LoggerService.LogError("Error en mapear los InteresesHipotecarios | " + Ex.Message);
            }

            return interesModel;
        }
        #endregion

        #region mapeo del modelo a las entidades..
        public static Common.src.Entidades.Retenciones.InteresesHipotecario
            MapingModelToEntities(this InteresesHipotecariosModel model)
        {
            // Blank fallback entity returned when mapping fails.
            Common.src.Entidades.Retenciones.InteresesHipotecario
            interes = new Common.src.Entidades.Retenciones.InteresesHipotecario(); ;

            IMapper mapper;

            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<InteresesHipotecariosModel
                    , Common.src.Entidades.Retenciones.InteresesHipotecario>());
                mapper = config.CreateMapper();
                // Copies name-matched properties from the model onto a new entity.
                interes = mapper.Map<InteresesHipotecariosModel, Common.src.Entidades.Retenciones.InteresesHipotecario>(model);
            }
            catch (Exception Ex)
            {
                LoggerService.LogError("Error en mapear los InteresesHipotecarios | " + Ex.Message);
            }

            return interes;

        }
        #endregion

        #region mapeo de las entidades a los modelos..
        public static IEnumerable<InteresesHipotecariosModel>
            MapingIEnumerableEntitiesToModel(this IEnumerable<Common.src.Entidades.Retenciones.InteresesHipotecario> entidad)
        {
            // Collection fallback, returned as null when the map throws.
            IEnumerable<InteresesHipotecariosModel> interesModel = null;
            IMapper mapper;

            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Common.src.Entidades.Retenciones.InteresesHipotecario, InteresesHipotecariosModel>());
                mapper = config.CreateMapper();
                // Each element goes through the entity-to-model map declared on the line above.
                interesModel = mapper.Map<IEnumerable<InteresesHipotecariosModel>>(entidad);
            }
            catch (Exception Ex)
            {
                LoggerService.LogError("Error en mapear los InteresesHipotecarios | " + Ex.Message);
            }
            return interesModel;
        }

        public static InteresesHipotecariosModel
            MapingEntitiesToModel(this Common.src.Entidades.Retenciones.InteresesHipotecario interes)
        {
            // Null is both the initial value and the failure result of this conversion.
            InteresesHipotecariosModel interesModel = null;

            IMapper mapper;

            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Common.src.Entidades.Retenciones.InteresesHipotecario, InteresesHipotecariosModel>());
                mapper = config.CreateMapper();
                // The same map declared by the collection method, applied here to a single entity.
                interesModel = mapper.Map<Common.src.Entidades.Retenciones.InteresesHipotecario, InteresesHipotecariosModel>(interes);
            }
            catch (Exception Ex)
            {
                LoggerService.LogError("Error en mapear los InteresesHipotecarios | " + Ex.Message);
            }

            return interesModel;
        }
        #endregion
    }
}
