/*
 * Converts the digital-platform services add-on between three shapes: the parsed receipt object,
 * the stored entity and the display model. The two direct mappers read each getter through a
 * null-conditional, so a missing add-on still yields an object instead of an exception. The four
 * AutoMapper methods each build their own one-map configuration, keep no shared state, and can be
 * called in any order. They differ on failure: the methods that return an entity give back a new
 * empty object, while the two that read an entity return null.
 */
using CFDI.src.Complementos.ServiciosPlataformasTecnologicas;
using Common.src.Entidades.Retenciones;
using Common.src.Enum;
using Common.src.Model.Retencion;
using AutoMapper;
using System;
using System.Collections.Generic;
using Common.Loggin;

namespace Negocio.src.Mapping.Retencion
{
    /// <summary>
    /// Static mappers for the digital-platform services add-on. Failures are logged and a partly
    /// filled object is returned.
    /// </summary>
    public static class ServiciosPlataformasTecnologicasExtension
    {
        /// <summary>
        /// A null add-on gives null version, periodicity and service count and zero amounts. UUID
        /// and origin link the row to its receipt and are assigned last.
        /// </summary>
        public static ServiciosPlataformasTecnologica MapingCFDIToModel(this CFDI.src.Complementos.ServiciosPlataformasTecnologicas.ServiciosPlataformasTecnologicas serviciosPlataformas, string uuid, TipoProcedencia TipoProcedencia)
        {
            ServiciosPlataformasTecnologica serviciosPlataformastecnologicas = new ServiciosPlataformasTecnologica();
            try
            {
                // The `?? null` adds nothing, so these three fields take exactly what the getter
                // returns, null included.
                serviciosPlataformastecnologicas.Version = serviciosPlataformas?.getVersion()   ?? null;
                serviciosPlataformastecnologicas.Periodicidad = serviciosPlataformas?.getPeriodicidad()   ?? null;
                serviciosPlataformastecnologicas.NumServ = serviciosPlataformas?.getNumServ()   ?? null;
                // The 0 fallback means a stored zero amount cannot be told apart from a missing
                // add-on.
                serviciosPlataformastecnologicas.MonTotServSIVA = serviciosPlataformas?.getMonTotServSIVA() ?? 0;
                serviciosPlataformastecnologicas.TotalIVATrasladado = serviciosPlataformas?.getTotalIVATrasladado() ?? 0;
                serviciosPlataformastecnologicas.TotalIVARetenido = serviciosPlataformas?.getTotalIVARetenido() ?? 0;
                serviciosPlataformastecnologicas.TotalISRRetenido = serviciosPlataformas?.getTotalISRRetenido() ?? 0;
                serviciosPlataformastecnologicas.DifIVAEntregadoPrestServ = serviciosPlataformas?.getDifIVAEntregadoPrestServ() ?? 0;
                serviciosPlataformastecnologicas.MonTotalporUsoPlataforma = serviciosPlataformas?.getMonTotalporUsoPlataforma() ?? 0;
                serviciosPlataformastecnologicas.MonTotalContribucionGubernamental = serviciosPlataformas?.getMonTotalContribucionGubernamental() ?? 0;
                // Unlike the other fields, UUID and origin come from the arguments rather than the
                // add-on, so they are set even when the add-on is null.
                serviciosPlataformastecnologicas.UUID = uuid;
                // The origin enum is turned into the string form stored in Procedencia by the
                // shared converter.
                serviciosPlataformastecnologicas.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
            }
            catch (Exception Ex)
            {
                // Fields assigned before the throw keep their values, and the partly filled object
                // is still returned below.
                LoggerService.LogError("Error en mapear el ServiciosPlataformasTecnologica | " + Ex.Message, TipoLog.LOG_INFO);
            }
            return serviciosPlataformastecnologicas;
        }

