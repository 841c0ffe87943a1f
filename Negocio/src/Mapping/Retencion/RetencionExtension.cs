/*
 * Builds the Retencion entity and RetencionModel from several sources. Two hand-written paths fill
 * the entity field by field. One uses the SAT web-service metadata together with the parsed
 * retention held by a ParametrosManagerCSReporterSATBuilder; the other uses the API Retencion
 * object alone. The remaining methods are AutoMapper conversions between the API object, the model
 * and the entity, each creating its configuration per call. Every method logs and swallows
 * exceptions. A hand-written mapping that fails part way returns an entity holding only the fields
 * assigned before the failure. Single-object AutoMapper methods return an empty new instance, and
 * collection methods return null.
 */
using AutoMapper;
using Common.Loggin;
using Common.src.Entidades.Retenciones;
using Common.src.Enum;
using Common.src.Model;
using Negocio.src.Builder;
using System;
using System.Collections.Generic;

namespace Negocio.src.Mapping.Retencion
{
    public static class RetencionExtension
    {
        /// <summary>
        /// Fills the entity from two sources. The web-service metadata supplies parties, dates,
        /// total, type, status, URL and the UUID. The parsed retention, when present, supplies
        /// folio, certificate, receptor, period and the detailed totals. Both getters run before
        /// the try, so any exception they raise reaches the caller. Everything after them is logged
        /// and swallowed.
        /// </summary>
        public static Common.src.Entidades.Retencion Maping(this ParametrosManagerCSReporterSATBuilder parametros)
        {
            var retenciones = new Common.src.Entidades.Retencion();
            var metaDatos = parametros.getCFDIMetaWSSat();
            var retencion = parametros.getRetencion();
            try
            {
                // Formatting a string argument returns the string unchanged, so fechaCFDI1 and
                // fechaCFDI2 hold the trimmed emission and certification date texts.
                // Convert.ToDateTime parses them further down using the current culture. A null
                // date throws here on Trim and ends the mapping before any field is set.
                string fechaCFDI1 = string.Format("{0:yyyy-MM-dd 00:00:00}", metaDatos.fechaEmision.Trim().ToString());
                string fechaCFDI2 = string.Format("{0:yyyy-MM-dd 00:00:00}", metaDatos.fechaCertificacion.Trim().ToString());

                // A missing cancellation date stays null. A present one is parsed, passed through
                // FechaCancelacionUtil.verifcarFechaCancelacion and converted back to DateTime. If
                // DateTime.Parse rejects the text, it throws, and because this step runs first,
                // the catch returns an entity with none of the later fields assigned.
                if (string.IsNullOrEmpty(metaDatos.fechaCancelacion))
                {
                    retenciones.FechaCancelacion = null;
                }
                else
                {
                    retenciones.FechaCancelacion = Convert.ToDateTime(Common.src.Utilerias.FechaCancelacionUtil.verifcarFechaCancelacion(DateTime.Parse(metaDatos?.fechaCancelacion)));
                }
                // When getRetencion() returned null, each retention-derived field falls back: ""
                // for Version, null for the reference fields, and 0.0 for the amounts.
                retenciones.Version = parametros.getRetencion()?.getVersion() ?? "";
                retenciones.RFC_Emisor = metaDatos.emisor.rfc;
                retenciones.RazonSocialEmisor = metaDatos.emisor.razonSocial;
                retenciones.RFC_Receptor = metaDatos.receptor.rfc;
                retenciones.RazonSocialReceptor = metaDatos.receptor.razonSocial;
                retenciones.FechaCertificacion = Convert.ToDateTime(fechaCFDI2);
                retenciones.FechaEmision = Convert.ToDateTime(fechaCFDI1);
                retenciones.PacCertificador = metaDatos.PACCertificador.rfc;
                retenciones.Total = metaDatos.total;
                retenciones.Tipo = metaDatos.tipo;
                retenciones.Estatus = metaDatos.status;
                retenciones.URL = metaDatos.url;
                retenciones.Folio = retencion?.getFolioInt() ?? null;
                retenciones.CveRetenc = retencion?.getCveRetenc() ?? null;
                retenciones.DescRetenc = retencion?.getDescRetenc() ?? null;
                retenciones.Sello = retencion?.getSello() ?? null;
                retenciones.Certificado = retencion?.getCertificado() ?? null;
                retenciones.NoCertificado = retencion?.getNumeroCertificado() ?? null;
                retenciones.LugarExpedicion = retencion?.getLugarExpRetenc() ?? null;
                retenciones.Nacionalidad = retencion?.getReceptor()?.getNacionalidad() ?? null;
                retenciones.Curp = retencion?.getReceptor()?.getCurp() ?? null;
                // The ?. guards only retencion. When retencion is null, the whole chain becomes
                // null and 0.0 is stored. A non-null retention whose getTotales() returns null
                // throws instead, which stops the mapping at this field.
                retenciones.MontoTotalOperacion = retencion?.getTotales().getMontoTotOperacion() ?? 0.0;
                retenciones.MontoTotalGravado = retencion?.getTotales().getMontoTotGrav() ?? 0.0;
                retenciones.MontoTotalExento = retencion?.getTotales().getMontoTotExent() ?? 0.0;
                retenciones.MontoTotalRetenido = retencion?.getTotales().getMontoTotRet() ?? 0.0;
                retenciones.UtilidadBimestral = retencion?.getTotales().getUtilidadBimestral() ?? 0.0;
                retenciones.ISRCorrespondiente = retencion?.getTotales().getISRCorrespondiente() ?? 0.0;
                retenciones.MesIni = retencion?.getPeriodo()?.getMesIni() ?? null;
                retenciones.MesFin = retencion?.getPeriodo()?.getMesFin() ?? null;
                retenciones.Ejercicio = retencion?.getPeriodo()?.getEjercicio() ?? null;
                // The UUID is taken from the metadata folio, not from the parsed document.
                retenciones.UUID = metaDatos.folio;
            }
            catch (Exception Ex)
            {
                LoggerService.LogError("Error en mapear los retenciones | " + Ex.Message, TipoLog.LOG_INFO);
            }
            return retenciones;
        }

