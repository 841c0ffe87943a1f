/*
 * Copies interest-retention data from the CFDI Intereses complement into either the Interes
 * persistence entity or InteresModel, and converts between those two with AutoMapper. The two
 * MapingCFDIToModel overloads differ in return type and in whether UUID and Procedencia come from
 * the caller or are left as empty strings. Model and entity conversions each create a fresh
 * MapperConfiguration keyed on property names, so both classes must keep matching names for values
 * to carry across. Any exception is logged with the interests prefix and swallowed, and the method
 * then returns its fallback.
 */
using AutoMapper;
using Common.Loggin;
using Common.src.Entidades.Retenciones;
using Common.src.Enum;
using Common.src.Model.Retencion;
using CFDI.src.Complementos.Intereses;
using System;
using System.Collections.Generic;

namespace Negocio.src.Mapping.Retencion
{
    /// <summary>
    /// Extension para el mapeo de las clases tipo EF
    /// </summary>
    public static class InteresesExtension
    {
        #region Mapeo del CFDI a los modelos..

        /// <summary>
        /// Returns the Interes entity tied to the given document uuid, with Procedencia encoded
        /// from TipoProcedencia by ParseTipoProcedencia.
        /// </summary>
        public static Common.src.Entidades.Retenciones.Interes
            MapingCFDIToModel(this Intereses intereses,
            string uuid, TipoProcedencia TipoProcedencia)
        {
            Common.src.Entidades.Retenciones.Interes interesModel = new Common.src.Entidades.Retenciones.Interes();

            try
            {
                // The first four fields use null-conditional calls, so a null intereses sets them
                // to null. The direct getMontIntNominal call then throws, and the catch returns
                // the entity with only those nulls assigned.
                interesModel.Version = intereses?.getVersion();
                interesModel.SistFinanciero = intereses?.getSistFinanciero();
                interesModel.RetiroAORESRetInt = intereses?.getRetiroAORESRetInt();
                interesModel.OperFinancDerivad = intereses?.getOperFinancDerivad();
                interesModel.MontIntNominal = intereses.getMontIntNominal();
                interesModel.MontIntReal = intereses.getMontIntReal();
                interesModel.Perdida = intereses.getPerdida();
                // Reached only when every getter succeeded; otherwise UUID and Procedencia keep
                // the entity's defaults.
                interesModel.UUID = uuid;
                interesModel.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
            }
            catch (Exception Ex)
            {
                LoggerService.LogError("Error en mapear los Intereses | " + Ex.Message);
            }

            return interesModel;
        }


        /// <summary>
        /// Same copy as the overload above, but it yields InteresModel and needs no uuid or origin.
        /// </summary>
        public static Common.src.Model.Retencion.InteresModel
            MapingCFDIToModel(this Intereses intereses)
        {
            Common.src.Model.Retencion.InteresModel interesModel = new Common.src.Model.Retencion.InteresModel();

            try
            {
                interesModel.Version = intereses?.getVersion();
                interesModel.SistFinanciero = intereses?.getSistFinanciero();
                interesModel.RetiroAORESRetInt = intereses?.getRetiroAORESRetInt();
                interesModel.OperFinancDerivad = intereses?.getOperFinancDerivad();
                interesModel.MontIntNominal = intereses.getMontIntNominal();
                interesModel.MontIntReal = intereses.getMontIntReal();
                interesModel.Perdida = intereses.getPerdida();
                // These empty strings are set after the amounts, so a failed getter leaves them at
                // the model's own defaults instead.
                interesModel.Procedencia = "";
                interesModel.UUID = "";
            }
            catch (Exception Ex)
            {
                LoggerService.LogError("Error en mapear los Intereses | " + Ex.Message);
            }

            return interesModel;
        }
        #endregion

        #region mapeo del modelo a las entidades..
        public static Common.src.Entidades.Retenciones.Interes
            MapingModelToEntities(this InteresModel model)
        {
            // Starts as a blank entity, which is what the caller gets if configuration or mapping
            // throws.
            Common.src.Entidades.Retenciones.Interes
            interes = new Common.src.Entidades.Retenciones.Interes(); ;

            IMapper mapper;

            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<InteresModel
                    , Common.src.Entidades.Retenciones.Interes>());
                mapper = config.CreateMapper();
                // Properties are matched by name, and any entity member without a same-named model
                // property keeps its default value.
                interes = mapper.Map<InteresModel, Common.src.Entidades.Retenciones.Interes>(model);
            }
            catch (Exception Ex)
            {
                LoggerService.LogError("Error en mapear los Intereses | " + Ex.Message);
            }

            return interes;

        }
        #endregion

        #region mapeo de las entidades a los modelos..
        public static IEnumerable<InteresModel>
            MapingIEnumerableEntitiesToModel(this IEnumerable<Common.src.Entidades.Retenciones.Interes> entidad)
        {
            // Stays null as the collection result when an exception is caught.
            IEnumerable<InteresModel> interesModel = null;
            IMapper mapper;

            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Common.src.Entidades.Retenciones.Interes, InteresModel>());
                mapper = config.CreateMapper();
                // AutoMapper builds the sequence from the single element map declared just above.
                interesModel = mapper.Map<IEnumerable<InteresModel>>(entidad);
            }
            catch (Exception Ex)
            {
                LoggerService.LogError("Error en mapear los Intereses | " + Ex.Message);
            }
            return interesModel;
        }

        public static InteresModel
            MapingEntitiesToModel(this Common.src.Entidades.Retenciones.Interes interes)
        {
            // Null on failure, unlike the blank-entity fallback of MapingModelToEntities.
            InteresModel interesModel = null;

            IMapper mapper;

            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Common.src.Entidades.Retenciones.Interes, InteresModel>());
                mapper = config.CreateMapper();
                interesModel = mapper.Map<Common.src.Entidades.Retenciones.Interes, InteresModel>(interes);
            }
            catch (Exception Ex)
            {
                LoggerService.LogError("Error en mapear los Intereses | " + Ex.Message);
            }

            return interesModel;
        }
        #endregion
    }
}
