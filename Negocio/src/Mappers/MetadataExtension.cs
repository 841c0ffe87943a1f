/*
 * Converts invoice metadata between the shapes the program uses: CFDIMeta to the Metadata and
 * Retencion entities, MetadataFIEL to CFDIMeta one at a time or in bulk, MetadatoSAT lists to
 * MetadataFIEL, and Metadata to and from MetadatosModel. Data can follow these types in a chain:
 * MetadatoSAT to MetadataFIEL to CFDIMeta to Metadata or Retencion. Each method is a stateless
 * extension that builds its result inside a try block. Any exception is logged at LOG_INFO and not
 * rethrown. Callers then get a partly filled or empty object, or null from the collection mappers,
 * instead of an error.
 */
using AutoMapper;
using Common.src.Entidades.Metadatos;
using Common.src.Enum;
using Common.src.Model.Metadata;
using Common.src.Model.Metadata.Common.src.Entidades.Metadatos;
using System;
using System.Collections.Generic;
using SolsaRen;

namespace Negocio.src.Mappers
{
    /// <summary>
    /// Holds no state; each method creates its own result objects, and the AutoMapper methods also
    /// build a new MapperConfiguration on every call.
    /// </summary>
    public static class MetadataExtension
    {
        /// <summary>
        /// Generador de mapper de CFDiMetadata a Metadata
        /// </summary>
        /// <param name="cfdiMeta"></param>
        /// <returns></returns>
        public static Common.src.Entidades.Metadatos.Metadata Maping(this CFDIMeta cfdiMeta)
        {
            // Created before the try so the catch path still returns an object; a null cfdiMeta
            // fails at the first date line and comes back as this empty Metadata.
            Common.src.Entidades.Metadatos.Metadata metadata = new Common.src.Entidades.Metadatos.Metadata();

            try
            {
                // A null date throws here, before any field is set; text that Convert.ToDateTime
                // cannot read under the current culture throws at the conversion below, after the
                // four emisor and receptor fields have already been copied.
                string fechaEmision = string.Format("{0:yyyy-MM-dd 00:00:00}", cfdiMeta.fechaEmision.Trim().ToString());
                string fechaCertificacion = string.Format("{0:yyyy-MM-dd 00:00:00}", cfdiMeta.fechaCertificacion.Trim().ToString());
                // emisor, receptor and PACCertificador must be non-null; a missing one throws into
                // the catch and leaves every later field unset.
                metadata.RFCEmisor = cfdiMeta.emisor.rfc;
                metadata.RazonSocialEmisor = cfdiMeta.emisor.razonSocial;
                metadata.RFCReceptor = cfdiMeta.receptor.rfc;
                metadata.RazonSocialReceptor = cfdiMeta.receptor.razonSocial;
                metadata.FechaCertificacion = Convert.ToDateTime(fechaCertificacion);
                metadata.FechaEmision = Convert.ToDateTime(fechaEmision);
                metadata.PACCertificador = cfdiMeta.PACCertificador.rfc;
                metadata.Total = cfdiMeta.total;
                metadata.Tipo = cfdiMeta.tipo;
                metadata.Status = cfdiMeta.status;
                metadata.URL = cfdiMeta.url;
                metadata.UUID = cfdiMeta.folio;
                // The cancellation date is copied as text, without the date conversion used for
                // the two dates above.
                metadata.FechaCancelacion = cfdiMeta?.fechaCancelacion;
                // A record without a cancellation part leaves these four fields null.
                metadata.Motivo = cfdiMeta?.cancelacion?.motivo;
                metadata.UUIDSutitucion = cfdiMeta?.cancelacion?.uuidSustitucion;
                metadata.Cancelable = cfdiMeta?.cancelacion?.cancelable;
                metadata.EstatusCancelacion = cfdiMeta?.cancelacion?.status;
                // A null Procedencia is stored as "1", while an empty string is kept as it is.
                metadata.Procedencia = cfdiMeta.Procedencia ?? "1";
            }
            catch (Exception ex)
            {
                // Logged with the LOG_INFO type and swallowed, so the caller receives whatever
                // fields were set before the failure.
                Common.Loggin.LoggerService.LogError("Error en mapear los metadatos | " + ex.Message, TipoLog.LOG_INFO);
            }

            return metadata;
        }