        /// <summary>
        /// Builds the same entity from the API document alone. Status, URL and cancellation date
        /// come from its properties instead of service metadata. Unlike Maping, this path also sets
        /// Serie, and it writes a fixed Tipo label rather than reading one.
        /// </summary>
        public static Common.src.Entidades.Retencion MapingModel(this API.CFDI.src.Retenciones.Retencion retencion)
        {
            Common.src.Entidades.Retencion retenciones = new Common.src.Entidades.Retencion();
            try
            {
                // If retencion is null, the ?? yields null and string.Format turns it into an
                // empty string. The same happens in the next line when the timbre fiscal is
                // missing. Convert.ToDateTime rejects the empty string below, so the catch returns
                // an entity with only Version and the four party fields set.
                string fechaCFDI1 = string.Format("{0:yyyy-MM-dd 00:00:00}", retencion?.getFecha().ToString() ?? null);
                string fechaCFDI2 = string.Format("{0:yyyy-MM-dd 00:00:00}", retencion?.getTimbreFiscal()?.getFechaTimbrado().ToString() ?? null);

                retenciones.Version = retencion?.getVersion() ?? "";
                retenciones.RFC_Emisor = retencion?.getEmisor()?.getRFC()?.getRFC() ?? null;
                retenciones.RazonSocialEmisor = retencion?.getEmisor()?.getNombre() ?? null;
                retenciones.RFC_Receptor = retencion?.getReceptor()?.getRFC()?.getRFC() ?? null;
                retenciones.RazonSocialReceptor = retencion?.getReceptor()?.getNombre() ?? null;
                retenciones.FechaCertificacion = Convert.ToDateTime(fechaCFDI2);
                retenciones.FechaEmision = Convert.ToDateTime(fechaCFDI1);
                // From here several calls use retencion without a null guard. getDivisa() and
                // getTotales() have to return objects, or the mapping stops at that field and
                // later fields stay unassigned.
                retenciones.PacCertificador = retencion.getTimbreFiscal()?.getRFCProovedorCertificador()?.getRFC() ?? null;
                retenciones.Total = retencion.getDivisa().getTotal();
                retenciones.Tipo = "Retención";
                retenciones.Estatus = retencion.Estatus;
                retenciones.URL = retencion.PathFull;
                retenciones.UUID = retencion?.getTimbreFiscal()?.getUUID()?.getUUIDMayusculas() ?? null;
                retenciones.Folio = retencion?.getFolioInt() ?? null;
                retenciones.Serie = retencion?.getFolioFiscal()?.getSerie() ?? null;
                retenciones.MontoTotalOperacion = retencion.getTotales().getMontoTotOperacion();
                retenciones.MontoTotalGravado = retencion.getTotales().getMontoTotGrav();
                retenciones.MontoTotalExento = retencion.getTotales().getMontoTotExent();
                retenciones.MontoTotalRetenido = retencion.getTotales().getMontoTotRet();
                retenciones.UtilidadBimestral = retencion.getTotales().getUtilidadBimestral();
                retenciones.ISRCorrespondiente = retencion.getTotales().getISRCorrespondiente();
                retenciones.Curp = retencion?.getReceptor()?.getCurp() ?? null;
                retenciones.Nacionalidad = retencion?.getReceptor()?.getNacionalidad() ?? null;
                retenciones.CveRetenc = retencion?.getCveRetenc() ?? null;
                retenciones.DescRetenc = retencion?.getDescRetenc() ?? null;
                retenciones.Sello = retencion?.getSello() ?? null;
                retenciones.Certificado = retencion?.getCertificado() ?? null;
                retenciones.NoCertificado = retencion?.getNumeroCertificado() ?? null;
                retenciones.MesIni = retencion?.getPeriodo()?.getMesIni() ?? null;
                retenciones.MesFin = retencion?.getPeriodo()?.getMesFin() ?? null;
                retenciones.Ejercicio = retencion?.getPeriodo()?.getEjercicio() ?? null;
                retenciones.LugarExpedicion = retencion?.getLugarExpRetenc() ?? null;
                // Unlike Maping, there is no empty check here: the raw FechaCancelacion goes
                // straight through verifcarFechaCancelacion and DateTime.Parse. This is the last
                // assignment, so a failure here leaves only FechaCancelacion unassigned; every
                // other field has already been copied.
                retenciones.FechaCancelacion = DateTime.Parse(Common.src.Utilerias.FechaCancelacionUtil.verifcarFechaCancelacion(retencion.FechaCancelacion));
            }
            catch (Exception Ex)
            {
                LoggerService.LogError("Error en mapear los retenciones | " + Ex.Message, TipoLog.LOG_INFO);
            }
            return retenciones;
        }

