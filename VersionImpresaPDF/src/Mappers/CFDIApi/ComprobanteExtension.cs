/*
 * Turns an invoice object from the CFDI library into a Comprobante entity or a ComprobanteModel,
 * and converts between entity, model and CFDISatModel with AutoMapper. The two hand-written
 * overloads pull each value through the CFDI object's getters and calcular* methods and stamp the
 * processing time. The AutoMapper methods build a fresh mapping configuration on every call and
 * copy members that share a name. Every method catches any exception, logs it through
 * LoggerService and returns whatever it holds at that moment: a partly filled object, an empty
 * one, or null for the two sequence methods.
 */
using AutoMapper;
using Common.Loggin;
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Model;
using System;
using System.Collections.Generic;

namespace VersionImpresaPDF.src.Mappers.CFDIApi
{
    public class ComprobanteExtension
    {
        /// <summary>
        /// Copies fields one by one in the order written, all inside one try block, so the first
        /// getter that throws ends the copy. For example, if getDivisa() returns null at SubTotal,
        /// then UUID through CondicionesPago stay filled while SubTotal, Descuento, Total and every
        /// later field, including Procedencia and the tax totals, keep their defaults.
        /// </summary>
        public static Comprobante MapingCFDIToModel(CFDI.src.Comprobante comprobanteCFDI, TipoProcedencia TipoProcedencia)
        {
            Comprobante comprobanteEntities = new Comprobante();
            // Read once before the try, so FechaProcesado holds the local clock time of this call,
            // not any date taken from the CFDI.
            DateTime fechaHora = DateTime.Now;
            try
            {
                // The UUID is reached through getTimbreFiscal().getUUID() and stored in its
                // upper-case form. If either call returns null, the code throws here before any
                // field is set, and the method returns a wholly default entity.
                comprobanteEntities.UUID = comprobanteCFDI.getTimbreFiscal().getUUID().getUUIDMayusculas();
                comprobanteEntities.Version = comprobanteCFDI.getVersion();
                comprobanteEntities.Serie = comprobanteCFDI.getFolioFiscal().getSerie();
                comprobanteEntities.Folio = comprobanteCFDI.getFolioFiscal().getFolio();
                comprobanteEntities.Fecha = comprobanteCFDI.getFecha();
                comprobanteEntities.Sello = comprobanteCFDI.getSello();
                // getDetallePago() is called again for FormaPago, CondicionesPago, MetodoPago and
                // NumeroCuentaPago, and getDivisa() is called again for SubTotal, Descuento and
                // Total. Each access goes back to the CFDI object instead of reusing an earlier
                // result.
                comprobanteEntities.FormaPago = comprobanteCFDI.getDetallePago().getFormaPago();
                comprobanteEntities.NumeroCertificado = comprobanteCFDI.getNumeroCertificado();
                comprobanteEntities.Certificado = comprobanteCFDI.getCertificado();
                comprobanteEntities.CondicionesPago = comprobanteCFDI.getDetallePago().getCondicionPago();
                comprobanteEntities.SubTotal = comprobanteCFDI.getDivisa().getSubTotal();
                comprobanteEntities.Descuento = comprobanteCFDI.getDivisa().getDescuento();
                comprobanteEntities.MotivoDescuento = comprobanteCFDI.getMotivoDescuento();
                comprobanteEntities.Moneda = comprobanteCFDI.getMoneda();
                comprobanteEntities.TipoCambio = comprobanteCFDI.getTipoCambio();
                comprobanteEntities.Total = comprobanteCFDI.getDivisa().getTotal();
                comprobanteEntities.TipoComprobante = comprobanteCFDI.getTipoComprobante();
                comprobanteEntities.MetodoPago = comprobanteCFDI.getDetallePago().getMetodoPago();
                comprobanteEntities.LugarExpedicion = comprobanteCFDI.getLugarExpedido();
                comprobanteEntities.Confirmacion = comprobanteCFDI.getConfirmacion();
                comprobanteEntities.PathFull = comprobanteCFDI.PathFull;
                comprobanteEntities.FechaProcesado = fechaHora;
                // The TipoProcedencia argument is stored only after ParseTipoProcedencia converts
                // it. The model overload below takes no such argument and sets no Procedencia.
                comprobanteEntities.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                // FechaCancelacion passes through FechaCancelacionUtil.verifcarFechaCancelacion,
                // and the returned text is parsed with DateTime.Parse under the current culture. A
                // null or unparsable result throws here, which leaves NumeroCuentaPago, the
                // FolioFiscalOriginal fields, the tax totals and everything after them at their
                // defaults.
                comprobanteEntities.FechaCancelacion = DateTime.Parse(Common.src.Utilerias.FechaCancelacionUtil.verifcarFechaCancelacion(comprobanteCFDI.FechaCancelacion));
                comprobanteEntities.NumeroCuentaPago = comprobanteCFDI.getDetallePago().getNumeroCuentaPAgo();
                comprobanteEntities.FolioFiscalOriginal = comprobanteCFDI.getFolioFiscalOriginal();
                comprobanteEntities.SerieFolioFiscalOriginal = comprobanteCFDI.getSerieFolioFiscalOriginal();
                comprobanteEntities.FechaFolioFiscalOrig = comprobanteCFDI.getFechaFolioFiscalOriginal();
                comprobanteEntities.MontoFolioFiscalOrig = comprobanteCFDI.getMontoFolioFiscalOriginal();
                // The TotalRetenido* and TotalTrasladado* values are computed at mapping time by
                // the CFDI object's calcular* methods. TotalRetenidos and TotalTrasladado come
                // from their own calls and are not summed here from the per-tax values.
                comprobanteEntities.TotalRetenidoIVA = comprobanteCFDI.calcularTotalRetenidosIVA();
                comprobanteEntities.TotalRetenidoIEPS = comprobanteCFDI.calcularTotalRetenidosIEPS();
                comprobanteEntities.TotalRetenidoISR = comprobanteCFDI.calcularTotalRetenidosISR();
                comprobanteEntities.TotalRetenidos = comprobanteCFDI.calcularTotalRetenidos();
                comprobanteEntities.TotalTrasladadoIEPS = comprobanteCFDI.calcularTotalTrasladadoIEPS();
                comprobanteEntities.TotalTrasladadoIVA = comprobanteCFDI.calcularTotalTrasladadoIVA();
                comprobanteEntities.TotalTrasladado = comprobanteCFDI.calcularTotalTrasladados();
                comprobanteEntities.Descripcion = comprobanteCFDI.concatDescripcionConcepto();
                comprobanteEntities.Movimiento = comprobanteCFDI.Movimiento;
                comprobanteEntities.Status = comprobanteCFDI.Status;
                comprobanteEntities.PacCertificador = comprobanteCFDI.PacCertificador;
                comprobanteEntities.PathFull = comprobanteEntities.PathFull;
                comprobanteEntities.Exportacion = comprobanteCFDI?.getExportatcion();
            }
            catch (Exception e)
            {
                // Only the exception message is logged and nothing is rethrown. The entity is
                // returned as filled so far, so callers cannot assume that every field was set.
                LoggerService.LogError($"Error en mapear los datos de Comprobante: {e.Message}");
            }
            return comprobanteEntities;
        }

