/*
 * Fills the Dividendo entity and DividendoModel from the Dividendos CFDI complement, and converts
 * between entity and model with AutoMapper. The CFDI overloads flatten the DividOUtil group and
 * the optional Remanente group into one flat object. The entity overload also stores the given
 * uuid and a Procedencia string from TipoProcedencia, while the model overload sets both to empty
 * strings. Each method logs and swallows its own exceptions, so a failure shows up as a partly
 * filled object, an empty object or null.
 */
using Common.Loggin;
using Common.src.Entidades.Retenciones;
using Common.src.Enum;
using Common.src.Model.Retencion;
using CFDI.src.Complementos.Dividendos;
using AutoMapper;
using System;
using System.Collections.Generic;

namespace Negocio.src.Mapping.Retencion
{
    public static class DividendosExtension
    {
        /// <summary>
        /// Avilita el mapeo de Dividendos de Type CFDI a Type Dividendo
        /// </summary>
        /// <param name="dividendos"></param>
        /// <returns></returns>
        public static Dividendo MapingCFDIToModel(this Dividendos dividendos, string uuid, TipoProcedencia TipoProcedencia)
        {
            // The object is created before the try, so values copied before an exception are kept
            // in the returned object.
            Dividendo div = new Dividendo();
            try
            {
                // With a null dividendos, Version and CveTipDivOUtil become null. The unguarded
                // getDividOUtil call on the next line then throws, and everything after it is left
                // unset.
                div.Version = dividendos?.getVersion();
                div.CveTipDivOUtil = dividendos?.getDividOUtil()?.getCveTipDivOUtil();
                // From here on, DividOUtil is read without a null check. A missing group throws on
                // this line and leaves the amounts, TipoSocDistrDiv, ProporcionRem, UUID and
                // Procedencia unset.
                div.MontDivAcumExt = dividendos.getDividOUtil().getMontDivAcumExt();
                div.MontDivAcumNal = dividendos.getDividOUtil().getMontDivAcumNal();
                div.MontISRAcredRetExtranjero = dividendos.getDividOUtil().getMontISRAcredRetExtranjero();
                div.MontISRAcredRetMexico = dividendos.getDividOUtil().getMontISRAcredRetMexico();
                div.MontRetExtDivExt = dividendos.getDividOUtil().getMontRetExtDivExt();
                div.MontISRAcredNal = dividendos.getDividOUtil().getMontISRAcredNal();
                div.TipoSocDistrDiv = dividendos?.getDividOUtil()?.getTipoSocDistrDiv();
                // A missing Remanente group leaves ProporcionRem at its default.
                div.ProporcionRem = dividendos.getRemanente() != null ? dividendos.getRemanente().getProporcionRem() : div.ProporcionRem;
                // UUID and Procedencia come last, so they are set only when every read above
                // succeeds.
                div.UUID = uuid;
                div.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear el Dividendos | " + e.Message, TipoLog.LOG_INFO);
            }
            return div;
        }

        /// <summary>
        /// Avilita el mapeo de Dividendos de Type CFDI a Type DividendoModel
        /// </summary>
        /// <param name="dividendos"></param>
        /// <returns></returns>
        public static DividendoModel MapingCFDIToModel(this Dividendos dividendos)
        {
            DividendoModel planes = new DividendoModel();
            try
            {
                // Unlike in the entity overload, Version is read without a null check. A null
                // dividendos throws here, and the model is returned with no field set.
                planes.Version = dividendos.getVersion();
                planes.CveTipDivOUtil = dividendos?.getDividOUtil()?.getCveTipDivOUtil();
                planes.MontDivAcumExt = dividendos.getDividOUtil().getMontDivAcumExt();
                planes.MontDivAcumNal = dividendos.getDividOUtil().getMontDivAcumNal();
                planes.MontISRAcredRetExtranjero = dividendos.getDividOUtil().getMontISRAcredRetExtranjero();
                planes.MontISRAcredRetMexico = dividendos.getDividOUtil().getMontISRAcredRetMexico();
                planes.MontRetExtDivExt = dividendos.getDividOUtil().getMontRetExtDivExt();
                planes.MontISRAcredNal = dividendos.getDividOUtil().getMontISRAcredNal();
                planes.TipoSocDistrDiv = dividendos?.getDividOUtil()?.getTipoSocDistrDiv();
                planes.ProporcionRem = dividendos.getRemanente() != null ? dividendos.getRemanente().getProporcionRem() : planes.ProporcionRem;
                // This overload has no uuid or origin parameters, so both fields get empty
                // strings. They are reached only when no getter above throws.
                planes.Procedencia = "";
                planes.UUID = "";
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear el Dividendos | " + e.Message, TipoLog.LOG_INFO);
            }
            return planes;
        }

        /// <summary>
        /// Avilita el mapeo de DividendosModel de Type DividendoModel a Type Dividendo
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static Dividendo MapingModelToEntities(this DividendoModel model)
        {
            // On failure, this new empty entity is returned, not null.
            Dividendo detalle = new Dividendo();

            try
            {
                // The configuration is built again on every call with only this type pair, and
                // AutoMapper copies same-named members.
                var config = new MapperConfiguration(cfg => {
                    cfg.CreateMap<DividendoModel, Dividendo>();
                });

                IMapper mapper = config.CreateMapper();
                detalle = mapper.Map<DividendoModel, Dividendo>(model);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear el Dividendos | " + e.Message, TipoLog.LOG_INFO);
            }
            return detalle;
        }

        /// <summary>
        /// Avilita el mapeo de DividendosModel de Type Dividendo a Type DividendoModel
        /// </summary>
        /// <param name="entidad"></param>
        /// <returns>IEnumerable<DividendoModel></returns>
        public static IEnumerable<DividendoModel> MapingIEnumerableEntitiesToModel(this IEnumerable<Dividendo> entidad)
        {

            // The result is null when mapping fails, so callers must handle a null sequence.
            IEnumerable<DividendoModel> detallesModel = null;
            try
            {
                var config = new MapperConfiguration(cfg => {
                    cfg.CreateMap<Dividendo, DividendoModel>();
                });

                IMapper mapper = config.CreateMapper();
                // The sequence is produced from the single element map registered above.
                detallesModel = mapper.Map<IEnumerable<DividendoModel>>(entidad);

            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear el Dividendos | " + e.Message, TipoLog.LOG_INFO);
            }

            return detallesModel;
        }

        /// <summary>
        /// Mapea de Dividendo a DividendoModel
        /// </summary>
        /// <param name="inmueble"></param>
        /// <returns></returns>
        public static DividendoModel MapingEntitiesToModel(this Dividendo inmueble)
        {

            // This method returns null on failure, unlike MapingModelToEntities, which returns an
            // empty entity.
            DividendoModel detallesModel = null;
            try
            {
                var config = new MapperConfiguration(cfg => {
                    cfg.CreateMap<Dividendo, DividendoModel>();
                });

                IMapper mapper = config.CreateMapper();
                detallesModel = mapper.Map<Dividendo, DividendoModel>(inmueble);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear el Dividendo | " + e.Message, TipoLog.LOG_INFO);
            }

            return detallesModel;
        }
    }
}