        /// <summary>
        /// Copies members with matching names, using a configuration built on each call. The target
        /// starts as a new instance, so a failure returns an empty entity rather than null.
        /// </summary>
        public static Common.src.Entidades.Retencion MapingModelToEntities(this RetencionModel metadatosModel)
        {
            Common.src.Entidades.Retencion metadatosEntidad = new Common.src.Entidades.Retencion();
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<RetencionModel, Common.src.Entidades.Retencion>();
                });
                IMapper mapper = config.CreateMapper();
                metadatosEntidad = mapper.Map<RetencionModel, Common.src.Entidades.Retencion>(metadatosModel);
            }
            catch (Exception Ex)
            {
                LoggerService.LogError("Error en mapear Metadatos | " + Ex.Message, TipoLog.LOG_INFO);
            }
            return metadatosEntidad;
        }

        /// <summary>
        /// Maps the API document directly to the model by member names. Nothing is set by hand, and
        /// a failure returns a new empty RetencionModel.
        /// </summary>
        public static RetencionModel MapingAPIToModel(this API.CFDI.src.Retenciones.Retencion metadatosModel)
        {
            RetencionModel metadatosEntidad = new RetencionModel();
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<API.CFDI.src.Retenciones.Retencion, RetencionModel>();
                });
                IMapper mapper = config.CreateMapper();
                metadatosEntidad = mapper.Map<API.CFDI.src.Retenciones.Retencion, RetencionModel>(metadatosModel);
            }
            catch (Exception Ex)
            {
                LoggerService.LogError("Error en mapear Metadatos | " + Ex.Message, TipoLog.LOG_INFO);
            }
            return metadatosEntidad;
        }

        /// <summary>
        /// This is the name-based counterpart of MapingModel. Nothing is set by hand here, such as
        /// the fixed Tipo or the date handling; only members AutoMapper matches by name receive
        /// values.
        /// </summary>
        public static Common.src.Entidades.Retencion MapingAPIToEntity(this API.CFDI.src.Retenciones.Retencion metadatosModel)
        {
            Common.src.Entidades.Retencion retencionEntidad = new Common.src.Entidades.Retencion();
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<API.CFDI.src.Retenciones.Retencion, Common.src.Entidades.Retencion>();
                });
                IMapper mapper = config.CreateMapper();
                retencionEntidad = mapper.Map<API.CFDI.src.Retenciones.Retencion, Common.src.Entidades.Retencion>(metadatosModel);
            }
            catch (Exception Ex)
            {
                LoggerService.LogError("Error en mapear Metadatos | " + Ex.Message, TipoLog.LOG_INFO);
            }
            return retencionEntidad;
        }

        /// <summary>
        /// Returns a new empty model on failure. The Premio and TotalesRetencion entity-to-model
        /// methods return null in the same situation.
        /// </summary>
        public static RetencionModel MapingEntitiesToModel(this Common.src.Entidades.Retencion metadata)
        {
            RetencionModel MetadatosModel = new RetencionModel();
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<Common.src.Entidades.Retencion, RetencionModel>();
                });
                IMapper mapper = config.CreateMapper();
                MetadatosModel = mapper.Map<Common.src.Entidades.Retencion, RetencionModel>(metadata);
            }
            catch (Exception Ex)
            {
                LoggerService.LogError("Error en mapear retenciones | " + Ex.Message, TipoLog.LOG_INFO);
            }
            return MetadatosModel;
        }

        /// <summary>
        /// Maps the sequence in one call. Any exception leaves the result null.
        /// </summary>
        public static IEnumerable<RetencionModel> MapingIEnumerableEntitiesToModel(this IEnumerable<Common.src.Entidades.Retencion> metadatos)
        {
            IEnumerable<RetencionModel> metadatosModel = null;
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<Common.src.Entidades.Retencion, RetencionModel>();
                });
                IMapper mapper = config.CreateMapper();
                metadatosModel = mapper.Map<IEnumerable<RetencionModel>>(metadatos);
            }
            catch (Exception Ex)
            {
                LoggerService.LogError("Error en mapear retenciones | " + Ex.Message, TipoLog.LOG_INFO);
            }
            return metadatosModel;
        }

        /// <summary>
        /// Performs the reverse of the previous method and also returns null if mapping throws.
        /// </summary>
        public static IEnumerable<Common.src.Entidades.Retencion> MapingIEnumerableModelToEntities(this IEnumerable<RetencionModel> metadatos)
        {
            IEnumerable<Common.src.Entidades.Retencion> metadatosModel = null;
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<RetencionModel, Common.src.Entidades.Retencion>();
                });
                IMapper mapper = config.CreateMapper();
                metadatosModel = mapper.Map<IEnumerable<Common.src.Entidades.Retencion>>(metadatos);
            }
            catch (Exception Ex)
            {
                LoggerService.LogError("Error en mapear retenciones | " + Ex.Message, TipoLog.LOG_INFO);
            }
            return metadatosModel;
        }
    }
}