        /// <summary>
        /// Performs the same field-by-field copy into ComprobanteModel, with the same single try
        /// block and the same stop-at-first-failure behaviour. It takes no TipoProcedencia and sets
        /// no Procedencia, but it fills Motivo and UUIDSutitucion, which the entity overload leaves
        /// untouched.
        /// </summary>
        public static ComprobanteModel MapingCFDIToModel(CFDI.src.Comprobante comprobanteCFDI)
        {
            var comprobanteModel = new ComprobanteModel();
            DateTime fechaHora = DateTime.Now;
            try
            {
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
                comprobanteModel.TipoComprobante = comprobanteCFDI.getTipoComprobante();
                comprobanteModel.MetodoPago = comprobanteCFDI.getDetallePago().getMetodoPago();
                comprobanteModel.LugarExpedicion = comprobanteCFDI.getLugarExpedido();
                comprobanteModel.Confirmacion = comprobanteCFDI.getConfirmacion();
                comprobanteModel.PathFull = comprobanteCFDI.PathFull;
                comprobanteModel.FechaProcesado = fechaHora;
                comprobanteModel.FechaCancelacion = DateTime.Parse(Common.src.Utilerias.FechaCancelacionUtil.verifcarFechaCancelacion(comprobanteCFDI.FechaCancelacion));
                // Motivo and UUIDSutitucion come straight from the CFDI's Motivo and UUIDRelacion
                // properties. Because they follow the FechaCancelacion parse, a failed parse also
                // leaves them unset.
                comprobanteModel.Motivo = comprobanteCFDI?.Motivo;
                comprobanteModel.UUIDSutitucion = comprobanteCFDI?.UUIDRelacion;
                comprobanteModel.NumeroCuentaPago = comprobanteCFDI.getDetallePago().getNumeroCuentaPAgo();
                comprobanteModel.FolioFiscalOriginal = comprobanteCFDI.getFolioFiscalOriginal();
                comprobanteModel.SerieFolioFiscalOriginal = comprobanteCFDI.getSerieFolioFiscalOriginal();
                comprobanteModel.FechaFolioFiscalOrig = comprobanteCFDI.getFechaFolioFiscalOriginal();
                comprobanteModel.MontoFolioFiscalOrig = comprobanteCFDI.getMontoFolioFiscalOriginal();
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
                comprobanteModel.Exportacion = comprobanteCFDI?.getExportatcion();
            }
            catch (Exception e)
            {
                LoggerService.LogError($"Error en mapear los datos de Comprobante: {e.Message}");
            }
            return comprobanteModel;
        }



