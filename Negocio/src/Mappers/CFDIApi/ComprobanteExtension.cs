/*
 * Converts a parsed invoice into either the stored Comprobante entity or a ComprobanteModel,
 * converts between entity and model with AutoMapper, and turns models into
 * ComprobanteNorvinixModel report rows. The two hand-written MapingCFDIToModel overloads read the
 * invoice through its getters and the calcular helpers, field by field. The other methods each
 * build a fresh AutoMapper configuration on every call, so no mapping state is shared between
 * calls or between methods. Single-object methods return a default-constructed object when mapping
 * fails, while the collection and report methods return null, so callers must check for both.
 */
using AutoMapper;
using Common.Loggin;
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Norvinix;


using Common.src.Utilerias;
using System;
using System.Collections.Generic;
using ComprobanteCFDI = CFDI.src.Comprobante;

namespace Negocio.src.Mappers.CFDIApi
{
    /// <summary>
    /// Static helpers that turn a parsed invoice into the stored entity or the model, and turn
    /// models into report rows. Every method catches its own exceptions, logs them under
    /// TipoLog.LOG_INFO and returns whatever it had built so far, so callers get no exception when
    /// mapping fails.
    /// </summary>
    public static class ComprobanteExtension
    {
        /// <summary>
        /// Builds the entity field by field. Assignments run top to bottom, so a throw keeps every
        /// field set before the failing line and leaves the rest at their defaults. For example, if
        /// getDivisa() returns null at SubTotal, the fields from UUID through CondicionesPago are
        /// filled and everything from SubTotal down is not. The caller supplies idGuidComprobante
        /// and TipoProcedencia, because the invoice does not carry them.
        /// </summary>
        public static Comprobante MapingCFDIToModel(this ComprobanteCFDI comprobanteCFDI, TipoProcedencia TipoProcedencia, string idGuidComprobante)
        {
            // Created outside the try so the catch can still return the partly filled object.
            Comprobante comprobante = new Comprobante();
            // Read once before any mapping, so FechaProcesado records when this mapping ran, not
            // the invoice's own Fecha.
            DateTime horaEmisionEmitir = DateTime.Now;

            try
            {
                comprobante.IdGuidComprobante = idGuidComprobante;
                // The UUID comes from the timbre fiscal and is taken in upper case through
                // getUUIDMayusculas. The null-conditionals leave UUID null when there is no stamp
                // or no UUID.
                comprobante.UUID = comprobanteCFDI.getTimbreFiscal()?.getUUID()?.getUUIDMayusculas();
                comprobante.Version = comprobanteCFDI?.getVersion();
                comprobante.Serie = comprobanteCFDI?.getFolioFiscal()?.getSerie();
                comprobante.Folio = comprobanteCFDI?.getFolioFiscal()?.getFolio();
                // getFecha is called without a null-conditional, unlike the neighbouring fields.
                comprobante.Fecha = comprobanteCFDI.getFecha();
                comprobante.Sello = comprobanteCFDI?.getSello();
                comprobante.FormaPago = comprobanteCFDI?.getDetallePago()?.getFormaPago();
                comprobante.NumeroCertificado = comprobanteCFDI?.getNumeroCertificado();
                comprobante.Certificado = comprobanteCFDI?.getCertificado();
                comprobante.CondicionesPago = comprobanteCFDI?.getDetallePago()?.getCondicionPago();
                // getDivisa() has no null guard here or on the next two totals, so an invoice
                // without it stops mapping at this line.
                comprobante.SubTotal = comprobanteCFDI.getDivisa().getSubTotal();
                comprobante.Descuento = comprobanteCFDI.getDivisa().getDescuento();
                comprobante.MotivoDescuento = comprobanteCFDI?.getMotivoDescuento();
                comprobante.Moneda = comprobanteCFDI?.getMoneda();
                comprobante.TipoCambio = comprobanteCFDI?.getTipoCambio();
                comprobante.Total = comprobanteCFDI.getDivisa().getTotal();
                // The entity stores the key that PaseTipoComprobante.parseCadenaToClave derives
                // from the raw type string. The model overload copies the raw string instead.
                comprobante.TipoComprobante = PaseTipoComprobante.parseCadenaToClave(comprobanteCFDI?.getTipoComprobante());
                comprobante.MetodoPago = comprobanteCFDI?.getDetallePago()?.getMetodoPago();
                comprobante.LugarExpedicion = comprobanteCFDI?.getLugarExpedido();
                comprobante.Confirmacion = comprobanteCFDI?.getConfirmacion();
                comprobante.PathFull = comprobanteCFDI?.PathFull;
                comprobante.FechaProcesado = horaEmisionEmitir;
                // The entity stores the procedencia as the string form that ParseTipoProcedencia
                // produces from the caller's enum, not as the enum itself.
                comprobante.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                // DateTime.Parse throws FormatException if the string from
                // verifcarFechaCancelacion cannot be parsed. That ends mapping here, leaving
                // Exportacion and every later field at its default.
                comprobante.FechaCancelacion = DateTime.Parse(FechaCancelacionUtil.verifcarFechaCancelacion(comprobanteCFDI.FechaCancelacion));
                comprobante.Exportacion = comprobanteCFDI?.getExportatcion();
                comprobante.Motivo = comprobanteCFDI?.Motivo;
                comprobante.UUIDSutitucion = comprobanteCFDI?.UUIDRelacion;
                comprobante.Cancelable = comprobanteCFDI?.Cancelable;
                comprobante.EstatusCancelacion = comprobanteCFDI?.EstatusCancelacion;
                comprobante.NumeroCuentaPago = comprobanteCFDI?.getDetallePago()?.getNumeroCuentaPAgo();

                // These four fields describe the original folio fiscal. MontoFolioFiscalOrig is
                // read without a null-conditional.
                comprobante.FolioFiscalOriginal = comprobanteCFDI?.getFolioFiscalOriginal();
                comprobante.SerieFolioFiscalOriginal = comprobanteCFDI?.getSerieFolioFiscalOriginal();
                comprobante.FechaFolioFiscalOrig = comprobanteCFDI?.getFechaFolioFiscalOriginal();
                comprobante.MontoFolioFiscalOrig = comprobanteCFDI.getMontoFolioFiscalOriginal();


                // Each retained and transferred tax total falls back to 0 when the invoice has no
                // tax block. Otherwise getImporteImpuesto() is called twice on each line, once for
                // the check and once for the calculation.
                comprobante.TotalRetenidoIVA = comprobanteCFDI.getImporteImpuesto() == null ? 0d : comprobanteCFDI.getImporteImpuesto().calcularTotalRetenidoIVA();
                comprobante.TotalRetenidoIEPS = comprobanteCFDI.getImporteImpuesto() == null ? 0d : comprobanteCFDI.getImporteImpuesto().calcularTotalRetenidoIEPS();
                comprobante.TotalRetenidoISR = comprobanteCFDI.getImporteImpuesto() == null ? 0d : comprobanteCFDI.getImporteImpuesto().calcularTotalRetenidoISR();
                comprobante.TotalRetenidos = comprobanteCFDI.getImporteImpuesto() == null ? 0d : comprobanteCFDI.getImporteImpuesto().calcularTotalRetenidos();
                comprobante.TotalTrasladadoIEPS = comprobanteCFDI.getImporteImpuesto() == null ? 0d : comprobanteCFDI.getImporteImpuesto().calcularTotalTrasladadoIEPS();
                comprobante.TotalTrasladadoIVA = comprobanteCFDI.getImporteImpuesto() == null ? 0d : comprobanteCFDI.getImporteImpuesto().calcularTotalTrasladadoIVA();
                // This total and the IVA breakdowns below are calculated on the invoice itself,
                // not on getImporteImpuesto(), so they have no null fallback at this level.
                comprobante.TotalTrasladado = comprobanteCFDI.calcularTotalTrasladados();
                // Descripcion is whatever concatDescripcionConcepto builds from the invoice's
                // concept lines.
                comprobante.Descripcion = comprobanteCFDI?.concatDescripcionConcepto();
                comprobante.TotalTrasladadoIVAExento = comprobanteCFDI.calcularTotalTrasladadoIVAExento();
                comprobante.TotalTrasladadoIVACero = comprobanteCFDI.calcularTotalTrasladadoIVACero();
                // Each IVA rate bucket gets its own total: exento, cero, ocho and dieciseis.
                comprobante.TotalTrasladadoIVAOcho = comprobanteCFDI.calcularTotalTrasladadoIVAOcho();
                comprobante.TotalTrasladadoIVADieciseis = comprobanteCFDI.calcularTotalTrasladadoIVADiciseis();
                comprobante.Movimiento = comprobanteCFDI?.Movimiento;
                comprobante.Status = comprobanteCFDI?.Status;
                comprobante.PacCertificador = comprobanteCFDI?.PacCertificador;
                comprobante.PathFull = comprobante?.PathFull;
            }
            catch (Exception e)
            {
                // The message carries the UUID and PathFull to identify the failing file. PathFull
                // is assigned partway through the try, so a failure before that line logs only the
                // UUID, because concatenating null adds nothing.
                LoggerService.LogError(comprobanteCFDI.getTimbreFiscal()?.getUUID()?.getUUIDMayusculas() + " " + comprobante?.PathFull + "Error en mapear los datos de Comprobante: " + e.Message, TipoLog.LOG_INFO);
            }
            return comprobante;
        }