        /// <summary>
        /// Generador de mapper de CFDIMeta a Retencion
        /// </summary>
        /// <param name="cfdiMeta"></param>
        /// <returns></returns>
        public static Common.src.Entidades.Retencion MapingRetencion(this CFDIMeta cfdiMeta)
        {
            Common.src.Entidades.Retencion retenciones = new Common.src.Entidades.Retencion();

            try
            {
                // Same date rules as Maping: a null date stops the mapping here, and unreadable
                // text stops it at the conversion further down.
                string fechaEmision = string.Format("{0:yyyy-MM-dd 00:00:00}", cfdiMeta.fechaEmision.Trim().ToString());
                string fechaCertificacion = string.Format("{0:yyyy-MM-dd 00:00:00}", cfdiMeta.fechaCertificacion.Trim().ToString());
                retenciones.RFC_Emisor = cfdiMeta.emisor.rfc;
                retenciones.RazonSocialEmisor = cfdiMeta.emisor.razonSocial;
                retenciones.RFC_Receptor = cfdiMeta.receptor.rfc;
                retenciones.RazonSocialReceptor = cfdiMeta.receptor.razonSocial;
                retenciones.FechaCertificacion = Convert.ToDateTime(fechaCertificacion);
                retenciones.FechaEmision = Convert.ToDateTime(fechaEmision);
                retenciones.PacCertificador = cfdiMeta.PACCertificador.rfc;
                retenciones.Total = cfdiMeta.total;
                retenciones.Tipo = cfdiMeta.tipo;
                retenciones.Estatus = cfdiMeta.status;
                retenciones.URL = cfdiMeta.url;
                retenciones.UUID = cfdiMeta.folio;
                // Null, empty or whitespace cancellation dates become null. Any other text goes
                // through DateTime.Parse with the current culture, and text it cannot read throws
                // into the catch only after every other field has been set, because this is the
                // last assignment.
                retenciones.FechaCancelacion = string.IsNullOrWhiteSpace(cfdiMeta?.fechaCancelacion)
                    ? null
                    : DateTime.Parse(cfdiMeta?.fechaCancelacion);
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear los retenciones | " + ex.Message, TipoLog.LOG_INFO);
            }

            return retenciones;
        }

        public static CFDIMeta MapingToCFDILocalMeta(this MetadataFIEL Meta)
        {
            CFDIMeta cfdiMeta = new CFDIMeta();

            try
            {
                // A null Meta or a null date gives an empty string here rather than an exception,
                // because string.Format writes a null argument as empty.
                string fechaEmision = string.Format("{0:yyyy-MM-dd 00:00:00}", Meta?.FechaEmision?.Trim()?.ToString());
                string fechaCancelacion = string.Format("{0:yyyy-MM-dd 00:00:00}", Meta?.FechaCancelacion?.Trim()?.ToString());
                string fechaCertificacion = string.Format("{0:yyyy-MM-dd 00:00:00}", Meta?.FechaCertificacion?.Trim()?.ToString());

                double Total = 0;

                // Only an exactly empty Total skips parsing and keeps 0. A null Total also enters
                // this branch, and double.Parse then throws into the catch before any field is
                // copied, so a null Meta ends the mapping here too.
                if (Meta?.Total != "")
                {
                    // A currency sign is stripped before parsing: "$150.00" becomes "150.00" and
                    // parses to 150 under a culture that uses a dot as its decimal separator.
                    string monto = Meta?.Total?.Replace("$", "");
                    Total = double.Parse(monto);
                }

                // These nested assignments assume the new CFDIMeta already holds emisor, receptor,
                // PACCertificador and cancelacion objects; a null one throws into the catch.
                cfdiMeta.emisor.rfc = Meta?.RFCEmisor;
                cfdiMeta.emisor.razonSocial = Meta?.RazonSocialEmisor;
                cfdiMeta.receptor.rfc = Meta?.RFCReceptor;
                cfdiMeta.receptor.razonSocial = Meta?.RazonSocialReceptor;
                cfdiMeta.fechaCertificacion = fechaCertificacion;
                cfdiMeta.fechaEmision = fechaEmision;
                cfdiMeta.PACCertificador.rfc = Meta?.PACCertificador;
                cfdiMeta.total = Total;
                cfdiMeta.tipo = Meta?.Tipo;
                cfdiMeta.status = Meta?.Status;
                // url is always empty here, and cancelacion's cancelable and status members are
                // not filled by this mapping.
                cfdiMeta.url = "";
                // Receives the trimmed cancellation text, or an empty string when the source has
                // none.
                cfdiMeta.fechaCancelacion = fechaCancelacion;
                cfdiMeta.folio = Meta?.UUID;
                cfdiMeta.cancelacion.motivo = Meta?.Motivo;
                cfdiMeta.cancelacion.uuidSustitucion = Meta?.UUIDSustitucion;
            }
            catch (Exception ex)
            {
                // On failure the returned CFDIMeta keeps whatever was copied before the exception.
                Common.Loggin.LoggerService.LogError("Error en mapear los metadatos | " + ex.Message, TipoLog.LOG_INFO);
            }

            return cfdiMeta;
        }