        /// <summary>
        /// Fills each Comprobante member from the ComprobanteModel member of the same name. No
        /// configuration validation is run, so a member without a counterpart keeps its default
        /// instead of raising an error. If the map throws, the method returns the default
        /// Comprobante created before the try.
        /// </summary>
        public static Comprobante MapingModelToEntities(ComprobanteModel comprobanModel)
        {
            Comprobante comprobanteEntities = new Comprobante();
            try
            {
                IMapper mapper = new MapperConfiguration(cfg => cfg.CreateMap<ComprobanteModel, Comprobante>()
                ).CreateMapper();
                comprobanteEntities = mapper.Map<ComprobanteModel, Comprobante>(comprobanModel);
            }
            catch (Exception e)
            {
                LoggerService.LogError($"Error en mapear los datos de Comprobante: {e.Message}");
            }
            return comprobanteEntities;
        }



        /// <summary>
        /// Reverses MapingModelToEntities under the same name convention, with a new configuration
        /// on each call. On failure it returns the empty model created before the try.
        /// </summary>
        public static ComprobanteModel MapingEntitiesToModel(Comprobante comprobante)
        {
            DateTime fechaHora = DateTime.Now;
            var comprobanteModel = new ComprobanteModel();
            try
            {
                IMapper mapper = new MapperConfiguration(cfg => cfg.CreateMap<Comprobante, ComprobanteModel>()
                ).CreateMapper();
                comprobanteModel = mapper.Map<Comprobante, ComprobanteModel>(comprobante);
            }
            catch (Exception e)
            {
                LoggerService.LogError($"Error en mapear los datos de Comprobante: {e.Message}");
            }
            return comprobanteModel;
        }

        /// <summary>
        /// Only the element map is configured, and AutoMapper derives the sequence mapping from it.
        /// The result starts as null, so an exception here returns null rather than an empty
        /// sequence.
        /// </summary>
        public static IEnumerable<ComprobanteModel> MapingIEnumerableEntitiesToModel(IEnumerable<Comprobante> comprobantes)
        {
            IEnumerable<ComprobanteModel> comprobanteModels = null;
            try
            {
                IMapper mapper = new MapperConfiguration(cfg => cfg.CreateMap<Comprobante, ComprobanteModel>()
                ).CreateMapper();
                comprobanteModels = mapper.Map<IEnumerable<ComprobanteModel>>(comprobantes);
            }
            catch (Exception e)
            {
                LoggerService.LogError($"Error en mapear los datos de Comprobante: {e.Message}");
            }
            return comprobanteModels;
        }

        /// <summary>
        /// Members with matching names copy directly, while RFCEmisor and RazonSocialEmisor are
        /// routed into the nested Emisor as RFC and Nombre. A failure logs and returns null, as in
        /// the other sequence method.
        /// </summary>
        public static IEnumerable<ComprobanteModel> MapingIEnumerableSatModelToComprobanteModel(IEnumerable<CFDISatModel> cfdiSatModel)
        {
            IEnumerable<ComprobanteModel> comprobanteModel = null;
            try
            {

                // AutoMapper accepts only a top-level member in ForMember, so a nested destination
                // such as Emisor.RFC is configured with ForPath instead.
                IMapper mapper = new MapperConfiguration(cfg => cfg.CreateMap<CFDISatModel, ComprobanteModel>()
                    .ForPath(dest => dest.Emisor.RFC, opt => opt.MapFrom(source => source.RFCEmisor))
                    .ForPath(dest => dest.Emisor.Nombre, opt => opt.MapFrom(source => source.RazonSocialEmisor))
                ).CreateMapper();

                comprobanteModel = mapper.Map<IEnumerable<ComprobanteModel>>(cfdiSatModel);
            }
            catch (Exception e)
            {
                // This message names the Reporteador and differs from the other messages in this
                // class, so a log search for the shared text will not find failures raised here.
                LoggerService.LogError("Error en mapear IEnumerable<ComprobanteModel> del Reporteador | "+e.Message);
            }
            
            return comprobanteModel;
        }
    }
}
