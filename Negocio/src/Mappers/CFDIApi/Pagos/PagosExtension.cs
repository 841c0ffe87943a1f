/*
 * Maps the top-level Pagos complement node, which here carries only its version, between the CFDI
 * Pagos, PagosModel and the Pagos entity from Common.src.Entidades.Pago_. The storage overload
 * also stamps origin, UUID, the node's own Guid and the Guid of its owning comprobante. The model
 * and entity conversions use AutoMapper by property name. Every method logs and swallows
 * exceptions and returns an empty or partial object, or null for the sequence.
 */
using AutoMapper;
using CFDI.src;
using CFDI.src.Complementos.Pagos_;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Nomina._1_1;
using Common.src.Model.Pago;
using System;
using System.Collections.Generic;

namespace Negocio.src.Mappers.CFDIApi.Pagos
{
    using EntidadesPago = Common.src.Entidades.Pago_;

    public static class PagosExtension
    {

        /// <summary>
        /// The CFDI type is written in full because, inside this namespace, the bare name Pagos
        /// resolves to the enclosing namespace Negocio.src.Mappers.CFDIApi.Pagos. idGuidPagos is
        /// the node's own key, and idGuidComprobante links it to its comprobante.
        /// </summary>
        public static EntidadesPago.Pagos MapingCFDIToModel(this CFDI.src.Complementos.Pagos_.Pagos pagosCFDI, string idGuidPagos, TipoProcedencia TipoProcedencia, string uuid,String idGuidComprobante)
        {
            EntidadesPago.Pagos PagosModel = new EntidadesPago.Pagos();
            try
            {
                // Version is read first, so if getVersion throws, every field in the returned
                // entity, including the keys, keeps its default.
                PagosModel.Version = pagosCFDI.getVersion();
                PagosModel.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                PagosModel.UUID = uuid;
                PagosModel.IdGuidPagos = idGuidPagos;
                PagosModel.IdGuidComprobante = idGuidComprobante;
            }
            catch (Exception e)
            {
                LoggerService.LogError($"Error en mapear pagos | {e.Message}", TipoLog.LOG_INFO);
            }

            return PagosModel;
        }

        /// <summary>
        /// Model overload: copies only Version.
        /// </summary>
        public static PagosModel MapingCFDIToModel(this CFDI.src.Complementos.Pagos_.Pagos pagosCFDI)
        {
           PagosModel PagosModel = new PagosModel();
            try
            {
                PagosModel.Version = pagosCFDI.getVersion();
            }
            catch (Exception e)
            {
                LoggerService.LogError($"Error en mapear pagos | {e.Message}", TipoLog.LOG_INFO);
            }

            return PagosModel;
        }



        /// <summary>
        /// AutoMapper copies properties whose names match in PagosModel and the Pagos entity, and
        /// entity-only properties such as the keys keep their defaults unless the model has
        /// same-named ones.
        /// </summary>
        public static EntidadesPago.Pagos MapingModelToEntities(this PagosModel model)
        {
            EntidadesPago.Pagos PagosEntidadModel = new EntidadesPago.Pagos();
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<PagosModel, EntidadesPago.Pagos>());
                IMapper iMapper = config.CreateMapper();
                PagosEntidadModel = iMapper.Map<PagosModel, EntidadesPago.Pagos>(model);
            }
            catch (Exception e)
            {
                // After this logged failure the empty entity created before the try is returned.
                LoggerService.LogError($"Error en mapear Pagos | {e.Message}", TipoLog.LOG_INFO);

            }

            return PagosEntidadModel;
        }
        /// <summary>
        /// Reverse direction, using the same match-by-name rule, with a configuration built on each
        /// call.
        /// </summary>
        public static PagosModel MapingEntitiesToModel(this EntidadesPago.Pagos entidad)
        {
            PagosModel PagosModel = new PagosModel();
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<EntidadesPago.Pagos, PagosModel>());
                IMapper iMapper = config.CreateMapper();
                PagosModel = iMapper.Map<EntidadesPago.Pagos, PagosModel>(entidad);
            }
            catch (Exception e)
            {
                LoggerService.LogError($"Error en mapear Pagos | {e.Message}", TipoLog.LOG_INFO);

            }

            return PagosModel;
        }

        public static IEnumerable<PagosModel> MapingIEnumerableEntitiesToModel(this IEnumerable<EntidadesPago.Pagos> entidad)
        {
            // Stays null if anything throws, unlike the single-item methods.
            IEnumerable<PagosModel> PagosModel = null;
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<EntidadesPago.Pagos, PagosModel>());
                IMapper iMapper = config.CreateMapper();
                PagosModel = iMapper.Map<IEnumerable<PagosModel>>(entidad);
            }
            catch (Exception e)
            {
                LoggerService.LogError($"Error en mapear Pagos | {e.Message}", TipoLog.LOG_INFO);

            }

            return PagosModel;
        }
    }
}