        /// <summary>
        /// Unlike MapingToCFDILocalMeta, this method reads Meta without null-conditionals on the
        /// dates and Total, trims nothing and keeps any "$" sign. So a null Meta, a null
        /// FechaCertificacion, or a Total such as "$150.00" (which double.Parse rejects) throws
        /// into the catch.
        /// </summary>
        public static CFDIMeta MapingToCFDIMeta(this MetadataFIEL Meta)
        {
            CFDIMeta cfdiMeta = new CFDIMeta();

            try
            {
                // FechaCertificacion is the only date passed through string.Format; FechaEmision
                // and FechaCancelacion are copied below exactly as given.
                string fechaCertificacion = string.Format("{0:yyyy-MM-dd 00:00:00}", Meta.FechaCertificacion.ToString());

                double Total = 0;

                // Same rule as before: only "" keeps 0. A null Total or text that double.Parse
                // rejects ends the mapping here, with emisor and every later field unset.
                if (Meta.Total != "")
                {
                    Total = double.Parse(Meta.Total);
                }
                cfdiMeta.emisor.rfc = Meta.RFCEmisor;
                cfdiMeta.emisor.razonSocial = Meta.RazonSocialEmisor;
                cfdiMeta.receptor.rfc = Meta.RFCReceptor;
                cfdiMeta.receptor.razonSocial = Meta.RazonSocialReceptor;
                cfdiMeta.fechaCertificacion = fechaCertificacion;
                cfdiMeta.fechaEmision = Meta.FechaEmision;
                cfdiMeta.PACCertificador.rfc = Meta.PACCertificador;
                cfdiMeta.total = Total;
                cfdiMeta.tipo = Meta.Tipo;
                cfdiMeta.status = Meta.Status;
                cfdiMeta.url = "";
                cfdiMeta.fechaCancelacion = Meta.FechaCancelacion;
                cfdiMeta.folio = Meta.UUID;
                cfdiMeta.cancelacion.motivo = Meta?.Motivo;
                cfdiMeta.cancelacion.uuidSustitucion = Meta?.UUIDSustitucion;
            }
            catch (Exception ex)
            {
                // Returns the partly filled CFDIMeta after logging, as the other single-record
                // mappers do.
                Common.Loggin.LoggerService.LogError("Error en mapear los metadatos | " + ex.Message, TipoLog.LOG_INFO);
            }

            return cfdiMeta;
        }