        /// <summary>
        /// This overload produces a ComprobanteModel and dereferences most getters directly. A
        /// missing timbre fiscal, folio fiscal or detalle de pago therefore throws at its first
        /// use. It does not set IdGuidComprobante, Procedencia, Cancelable, EstatusCancelacion or
        /// the IVA rate buckets that the entity overload fills.
        /// </summary>
        public static ComprobanteModel MapingCFDIToModel(this ComprobanteCFDI comprobanteCFDI)
        {
            ComprobanteModel comprobanteModel = new ComprobanteModel();
            DateTime horaEmisionEmitir = DateTime.Now;

            try
            {
                // UUID is the first field assigned. An invoice without a stamp therefore returns a
                // model in which every field keeps its default, including FechaProcesado.
                comprobanteModel.UUID = comprobanteCFDI.getTimbreFiscal().getUUID().getUUIDMayusculas();
                comprobanteModel.Version = comprobanteCFDI.getVersion();
                comprobanteModel.Serie = comprobanteCFDI.getFolioFiscal().getSerie();
                comprobanteModel.Folio = comprobanteCFDI.getFolioFiscal().getFolio();
                comprobanteModel.Fecha = comprobanteCFDI.getFecha();
                comprobanteModel.Sello = comprobanteCFDI.getSello();
                comprobanteModel.FormaPago = comprobanteCFDI.getDetallePago().getFormaPago();
                comprobanteModel.NumeroCertificado = comprobanteCFDI.getNumeroCertificado();
                comprobanteModel.Certificado = comprobanteCFDI.getCertificado();
                comprobanteModel.CondicionesPago = comprobanteCFDI.getDetallePago().getCondicionPago();
                comprobanteModel.SubTotal = comprobanteCFDI.getDivisa().getSubTotal();
                comprobanteModel.Descuento = comprobanteCFDI.getDivisa().getDescuento();
                comprobanteModel.MotivoDescuento = comprobanteCFDI.getMotivoDescuento();
                comprobanteModel.Moneda = comprobanteCFDI.getMoneda();
                comprobanteModel.TipoCambio = comprobanteCFDI.getTipoCambio();
                comprobanteModel.Total = comprobanteCFDI.getDivisa().getTotal();
                // The raw type string is kept as is, whereas the entity overload converts it to a
                // key.
                comprobanteModel.TipoComprobante = comprobanteCFDI.getTipoComprobante();
                comprobanteModel.MetodoPago = comprobanteCFDI.getDetallePago().getMetodoPago();
                comprobanteModel.LugarExpedicion = comprobanteCFDI.getLugarExpedido();
                comprobanteModel.Confirmacion = comprobanteCFDI.getConfirmacion();
                comprobanteModel.PathFull = comprobanteCFDI.PathFull;
                comprobanteModel.FechaProcesado = horaEmisionEmitir;
                // A value that does not parse throws here, so Exportacion and all later fields
                // stay at their defaults.
                comprobanteModel.FechaCancelacion = DateTime.Parse(FechaCancelacionUtil.verifcarFechaCancelacion(comprobanteCFDI.FechaCancelacion));
                comprobanteModel.Exportacion = comprobanteCFDI?.getExportatcion();
                comprobanteModel.Motivo = comprobanteCFDI?.Motivo;
                comprobanteModel.UUIDSutitucion = comprobanteCFDI?.UUIDRelacion;
                comprobanteModel.NumeroCuentaPago = comprobanteCFDI.getDetallePago().getNumeroCuentaPAgo();

                comprobanteModel.FolioFiscalOriginal = comprobanteCFDI.getFolioFiscalOriginal();
                comprobanteModel.SerieFolioFiscalOriginal = comprobanteCFDI.getSerieFolioFiscalOriginal();
                comprobanteModel.FechaFolioFiscalOrig = comprobanteCFDI.getFechaFolioFiscalOriginal();
                comprobanteModel.MontoFolioFiscalOrig = comprobanteCFDI.getMontoFolioFiscalOriginal();

                // The model overload takes retention totals from calcular methods on the invoice.
                // It does not guard on getImporteImpuesto the way the entity overload does.
                comprobanteModel.TotalRetenidoIVA = comprobanteCFDI.calcularTotalRetenidosIVA();
                comprobanteModel.TotalRetenidoIEPS = comprobanteCFDI.calcularTotalRetenidosIEPS();
                comprobanteModel.TotalRetenidoISR = comprobanteCFDI.calcularTotalRetenidosISR();
                comprobanteModel.TotalRetenidos = comprobanteCFDI.calcularTotalRetenidos();
                comprobanteModel.TotalTrasladadoIEPS = comprobanteCFDI.calcularTotalTrasladadoIEPS();
                comprobanteModel.TotalTrasladadoIVA = comprobanteCFDI.calcularTotalTrasladadoIVA();
                comprobanteModel.TotalTrasladado = comprobanteCFDI.calcularTotalTrasladados();
                comprobanteModel.Descripcion = comprobanteCFDI.concatDescripcionConcepto();
                comprobanteModel.Movimiento = comprobanteCFDI.Movimiento;
                comprobanteModel.Status = comprobanteCFDI.Status;
                comprobanteModel.PacCertificador = comprobanteCFDI.PacCertificador;
                comprobanteModel.PathFull = comprobanteModel.PathFull;
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear los datos de Comprobante: " + e.Message, TipoLog.LOG_INFO);
            }

            return comprobanteModel;
        }