        /// <summary>
        /// Display variant: the same values without receipt context. Origin and UUID are empty
        /// strings, which may not match entities keyed by UUID.
        /// </summary>
        public static ServiciosPlataformasTecnologicaModel MapingCFDIToModel(this CFDI.src.Complementos.ServiciosPlataformasTecnologicas.ServiciosPlataformasTecnologicas serviciosPlataformas)
        {
            ServiciosPlataformasTecnologicaModel serviciosPlataformastecnologicas = new ServiciosPlataformasTecnologicaModel();
            try
            {
                serviciosPlataformastecnologicas.Version = serviciosPlataformas?.getVersion() ?? null;
                serviciosPlataformastecnologicas.Periodicidad = serviciosPlataformas?.getPeriodicidad() ?? null;
                serviciosPlataformastecnologicas.NumServ = serviciosPlataformas?.getNumServ() ?? null;
                serviciosPlataformastecnologicas.MonTotServSIVA = serviciosPlataformas?.getMonTotServSIVA() ?? 0;
                serviciosPlataformastecnologicas.TotalIVATrasladado = serviciosPlataformas?.getTotalIVATrasladado() ?? 0;
                serviciosPlataformastecnologicas.TotalIVARetenido = serviciosPlataformas?.getTotalIVARetenido() ?? 0;
                serviciosPlataformastecnologicas.TotalISRRetenido = serviciosPlataformas?.getTotalISRRetenido() ?? 0;
                serviciosPlataformastecnologicas.DifIVAEntregadoPrestServ = serviciosPlataformas?.getDifIVAEntregadoPrestServ() ?? 0;
                serviciosPlataformastecnologicas.MonTotalporUsoPlataforma = serviciosPlataformas?.getMonTotalporUsoPlataforma() ?? 0;
                serviciosPlataformastecnologicas.MonTotalContribucionGubernamental = serviciosPlataformas?.getMonTotalContribucionGubernamental() ?? 0;
                // Empty strings are used here, whereas the stored variant always fills these two
                // from its arguments.
                serviciosPlataformastecnologicas.Procedencia = "";
                serviciosPlataformastecnologicas.UUID = "";
            }
            catch (Exception Ex)
            {
                LoggerService.LogError("Error en mapear el ServiciosPlataformasTecnologica | " + Ex.Message, TipoLog.LOG_INFO);
            }
            return serviciosPlataformastecnologicas;
        }

        /// <summary>
        /// Configuration is rebuilt per call and matches by name. On error the caller gets an empty
        /// entity.
        /// </summary>
        public static ServiciosPlataformasTecnologica MapingModelToEntities(this ServiciosPlataformasTecnologicaModel model)
        {
            ServiciosPlataformasTecnologica serviciosPlataformastecnologicas = new ServiciosPlataformasTecnologica();
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<ServiciosPlataformasTecnologicaModel, ServiciosPlataformasTecnologica>();
                });
                IMapper mapper = config.CreateMapper();
                // Map returns a new destination instead of filling the preallocated one, so the
                // initial instance is only the failure result. With AutoMapper defaults a null
                // model maps to null, so a null comes back in that case rather than an empty
                // entity.
                serviciosPlataformastecnologicas = mapper.Map<ServiciosPlataformasTecnologicaModel, ServiciosPlataformasTecnologica>(model);
            }
            catch (Exception Ex)
            {
                LoggerService.LogError("Error en mapear el ServiciosPlataformasTecnologica | " + Ex.Message, TipoLog.LOG_INFO);
            }
            return serviciosPlataformastecnologicas;
        }

        /// <summary>
        /// Returns null if mapping fails. An empty input sequence maps to an empty result.
        /// </summary>
        public static IEnumerable<ServiciosPlataformasTecnologicaModel> MapingIEnumerableEntitiesToModel(this IEnumerable<ServiciosPlataformasTecnologica> entidad)
        {
            // Null stays here only if Map throws, so a null result marks a failed mapping.
            IEnumerable<ServiciosPlataformasTecnologicaModel> serviciosPlataformastecnologicas = null;
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<ServiciosPlataformasTecnologica, ServiciosPlataformasTecnologicaModel>();
                });
                IMapper mapper = config.CreateMapper();
                // Under AutoMapper defaults a null input sequence also maps to an empty one, so
                // null input does not produce a null result. Example: two entities give two
                // models, with members copied by name.
                serviciosPlataformastecnologicas = mapper.Map<IEnumerable<ServiciosPlataformasTecnologicaModel>>(entidad);
            }
            catch (Exception Ex)
            {
                LoggerService.LogError("Error en mapear el ServiciosPlataformasTecnologica | " + Ex.Message, TipoLog.LOG_INFO);
            }
            return serviciosPlataformastecnologicas;
        }

        /// <summary>
        /// Returns null on failure, so callers must check it before reading fields.
        /// </summary>
        public static ServiciosPlataformasTecnologicaModel MapingEntitiesToModel(this ServiciosPlataformasTecnologica inmueble)
        {
            // Stays null when mapping throws; callers get no empty model to fall back on.
            ServiciosPlataformasTecnologicaModel mapeo = null;
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<ServiciosPlataformasTecnologica, ServiciosPlataformasTecnologicaModel>();
                });
                IMapper mapper = config.CreateMapper();
                // Under AutoMapper defaults a null inmueble also maps to null, so callers cannot
                // tell a null argument from a failure by the result alone.
                mapeo = mapper.Map<ServiciosPlataformasTecnologica, ServiciosPlataformasTecnologicaModel>(inmueble);
            }
            catch (Exception Ex)
            {
                LoggerService.LogError("Error en mapear el ServiciosPlataformasTecnologica | " + Ex.Message, TipoLog.LOG_INFO);
            }
            // The log written in the catch above is the only record of which case occurred.
            return mapeo;
        }
    }
}