        /// <summary>
        /// Performs the same steps in the same order as MapingToCFDIMeta, with the same null and
        /// Total rules, so both produce the same CFDIMeta for the same input.
        /// </summary>
        public static CFDIMeta MapingToCFDIMetadataLocal(this MetadataFIEL Meta)
        {
            CFDIMeta cfdiMeta = new CFDIMeta();

            try
            {
                string fechaCertificacion = string.Format("{0:yyyy-MM-dd 00:00:00}", Meta.FechaCertificacion.ToString());

                double Total = 0;

                if (Meta.Total != "")
                {
                    Total = double.Parse(Meta.Total);
                }
                cfdiMeta.emisor.rfc = Meta.RFCEmisor;
                cfdiMeta.emisor.razonSocial = Meta.RazonSocialEmisor;
                cfdiMeta.receptor.rfc = Meta.RFCReceptor;
                cfdiMeta.receptor.razonSocial = Meta.RazonSocialReceptor;
                cfdiMeta.fechaCertificacion = fechaCertificacion;
                cfdiMeta.fechaEmision = Meta.FechaEmision;
                cfdiMeta.PACCertificador.rfc = Meta.PACCertificador;
                cfdiMeta.total = Total;
                cfdiMeta.tipo = Meta.Tipo;
                cfdiMeta.status = Meta.Status;
                cfdiMeta.url = "";
                cfdiMeta.fechaCancelacion = Meta.FechaCancelacion;
                cfdiMeta.folio = Meta.UUID;
                cfdiMeta.cancelacion.motivo = Meta?.Motivo;
                cfdiMeta.cancelacion.uuidSustitucion = Meta?.UUIDSustitucion;
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear los metadatos | " + ex.Message, TipoLog.LOG_INFO);
            }

            return cfdiMeta;
        }

        public static Common.src.Entidades.Metadatos.Metadata MapingModelToEntities(this MetadatosModel metadatosModel)
        {
            // Returned as an empty Metadata if building the configuration or mapping throws.
            Common.src.Entidades.Metadatos.Metadata metaEntities = new Common.src.Entidades.Metadatos.Metadata();

            try
            {
                // With a bare CreateMap, only properties whose names match between MetadatosModel
                // and Metadata are copied; destination members without a match keep their
                // defaults.
                MapperConfiguration config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<MetadatosModel, Common.src.Entidades.Metadatos.Metadata>();
                });

                IMapper mapper = config.CreateMapper();
                metaEntities = mapper.Map<MetadatosModel, Common.src.Entidades.Metadatos.Metadata>(metadatosModel);
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear Metadatos | " + ex.Message, TipoLog.LOG_INFO);
            }

