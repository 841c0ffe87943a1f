/*
 * Maps derivative-operations retention data, accumulated gain and deductible loss, from the CFDI
 * OperacionesConDerivados complement into the OperacionesConDerivado entity or
 * OperacionesConDerivadosModel. It also converts between entity and model through per-call
 * AutoMapper configurations. The CFDI overloads coalesce both amounts to zero, but they treat a
 * null source differently, so the two can return different results for the same input. Each method
 * logs any exception with the derivatives prefix and returns a fallback instead of rethrowing.
 */
using AutoMapper;
using Common.Loggin;
using Common.src.Entidades.Retenciones;
using Common.src.Enum;
using Common.src.Model.Retencion;
using System;
using System.Collections.Generic;

namespace Negocio.src.Mapping.Retencion
{
    /// <summary>
    /// Extension para el mapeo de las clases tipo EF
    /// </summary>
    public static class OperacionesConDerivadosExtension
    {
        #region Mapeo del CFDI a los modelos..

        /// <summary>
        /// Entity overload: stamps the result with the caller's uuid and the origin code derived
        /// from TipoProcedencia.
        /// </summary>
        public static Common.src.Entidades.Retenciones.OperacionesConDerivado
            MapingCFDIToModel(this CFDI.src.Complementos.OperacionesConDerivados.OperacionesConDerivados operaciones,
            string uuid, TipoProcedencia TipoProcedencia)
        {
            Common.src.Entidades.Retenciones.OperacionesConDerivado operacionesModel = new Common.src.Entidades.Retenciones.OperacionesConDerivado();

            try
            {
                operacionesModel.Version = operaciones?.getVersion();
                // The `?? 0` turns a missing source or a null amount into zero. With a null
                // operaciones, Version becomes null, both amounts become 0, and no getter is
                // called, so UUID and Procedencia are still assigned without reaching the catch.
                operacionesModel.MontGanAcum = operaciones?.getMontGanAcum() ?? 0;
                operacionesModel.MontPerdDed = operaciones?.getMontPerdDed() ?? 0;
                operacionesModel.UUID = uuid;
                operacionesModel.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
            }
            catch (Exception Ex)
            {
                LoggerService.LogError("Error en mapear los Operaciones con derivados | " + Ex.Message);
            }

            return operacionesModel;
        }


        /// <summary>
        /// Model overload that needs no document context; UUID and Procedencia end up as empty
        /// strings.
        /// </summary>
        public static Common.src.Model.Retencion.OperacionesConDerivadosModel
            MapingCFDIToModel(this CFDI.src.Complementos.OperacionesConDerivados.OperacionesConDerivados operaciones)
        {
            Common.src.Model.Retencion.OperacionesConDerivadosModel operacionesModel = new Common.src.Model.Retencion.OperacionesConDerivadosModel();

            try
            {
                // Called directly, unlike the entity overload. A null operaciones throws here, and
                // the returned model keeps its default values for every field.
                operacionesModel.Version = operaciones.getVersion();
                operacionesModel.MontGanAcum = operaciones?.getMontGanAcum() ?? 0;
                // Reached only for a non-null source, where `?? 0` still replaces a null amount
                // with zero.
                operacionesModel.MontPerdDed = operaciones?.getMontPerdDed() ?? 0;
                operacionesModel.Procedencia = "";
                operacionesModel.UUID = "";
            }
            catch (Exception Ex)
            {
                LoggerService.LogError("Error en mapear los Operaciones con derivados | " + Ex.Message);
            }

            return operacionesModel;
        }
        #endregion

        #region mapeo del modelo a las entidades..
        public static Common.src.Entidades.Retenciones.OperacionesConDerivado
            MapingModelToEntities(this OperacionesConDerivadosModel model)
        {
            // Preset blank entity returned if configuration or mapping throws.
            Common.src.Entidades.Retenciones.OperacionesConDerivado
            operaciones = new Common.src.Entidades.Retenciones.OperacionesConDerivado(); ;

            IMapper mapper;

            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<OperacionesConDerivadosModel
                    , Common.src.Entidades.Retenciones.OperacionesConDerivado>());
                mapper = config.CreateMapper();
                // Copies name-matched model properties onto a fresh entity.
                operaciones = mapper.Map<OperacionesConDerivadosModel, Common.src.Entidades.Retenciones.OperacionesConDerivado>(model);
            }
            catch (Exception Ex)
            {
                LoggerService.LogError("Error en mapear los Operaciones con derivados | " + Ex.Message);
            }

            return operaciones;

        }
        #endregion

        #region mapeo de las entidades a los modelos..
        public static IEnumerable<OperacionesConDerivadosModel>
            MapingIEnumerableEntitiesToModel(this IEnumerable<Common.src.Entidades.Retenciones.OperacionesConDerivado> entidad)
        {
            // Null is returned for the collection when the map throws.
            IEnumerable<OperacionesConDerivadosModel> operacionesModel = null;
            IMapper mapper;

            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Common.src.Entidades.Retenciones.OperacionesConDerivado, OperacionesConDerivadosModel>());
                mapper = config.CreateMapper();
                // The collection mapping is derived from the element map above.
                operacionesModel = mapper.Map<IEnumerable<OperacionesConDerivadosModel>>(entidad);
            }
            catch (Exception Ex)
            {
                LoggerService.LogError("Error en mapear los Operaciones con derivados | " + Ex.Message);
            }
            return operacionesModel;
        }

        public static OperacionesConDerivadosModel
            MapingEntitiesToModel(this Common.src.Entidades.Retenciones.OperacionesConDerivado operaciones)
        {
            // Null is both the initial value and the failure result here.
            OperacionesConDerivadosModel operacionesModel = null;

            IMapper mapper;

            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Common.src.Entidades.Retenciones.OperacionesConDerivado, OperacionesConDerivadosModel>());
                mapper = config.CreateMapper();
                // Applies the same entity-to-model map that the collection method declares.
                operacionesModel = mapper.Map<Common.src.Entidades.Retenciones.OperacionesConDerivado, OperacionesConDerivadosModel>(operaciones);
            }
            catch (Exception Ex)
            {
                LoggerService.LogError("Error en mapear los Operaciones con derivados | " + Ex.Message);
            }

            return operacionesModel;
        }
        #endregion
    }
}