        /// <summary>
        /// AutoMapper fills Comprobante properties whose names and types match ComprobanteModel.
        /// Entity properties with no matching model property keep their defaults. A new
        /// configuration is compiled on every call.
        /// </summary>
        public static Comprobante MapingModelToEntities(this ComprobanteModel comprobanModel)
        {
            Comprobante comprobante = new Comprobante();

            try
            {
                var mapConfigCFDIModel = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<ComprobanteModel, Comprobante>();
                });

                IMapper iMapperCFDIModel = mapConfigCFDIModel.CreateMapper();
                // If Map throws, the method returns the empty Comprobante created above, not null.
                comprobante = iMapperCFDIModel.Map<ComprobanteModel, Comprobante>(comprobanModel);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear los datos de Comprobante: " + e.Message, TipoLog.LOG_INFO);
            }

            return comprobante;
        }

        /// <summary>
        /// This is the reverse of MapingModelToEntities and uses the same name-based convention, so
        /// only matching properties are copied. Failure returns an empty ComprobanteModel.
        /// </summary>
        public static ComprobanteModel MapingEntitiesToModel(this Comprobante comprobante)
        {
            ComprobanteModel comprobanteModel = new ComprobanteModel();
            DateTime horaEmisionEmitir = DateTime.Now;

            try
            {
                var mapConfigCFDIModel = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<Comprobante, ComprobanteModel>();
                });

                IMapper iMapperCFDIModel = mapConfigCFDIModel.CreateMapper();
                comprobanteModel = iMapperCFDIModel.Map<Comprobante, ComprobanteModel>(comprobante);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear los datos de Comprobante: " + e.Message, TipoLog.LOG_INFO);
            }

            return comprobanteModel;
        }

        /// <summary>
        /// Unlike the single-object mappers, this one returns null when mapping fails, so callers
        /// must check for null before enumerating.
        /// </summary>
        public static IEnumerable<ComprobanteModel> MapingIEnumerableEntitiesToModel(this IEnumerable<Comprobante> comprobantes)
        {

            IEnumerable<ComprobanteModel> comprobanteModels = null;
            try
            {
                var mapConfigCFDIModel = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<Comprobante, ComprobanteModel>();
                });

                IMapper iMapperCFDIModel = mapConfigCFDIModel.CreateMapper();
                // Asking AutoMapper for IEnumerable<ComprobanteModel> maps the whole source here,
                // inside the try. An exception raised while enumerating a lazy source is therefore
                // caught and logged.
                comprobanteModels = iMapperCFDIModel.Map<IEnumerable<ComprobanteModel>>(comprobantes);
                // Assigning null to the parameter only changes this method's local reference. The
                // caller's collection is not affected.
                comprobantes = null;
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear los datos de Comprobante: " + e.Message, TipoLog.LOG_INFO);
            }

            return comprobanteModels;
        }

        /// <summary>
        /// This maps flat report records into ComprobanteModel. It returns null when mapping fails.
        /// </summary>
        public static IEnumerable<ComprobanteModel> MapingIEnumerableSatModelToComprobanteModel(this IEnumerable<CFDISatModel> cfdiSatModel)
        {

            IEnumerable<ComprobanteModel> comprobanteModels = null;
            try
            {
                var mapConfigCFDIModel = new MapperConfiguration(cfg =>
                {
                    // Emisor.RFC and Emisor.Nombre are nested, so they need ForPath, which creates
                    // the Emisor object on the destination. Other properties map by matching
                    // names.
                    cfg.CreateMap<CFDISatModel, ComprobanteModel>()
                       .ForPath(dest => dest.Emisor.RFC, opt => opt.MapFrom(source => source.RFCEmisor))
                       .ForPath(dest => dest.Emisor.Nombre, opt => opt.MapFrom(source => source.RazonSocialEmisor));
                });

                IMapper iMapperCFDIModel = mapConfigCFDIModel.CreateMapper();
                comprobanteModels = iMapperCFDIModel.Map<IEnumerable<ComprobanteModel>>(cfdiSatModel);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear IEnumerable<ComprobanteModel> del Reporteador | " + e.Message, TipoLog.LOG_INFO);
            }

            return comprobanteModels;
        }

        /// <summary>
        /// This mapping produces one report row per model, with each column named explicitly in the
        /// configuration below. It returns null when mapping throws.
        /// </summary>
        public static IEnumerable<ComprobanteNorvinixModel> MapingIEnumerableToComprobateNorvinixModel(this IEnumerable<ComprobanteModel> metadatos)
        {
            IEnumerable<ComprobanteNorvinixModel> comprobanteNorvinixModel = null;
            try
            {
                MapperConfiguration mapperConfig = new MapperConfiguration(cfg =>
                {
                    // Tipo_Descarga is always the literal "CSV", and Operaciones_Existentes and
                    // No_Localizado are always empty strings, whatever the source holds. Emisor
                    // and Receptor columns are read from the nested objects on the model.
                    cfg.CreateMap<ComprobanteModel, ComprobanteNorvinixModel>()
                       .ForPath(dest => dest.Version, opt => opt.MapFrom(source => source.Version))
                       .ForPath(dest => dest.Tipo, opt => opt.MapFrom(source => source.TipoComprobante))
                       .ForPath(dest => dest.UUID, opt => opt.MapFrom(source => source.UUID))
                       .ForPath(dest => dest.Serie, opt => opt.MapFrom(source => source.Serie))
                       .ForPath(dest => dest.Folio, opt => opt.MapFrom(source => source.Folio))
                       .ForPath(dest => dest.Tipo_Descarga, opt => opt.MapFrom(source => "CSV"))
                       .ForPath(dest => dest.RFC_Emisor, opt => opt.MapFrom(source => source.Emisor.RFC))
                       .ForPath(dest => dest.Nombre_Emisor, opt => opt.MapFrom(source => source.Emisor.Nombre))
                       .ForPath(dest => dest.Regimen_Emisor, opt => opt.MapFrom(source => source.Emisor.RegimenFiscal))
                       .ForPath(dest => dest.RFC_Receptor, opt => opt.MapFrom(source => source.Receptor.RFC))
                       .ForPath(dest => dest.Nombre_Receptor, opt => opt.MapFrom(source => source.Receptor.Nombre))
                       .ForPath(dest => dest.Regimen_Receptor, opt => opt.MapFrom(source => source.Receptor.RegimenFiscalReceptor))
                       .ForPath(dest => dest.CP, opt => opt.MapFrom(source => source.Receptor.DomicilioFiscalReceptor))
                       .ForPath(dest => dest.Metodo_Pago, opt => opt.MapFrom(source => source.MetodoPago))
                       .ForPath(dest => dest.Forma_Pago, opt => opt.MapFrom(source => source.FormaPago))
                       .ForPath(dest => dest.Uso, opt => opt.MapFrom(source => source.UsoCFDI))
                       .ForPath(dest => dest.Moneda, opt => opt.MapFrom(source => source.Moneda))
                       .ForPath(dest => dest.Tipo_de_Cambio, opt => opt.MapFrom(source => source.TipoCambio))
                       .ForPath(dest => dest.UUID_Sustitucion, opt => opt.MapFrom(source => source.UUIDSutitucion))
                       .ForPath(dest => dest.CFDIS_Relacionados, opt => opt.MapFrom(source => source.CFDIRelacionados))
                       .ForPath(dest => dest.Exportacion, opt => opt.MapFrom(source => source.Exportacion))
                       .ForPath(dest => dest.Conceptos, opt => opt.MapFrom(source => source.Conceptos))
                       .ForPath(dest => dest.SubTotal, opt => opt.MapFrom(source => source.SubTotal))
                       .ForPath(dest => dest.Impuestos_Retenidos, opt => opt.MapFrom(source => source.TotalRetenidos))
                       .ForPath(dest => dest.Impuestos_Transladados, opt => opt.MapFrom(source => source.TotalTrasladado))
                       .ForPath(dest => dest.Total, opt => opt.MapFrom(source => source.Total))
                       .ForPath(dest => dest.Estatus, opt => opt.MapFrom(source => source.Status))
                       .ForPath(dest => dest.Fecha_Emision, opt => opt.MapFrom(source => source.Fecha))
                       .ForPath(dest => dest.Fecha_Timbrado, opt => opt.MapFrom(source => source.FechaCertificado))
                       .ForPath(dest => dest.Fecha_Cancelacion, opt => opt.MapFrom(source => source.FechaCancelacion))
                       .ForPath(dest => dest.Operaciones_Existentes, opt => opt.MapFrom(source => ""))
                       .ForPath(dest => dest.No_Localizado, opt => opt.MapFrom(source => ""));
                });

                // The report row collection is built inside the try, so a failure in any element
                // drops the whole result to null and is logged.
                comprobanteNorvinixModel = mapperConfig.CreateMapper().Map<IEnumerable<ComprobanteNorvinixModel>>(metadatos);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Comprobante Norvinix | " + e.Message, TipoLog.LOG_INFO);
            }


            return comprobanteNorvinixModel;
        }

        /// <summary>
        /// Single-item form of the report row mapping. Like the collection form, it fills
        /// UUID_Sustitucion explicitly. Returns null if mapping throws.
        /// </summary>
        public static ComprobanteNorvinixModel MapingModelToComprobateNorvinixModel(this ComprobanteModel metadatos)
        {
            // Starts as null, so a failed mapping returns null rather than an empty row.
            ComprobanteNorvinixModel comprobanteNorvinixModel = null;
            try
            {

                MapperConfiguration mapperConfig = new MapperConfiguration(cfg =>
                {
                    // This configuration repeats the collection form column for column, except
                    // Fecha_Timbrado. Here it is read from TimbreFiscal.FechaTimbrado, while the
                    // collection form uses FechaCertificado.
                    cfg.CreateMap<ComprobanteModel, ComprobanteNorvinixModel>()
                       .ForPath(dest => dest.Version, opt => opt.MapFrom(source => source.Version))
                       .ForPath(dest => dest.Tipo, opt => opt.MapFrom(source => source.TipoComprobante))
                       .ForPath(dest => dest.UUID, opt => opt.MapFrom(source => source.UUID))
                       .ForPath(dest => dest.Serie, opt => opt.MapFrom(source => source.Serie))
                       .ForPath(dest => dest.Folio, opt => opt.MapFrom(source => source.Folio))
                       .ForPath(dest => dest.Tipo_Descarga, opt => opt.MapFrom(source => "CSV"))
                       .ForPath(dest => dest.RFC_Emisor, opt => opt.MapFrom(source => source.Emisor.RFC))
                       .ForPath(dest => dest.Nombre_Emisor, opt => opt.MapFrom(source => source.Emisor.Nombre))
                       .ForPath(dest => dest.Regimen_Emisor, opt => opt.MapFrom(source => source.Emisor.RegimenFiscal))
                       .ForPath(dest => dest.RFC_Receptor, opt => opt.MapFrom(source => source.Receptor.RFC))
                       .ForPath(dest => dest.Nombre_Receptor, opt => opt.MapFrom(source => source.Receptor.Nombre))
                       .ForPath(dest => dest.Regimen_Receptor, opt => opt.MapFrom(source => source.Receptor.RegimenFiscalReceptor))
                       .ForPath(dest => dest.CP, opt => opt.MapFrom(source => source.Receptor.DomicilioFiscalReceptor))
                       .ForPath(dest => dest.Metodo_Pago, opt => opt.MapFrom(source => source.MetodoPago))
                       .ForPath(dest => dest.Forma_Pago, opt => opt.MapFrom(source => source.FormaPago))
                       .ForPath(dest => dest.Uso, opt => opt.MapFrom(source => source.UsoCFDI))
                       .ForPath(dest => dest.Moneda, opt => opt.MapFrom(source => source.Moneda))
                       .ForPath(dest => dest.Tipo_de_Cambio, opt => opt.MapFrom(source => source.TipoCambio))
                       .ForPath(dest => dest.UUID_Sustitucion, opt => opt.MapFrom(source => source.UUIDSutitucion))
                       .ForPath(dest => dest.CFDIS_Relacionados, opt => opt.MapFrom(source => source.CFDIRelacionados))
                       .ForPath(dest => dest.Exportacion, opt => opt.MapFrom(source => source.Exportacion))
                       .ForPath(dest => dest.Conceptos, opt => opt.MapFrom(source => source.Conceptos))
                       .ForPath(dest => dest.SubTotal, opt => opt.MapFrom(source => source.SubTotal))
                       .ForPath(dest => dest.Impuestos_Retenidos, opt => opt.MapFrom(source => source.TotalRetenidos))
                       .ForPath(dest => dest.Impuestos_Transladados, opt => opt.MapFrom(source => source.TotalTrasladado))
                       .ForPath(dest => dest.Total, opt => opt.MapFrom(source => source.Total))
                       .ForPath(dest => dest.Estatus, opt => opt.MapFrom(source => source.Status))
                       .ForPath(dest => dest.Fecha_Emision, opt => opt.MapFrom(source => source.Fecha))
                       .ForPath(dest => dest.Fecha_Timbrado, opt => opt.MapFrom(source => source.TimbreFiscal.FechaTimbrado))
                       .ForPath(dest => dest.Fecha_Cancelacion, opt => opt.MapFrom(source => source.FechaCancelacion))
                       .ForPath(dest => dest.Operaciones_Existentes, opt => opt.MapFrom(source => ""))
                       .ForPath(dest => dest.No_Localizado, opt => opt.MapFrom(source => ""));
                });

                // The same configuration is rebuilt for every call, so mapping a list item by item
                // recompiles it once per item.
                comprobanteNorvinixModel = mapperConfig.CreateMapper().Map<ComprobanteNorvinixModel>(metadatos);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Comprobante Norvinix | " + e.Message, TipoLog.LOG_INFO);
            }
            // Returns null when the mapping threw and was logged.
            return comprobanteNorvinixModel;
        }

    }
}