            return metaEntities;
        }

        public static MetadatosModel MapingEntitiesToModel(this Common.src.Entidades.Metadatos.Metadata metadata)
        {
            // Returned as an empty model if the configuration or the mapping throws.
            MetadatosModel metadatosModel = new MetadatosModel();

            try
            {
                // Reverse of MapingModelToEntities: the same name-matching rule applies, now from
                // Metadata to MetadatosModel.
                MapperConfiguration config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<Common.src.Entidades.Metadatos.Metadata, MetadatosModel>();
                });

                IMapper mapper = config.CreateMapper();
                metadatosModel = mapper.Map<Common.src.Entidades.Metadatos.Metadata, MetadatosModel>(metadata);
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear metadatos | " + ex.Message, TipoLog.LOG_INFO);
            }

            return metadatosModel;
        }

        public static IEnumerable<MetadatosModel> MapingIEnumerableEntitiesToModel(this IEnumerable<Common.src.Entidades.Metadatos.Metadata> metadatos)
        {
            // Stays null when configuration or mapping throws, so callers must handle a null
            // sequence.
            IEnumerable<MetadatosModel> metadatosModel = null;

            try
            {
                MapperConfiguration config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<Common.src.Entidades.Metadatos.Metadata, MetadatosModel>();
                });

                IMapper mapper = config.CreateMapper();
                // Mapping to IEnumerable runs each element through the single
                // Metadata-to-MetadatosModel map configured above.
                metadatosModel = mapper.Map<IEnumerable<MetadatosModel>>(metadatos);
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear metadatos | " + ex.Message, TipoLog.LOG_INFO);
            }

            return metadatosModel;
        }

        public static IEnumerable<CFDIMeta> MapingIEnumerableToCFDIMeta(this IEnumerable<MetadataFIEL> metadatos)
        {
            // Stays null when configuration or mapping throws.
            IEnumerable<CFDIMeta> metadataCFDIMeta = null;

            try
            {
                // Each destination member, including nested emisor, receptor, PACCertificador and
                // cancelacion members, is named explicitly with ForPath because source and
                // destination names differ. An empty Total is replaced with "0" before it reaches
                // the numeric total, and url is always set to empty.
                MapperConfiguration config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<MetadataFIEL, CFDIMeta>()
                  .ForPath(dest => dest.folio, opt => opt.MapFrom(source => source.UUID))
                  .ForPath(dest => dest.emisor.rfc, opt => opt.MapFrom(source => source.RFCEmisor))
                  .ForPath(dest => dest.emisor.razonSocial, opt => opt.MapFrom(source => source.RazonSocialEmisor))
                  .ForPath(dest => dest.receptor.rfc, opt => opt.MapFrom(source => source.RFCReceptor))
                  .ForPath(dest => dest.receptor.razonSocial, opt => opt.MapFrom(source => source.RazonSocialReceptor))
                  .ForPath(dest => dest.fechaCancelacion, opt => opt.MapFrom(source => source.FechaCancelacion))
                  .ForPath(dest => dest.PACCertificador.rfc, opt => opt.MapFrom(source => source.PACCertificador))
                  .ForPath(dest => dest.total, opt => opt.MapFrom(source => source.Total.Length > 0 ? source.Total : "0"))
                  .ForPath(dest => dest.fechaEmision, opt => opt.MapFrom(source => source.FechaEmision))
                  .ForPath(dest => dest.status, opt => opt.MapFrom(source => source.Status))
                  .ForPath(dest => dest.url, opt => opt.MapFrom(source => ""))
                  .ForPath(dest => dest.fechaCertificacion, opt => opt.MapFrom(source => source.FechaCertificacion))
                  .ForPath(dest => dest.tipo, opt => opt.MapFrom(source => source.Tipo))
                  .ForPath(dest => dest.cancelacion.motivo, opt => opt.MapFrom(source => source.Motivo))
                  .ForPath(dest => dest.cancelacion.uuidSustitucion, opt => opt.MapFrom(source => source.UUIDSustitucion));

                });

                IMapper mapper = config.CreateMapper();
                // Each MetadataFIEL in the input becomes one CFDIMeta through the map above.
                metadataCFDIMeta = mapper.Map<IEnumerable<CFDIMeta>>(metadatos);
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear metadatos | " + ex.Message, TipoLog.LOG_INFO);
            }

            return metadataCFDIMeta;
        }

        public static IEnumerable<CFDIMeta> MapingIEnumerableToCFDIMetaFIEL(this IEnumerable<MetadataFIEL> metadatos)
        {
            // Stays null when configuration or mapping throws.
            IEnumerable<CFDIMeta> metadataCFDIMeta = null;

            try
            {
                MapperConfiguration config = new MapperConfiguration(cfg =>
                {
                   // Uses the same fifteen paths as MapingIEnumerableToCFDIMeta. The difference is
                   // that every text source except UUID and Total is replaced with "" when null,
                   // so those CFDIMeta strings come out empty instead of null.
                   cfg.CreateMap<MetadataFIEL, CFDIMeta>()
                  .ForPath(dest => dest.folio, opt => opt.MapFrom(source => source.UUID))
                  .ForPath(dest => dest.emisor.rfc, opt => opt.MapFrom(source => source.RFCEmisor ?? ""))
                  .ForPath(dest => dest.emisor.razonSocial, opt => opt.MapFrom(source => source.RazonSocialEmisor ?? ""))
                  .ForPath(dest => dest.receptor.rfc, opt => opt.MapFrom(source => source.RFCReceptor ?? ""))
                  .ForPath(dest => dest.receptor.razonSocial, opt => opt.MapFrom(source => source.RazonSocialReceptor ?? ""))
                  .ForPath(dest => dest.fechaCancelacion, opt => opt.MapFrom(source => source.FechaCancelacion ?? ""))
                  .ForPath(dest => dest.PACCertificador.rfc, opt => opt.MapFrom(source => source.PACCertificador ?? ""))
                  .ForPath(dest => dest.total, opt => opt.MapFrom(source => source.Total.Length > 0 ? source.Total : "0"))
                  .ForPath(dest => dest.fechaEmision, opt => opt.MapFrom(source => source.FechaEmision ?? ""))
                  .ForPath(dest => dest.status, opt => opt.MapFrom(source => source.Status ?? ""))
                  .ForPath(dest => dest.url, opt => opt.MapFrom(source => ""))
                  .ForPath(dest => dest.fechaCertificacion, opt => opt.MapFrom(source => source.FechaCertificacion ?? ""))
                  .ForPath(dest => dest.tipo, opt => opt.MapFrom(source => source.Tipo ?? ""))
                  .ForPath(dest => dest.cancelacion.motivo, opt => opt.MapFrom(source => source.Motivo ?? ""))
                  .ForPath(dest => dest.cancelacion.uuidSustitucion, opt => opt.MapFrom(source => source.UUIDSustitucion ?? ""));
                });

                IMapper mapper = config.CreateMapper();
                metadataCFDIMeta = mapper.Map<IEnumerable<CFDIMeta>>(metadatos);
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear metadatos | " + ex.Message, TipoLog.LOG_INFO);
            }

            return metadataCFDIMeta;
        }

        public static IEnumerable<MetadataFIEL> MapingIEnumerableMetadaLocalToMetadataFIEL(this List<MetadatoSAT> metadatos)
        {
            // Stays null when configuration or mapping throws.
            IEnumerable<MetadataFIEL> metadataFIEL = null;

            try
            {
                MapperConfiguration config = new MapperConfiguration(cfg =>
                {
                    // Renames the SAT list fields to MetadataFIEL names, for example NombreEmisor
                    // to RazonSocialEmisor, RfcPac to PACCertificador and EfectoComprobante to
                    // Tipo. A null Monto becomes "0", which then passes the Total.Length > 0 check
                    // in the CFDIMeta collection mappers; an empty Monto stays empty and is turned
                    // into "0" there instead.
                    cfg.CreateMap<MetadatoSAT, MetadataFIEL>()
                  .ForPath(dest => dest.UUID, opt => opt.MapFrom(source => source.Uuid))
                  .ForPath(dest => dest.RFCEmisor, opt => opt.MapFrom(source => source.RfcEmisor))
                  .ForPath(dest => dest.RazonSocialEmisor, opt => opt.MapFrom(source => source.NombreEmisor))
                  .ForPath(dest => dest.RFCReceptor, opt => opt.MapFrom(source => source.RfcReceptor))
                  .ForPath(dest => dest.RazonSocialReceptor, opt => opt.MapFrom(source => source.NombreReceptor))
                  .ForPath(dest => dest.FechaCancelacion, opt => opt.MapFrom(source => source.FechaCancelacion))
                  .ForPath(dest => dest.PACCertificador, opt => opt.MapFrom(source => source.RfcPac))
                  .ForPath(dest => dest.Total, opt => opt.MapFrom(source => source.Monto ?? "0"))
                  .ForPath(dest => dest.FechaEmision, opt => opt.MapFrom(source => source.FechaEmision))
                  .ForPath(dest => dest.Status, opt => opt.MapFrom(source => source.Estatus))
                  .ForPath(dest => dest.FechaCertificacion, opt => opt.MapFrom(source => source.FechaCertificacionSat))
                  .ForPath(dest => dest.Tipo, opt => opt.MapFrom(source => source.EfectoComprobante))
                  .ForPath(dest => dest.Motivo, opt => opt.MapFrom(source => source.Motivo))
                  .ForPath(dest => dest.UUIDSustitucion, opt => opt.MapFrom(source => source.UuidSustitucion));
                });

                IMapper mapper = config.CreateMapper();
                // The List is mapped element by element into a sequence of MetadataFIEL, one per
                // MetadatoSAT.
                metadataFIEL = mapper.Map<IEnumerable<MetadataFIEL>>(metadatos);
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear metadatos | " + ex.Message, TipoLog.LOG_INFO);
            }

            return metadataFIEL;
        }
    }
}
