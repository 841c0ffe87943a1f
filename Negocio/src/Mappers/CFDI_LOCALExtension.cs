/*
 * Converts CFDI data between four shapes: a parsed comprobante held by a reporter builder, the
 * CFDI_LOCAL entity, CFDILocalModel and ComprobanteModel. The builder-to-entity and
 * model-to-entity methods copy properties by hand. The other methods build a new AutoMapper
 * configuration on every call, using name matching plus explicit renames such as RFC_Emisor to
 * RFCEmisor. Every method wraps its work in a catch that logs the exception message and returns
 * what it holds at that point, so callers get a partly filled entity, an empty entity or null
 * instead of an exception. No state is shared between calls.
 */
using AutoMapper;
using Common.Loggin;
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Utilerias;
using System;
using System.Collections.Generic;

namespace Negocio.src.Mappers
{
    public static class CFDI_LOCALExtension
    {
        /// <summary>
        /// Reads every value from parametro.getComprobanteCFDI(), calling it again for each
        /// property, and fills the entity in the order written. The emisor, the receptor, their RFC
        /// objects and getDivisa() are dereferenced without null checks. A missing node there
        /// throws, the catch logs it, and every property after the failing one keeps its default.
        /// The folio and payment-detail values use null-conditional access and simply become null.
        /// </summary>
        public static CFDI_LOCAL MapingParametrosManagerCSReporterLocalBuilderToModel(this Builder.ParametrosManagerCSReporterLocalBuilder parametro)
        {
            // Created before the try so the method returns an object even when mapping stops part
            // way.
            CFDI_LOCAL cfdiLocal1 = new CFDI_LOCAL();
            try
            {
                cfdiLocal1.Version = parametro.getComprobanteCFDI().getVersion();
                cfdiLocal1.RFC_Emisor = parametro.getComprobanteCFDI().getEmisor().getRFC().getRFC();
                cfdiLocal1.RazonSocialEmisor = parametro.getComprobanteCFDI().getEmisor().getNombre();
                cfdiLocal1.RFC_Receptor = parametro.getComprobanteCFDI().getReceptor().getRFC().getRFC();
                cfdiLocal1.RazonSocialReceptor = parametro.getComprobanteCFDI().getReceptor().getNombre();
                cfdiLocal1.Fecha = parametro.getComprobanteCFDI().getFecha();
                // The comprobante type arrives as text and is stored as the code returned by
                // PaseTipoComprobante.parseCadenaToClave.
                cfdiLocal1.TipoComprobante = PaseTipoComprobante.parseCadenaToClave(parametro.getComprobanteCFDI().getTipoComprobante());
                cfdiLocal1.Serie = parametro.getComprobanteCFDI().getFolioFiscal()?.getSerie();
                cfdiLocal1.Folio = parametro.getComprobanteCFDI().getFolioFiscal()?.getFolio();
                cfdiLocal1.MetodoPago = parametro.getComprobanteCFDI().getDetallePago()?.getMetodoPago();
                cfdiLocal1.FormaPago = parametro.getComprobanteCFDI().getDetallePago()?.getFormaPago();
                cfdiLocal1.CondicionesPago = parametro.getComprobanteCFDI().getDetallePago()?.getCondicionPago();
                cfdiLocal1.Descripcion = parametro.getComprobanteCFDI().concatDescripcionConcepto();
                cfdiLocal1.Moneda = parametro.getComprobanteCFDI().getMoneda();
                cfdiLocal1.TipoCambio = parametro.getComprobanteCFDI().getTipoCambio();
                cfdiLocal1.LugarExpedicion = parametro.getComprobanteCFDI().getLugarExpedido();
                cfdiLocal1.SubTotal = parametro.getComprobanteCFDI().getDivisa().getSubTotal();
                cfdiLocal1.Descuento = parametro.getComprobanteCFDI().getDivisa().getDescuento();
                cfdiLocal1.Total = parametro.getComprobanteCFDI().getDivisa().getTotal();
                // This line uses null-conditional access on the receptor, so a
                // missing receptor gives a null UsoCFDI here. A missing receptor on the earlier
                // receptor lines throws and ends the mapping at that point.
                cfdiLocal1.UsoCFDI = parametro.getComprobanteCFDI()?.getReceptor()?.getUsoCFDI();
                // Each tax total is 0.0 when the comprobante has no tax-amount object; otherwise
                // the matching calcular method on that object supplies it. The object is fetched
                // twice per line, once for the check and once for the call.
                cfdiLocal1.TotalRetenidoIVA = parametro.getComprobanteCFDI().getImporteImpuesto() == null ? 0.0 : parametro.getComprobanteCFDI().getImporteImpuesto().calcularTotalRetenidoIVA();
                cfdiLocal1.TotalRetenidoIEPS = parametro.getComprobanteCFDI().getImporteImpuesto() == null ? 0.0 : parametro.getComprobanteCFDI().getImporteImpuesto().calcularTotalRetenidoIEPS();
                cfdiLocal1.TotalRetenidoISR = parametro.getComprobanteCFDI().getImporteImpuesto() == null ? 0.0 : parametro.getComprobanteCFDI().getImporteImpuesto().calcularTotalRetenidoISR();
                cfdiLocal1.TotalRetenidos = parametro.getComprobanteCFDI().getImporteImpuesto() == null ? 0.0 : parametro.getComprobanteCFDI().getImporteImpuesto().calcularTotalRetenidos();
                cfdiLocal1.TotalTrasladadoIEPS = parametro.getComprobanteCFDI().getImporteImpuesto() == null ? 0.0 : parametro.getComprobanteCFDI().getImporteImpuesto().calcularTotalTrasladadoIEPS();
                cfdiLocal1.TotalTrasladadoIVA = parametro.getComprobanteCFDI().getImporteImpuesto() == null ? 0.0 : parametro.getComprobanteCFDI().getImporteImpuesto().calcularTotalTrasladadoIVA();
                cfdiLocal1.TotalTrasladado = parametro.getComprobanteCFDI().getImporteImpuesto() == null ? 0.0 : parametro.getComprobanteCFDI().getImporteImpuesto().calcularTotalTrasladados();
                // With no validation result, TipoValidez falls back to "1" and DescripcionValidez
                // to an empty string. When a result is present, its values are copied even if they
                // are null.
                cfdiLocal1.TipoValidez = parametro.ValidacionesAPICFDI == null ? "1" : parametro.ValidacionesAPICFDI?.TipoValidez;
                cfdiLocal1.DescripcionValidez = parametro.ValidacionesAPICFDI == null ? "" : parametro.ValidacionesAPICFDI?.Descripcion;
                // Unlike the two lines above, this fallback also applies when a validation result
                // exists but its IndexImagen is null, so IndexImagen is never null after this
                // line.
                cfdiLocal1.IndexImagen = parametro.ValidacionesAPICFDI?.IndexImagen == null ? "1" : parametro.ValidacionesAPICFDI?.IndexImagen;
                // Presence flags go through IsNodosCFDI.isNodoConvertBoolToInt, while the
                // related-CFDI, related-document and payment counts are stored as strings, so a
                // count of 3 becomes "3".
                cfdiLocal1.IsCFDI_Relacionado = IsNodosCFDI.isNodoConvertBoolToInt(parametro.getComprobanteCFDI().isCFDIRelaccionados());
                cfdiLocal1.NumeroCFDI_Relacionados = parametro.getComprobanteCFDI().countTotalCFDIRelacionadosAsociados().ToString();
                cfdiLocal1.IsPagos = IsNodosCFDI.isNodoConvertBoolToInt(parametro.getComprobanteCFDI().isPagos());
                cfdiLocal1.NumeroDocumentoRelacionado = parametro.getComprobanteCFDI().countPagosDocumentosRelacionadosAsociados().ToString();
                cfdiLocal1.NumeroPagoRelacionado = parametro.getComprobanteCFDI().countPagosAsociados().ToString();
                cfdiLocal1.PathFull = parametro.getPathXML();
                // UUID is null without a stamp node. When the stamp exists, getUUID() is
                // dereferenced directly, so a stamp without a UUID object throws and leaves the
                // later properties unset.
                cfdiLocal1.UUID = parametro.getComprobanteCFDI().getTimbreFiscal()?.getUUID().getUUIDMayusculas();
                // A null builder status is stored as "SIN_ESTATUS", so Status is never null once
                // this line runs.
                cfdiLocal1.Status = parametro.Status == null ? "SIN_ESTATUS" : parametro.Status;
                cfdiLocal1.Movimiento = parametro.Movimiento;
                // IsBlackList is always "2" for entities built here, whatever the input.
                cfdiLocal1.IsBlackList = "2";
                cfdiLocal1.PacCertificador = parametro.getComprobanteCFDI().getTimbreFiscal()?.getRFCProovedorCertificador()?.getRFC();
                // The stamping date is set when the stamp node is present; otherwise it is left null.
                cfdiLocal1.FechaCertificacion = parametro.getComprobanteCFDI().getTimbreFiscal() == null ? null : new DateTime?(parametro.getComprobanteCFDI().getTimbreFiscal().getFechaTimbrado());
                cfdiLocal1.Cancelable = parametro.Cancelable;
                cfdiLocal1.EstatusCancelacion = parametro.EstatusCancelacion;
                // The four IVA totals split by rate are computed on the comprobante itself, not
                // through the tax-amount object checked above, so they have no 0.0 fallback.
                cfdiLocal1.TotalTrasladadoIVAExento = parametro.getComprobanteCFDI().calcularTotalTrasladadoIVAExento();
                cfdiLocal1.TotalTrasladadoIVACero = parametro.getComprobanteCFDI().calcularTotalTrasladadoIVACero();
                cfdiLocal1.TotalTrasladadoIVAOcho = parametro.getComprobanteCFDI().calcularTotalTrasladadoIVAOcho();
                cfdiLocal1.TotalTrasladadoIVADieciseis = parametro.getComprobanteCFDI().calcularTotalTrasladadoIVADiciseis();
            }
            catch (Exception ex)
            {
                // The XML path is put in the message so the failing file can be found in the log.
                // If parametro itself is null, the call to getPathXML here throws as well, and
                // that exception leaves the method.
                LoggerService.LogError(" " + parametro.getPathXML() + " Error en mapear CFDI_LOCALExtension | " + ex.Message);
            }
            return cfdiLocal1;
        }

        /// <summary>
        /// Copies a CFDILocalModel into a new entity property by property, renaming RFCEmisor and
        /// RFCReceptor to the underscored entity names. The four rate-specific IVA totals set by
        /// the builder mapping are not copied, so they keep their defaults.
        /// </summary>
        public static CFDI_LOCAL MapingModelToEntities(this CFDILocalModel cfdiDto)
        {
            CFDI_LOCAL cfdiLocal = new CFDI_LOCAL();
            try
            {
                cfdiLocal.Version = cfdiDto.Version;
                cfdiLocal.RFC_Emisor = cfdiDto.RFCEmisor;
                cfdiLocal.RazonSocialEmisor = cfdiDto.RazonSocialEmisor;
                cfdiLocal.RFC_Receptor = cfdiDto.RFCReceptor;
                cfdiLocal.RazonSocialReceptor = cfdiDto.RazonSocialReceptor;
                cfdiLocal.Fecha = cfdiDto.Fecha;
                cfdiLocal.TipoComprobante = cfdiDto.TipoComprobante;
                cfdiLocal.Serie = cfdiDto.Serie;
                cfdiLocal.Folio = cfdiDto.Folio;
                cfdiLocal.MetodoPago = cfdiDto.MetodoPago;
                cfdiLocal.FormaPago = cfdiDto.FormaPago;
                cfdiLocal.CondicionesPago = cfdiDto.CondicionesPago;
                cfdiLocal.Descripcion = cfdiDto.Descripcion;
                cfdiLocal.Moneda = cfdiDto.Moneda;
                cfdiLocal.TipoCambio = cfdiDto.TipoCambio;
                cfdiLocal.LugarExpedicion = cfdiDto.LugarExpedicion;
                cfdiLocal.SubTotal = cfdiDto.SubTotal;
                cfdiLocal.Descuento = cfdiDto.Descuento;
                cfdiLocal.Total = cfdiDto.Total;
                cfdiLocal.TotalTrasladado = cfdiDto.TotalTrasladado;
                cfdiLocal.TotalTrasladadoIEPS = cfdiDto.TotalTrasladadoIEPS;
                cfdiLocal.TotalTrasladadoIVA = cfdiDto.TotalTrasladadoIVA;
                cfdiLocal.TotalRetenidos = cfdiDto.TotalRetenidos;
                cfdiLocal.TotalRetenidoIEPS = cfdiDto.TotalRetenidoIEPS;
                cfdiLocal.TotalRetenidoISR = cfdiDto.TotalRetenidoISR;
                cfdiLocal.TotalRetenidoIVA = cfdiDto.TotalRetenidoIVA;
                cfdiLocal.TipoValidez = cfdiDto.TipoValidez;
                cfdiLocal.DescripcionValidez = cfdiDto.DescripcionValidez;
                cfdiLocal.IndexImagen = cfdiDto.IndexImagen;
                cfdiLocal.IsCFDI_Relacionado = cfdiDto.IsCFDI_Relacionado;
                cfdiLocal.NumeroCFDI_Relacionados = cfdiDto.NumeroCFDI_Relacionados;
                cfdiLocal.IsPagos = cfdiDto.IsPagos;
                cfdiLocal.NumeroDocumentoRelacionado = cfdiDto.NumeroDocumentoRelacionado;
                cfdiLocal.NumeroPagoRelacionado = cfdiDto.NumeroPagoRelacionado;
                cfdiLocal.PathFull = cfdiDto.PathFull;
                cfdiLocal.UUID = cfdiDto.UUID;
                cfdiLocal.IsBlackList = cfdiDto.IsBlackList;
                cfdiLocal.Movimiento = cfdiDto.Movimiento;
                cfdiLocal.PacCertificador = cfdiDto.PacCertificador;
                // The model's FechaCertificacion is a plain DateTime. It is wrapped as nullable,
                // and the entity receives whatever
                // FechaCancelacionUtil.verifcarFechaCancelacionDateTime returns for it.
                cfdiLocal.FechaCertificacion = FechaCancelacionUtil.verifcarFechaCancelacionDateTime(new DateTime?(cfdiDto.FechaCertificacion));
                cfdiLocal.UsoCFDI = cfdiDto.UsoCFDI;
                cfdiLocal.Cancelable = cfdiDto.Cancelable;
                cfdiLocal.EstatusCancelacion = cfdiDto.EstatusCancelacion;
                cfdiLocal.Status = cfdiDto.Status;
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear CFDI_LOCALExtension | " + ex.Message);
            }
            return cfdiLocal;
        }

        /// <summary>
        /// Maps one entity to a model with AutoMapper. Same-named properties copy by convention,
        /// and the two RFC properties are mapped explicitly because their names differ. A failure
        /// while configuring or mapping is logged and the method returns null.
        /// </summary>
        public static CFDILocalModel MapingEntitiesToModel(this CFDI_LOCAL cfdiLocal)
        {
            CFDILocalModel cfdiLocalModel = null;
            try
            {
                // The configuration is built and compiled on every call, so each call pays the
                // setup cost. The same map is declared again in MapingIEnumerableEntitiesToModel.
                cfdiLocalModel = new MapperConfiguration(cfg => cfg.CreateMap<CFDI_LOCAL, CFDILocalModel>().ForMember<string>(rfcEmisor => rfcEmisor.RFCEmisor, opts => opts.MapFrom<string>(rfc_emisor => rfc_emisor.RFC_Emisor)).ForMember<string>(rfcReceptor => rfcReceptor.RFCReceptor, opts => opts.MapFrom<string>(rfc_receptor => rfc_receptor.RFC_Receptor))).CreateMapper().Map<CFDI_LOCAL, CFDILocalModel>(cfdiLocal);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear CFDI_LOCALExtension | " + ex.Message);
            }
            return cfdiLocalModel;
        }

        /// <summary>
        /// Reverse of MapingEntitiesToModel, done with AutoMapper instead of the hand-written copy
        /// in MapingModelToEntities. On failure, the empty entity created before the try is
        /// returned rather than null.
        /// </summary>
        public static CFDI_LOCAL MapingModelToEntities2(this CFDILocalModel comprobanModel)
        {
            CFDI_LOCAL cfdiLocal = new CFDI_LOCAL();
            try
            {
                cfdiLocal = new MapperConfiguration(cfg => cfg.CreateMap<CFDILocalModel, CFDI_LOCAL>().ForMember<string>(rfcEmisor => rfcEmisor.RFC_Emisor, opts => opts.MapFrom<string>(rfc_emisor => rfc_emisor.RFCEmisor)).ForMember<string>(rfcReceptor => rfcReceptor.RFC_Receptor, opts => opts.MapFrom<string>(rfc_receptor => rfc_receptor.RFCReceptor))).CreateMapper().Map<CFDILocalModel, CFDI_LOCAL>(comprobanModel);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear CFDI_LOCALExtension | " + ex.Message);
            }
            return cfdiLocal;
        }

        /// <summary>
        /// Maps a sequence of entities with the same map as MapingEntitiesToModel, element by
        /// element. The method returns null if mapping throws.
        /// </summary>
        public static IEnumerable<CFDILocalModel> MapingIEnumerableEntitiesToModel(this IEnumerable<CFDI_LOCAL> cfdiLocal)
        {
            IEnumerable<CFDILocalModel> localModelIenumerable = null;
            try
            {
                localModelIenumerable = new MapperConfiguration(cfg => cfg.CreateMap<CFDI_LOCAL, CFDILocalModel>().ForMember<string>(rfcEmisor => rfcEmisor.RFCEmisor, opts => opts.MapFrom<string>(rfc_emisor => rfc_emisor.RFC_Emisor)).ForMember<string>(rfcReceptor => rfcReceptor.RFCReceptor, opts => opts.MapFrom<string>(rfc_receptor => rfc_receptor.RFC_Receptor))).CreateMapper().Map<IEnumerable<CFDILocalModel>>(cfdiLocal);
                if (cfdiLocal != null)
                    cfdiLocal = null;
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear CFDI_LOCALExtension | " + ex.Message);
            }
            return localModelIenumerable;
        }

        public static IEnumerable<ComprobanteModel> MapingIEnumerableLocalModelToComprobanteModel(this IEnumerable<CFDILocalModel> cfdiLocalModel)
        {
            IEnumerable<ComprobanteModel> comprobanteModels = null;
            try
            {
                // ForPath fills nested destination members, so each ComprobanteModel gets Emisor
                // and Receptor objects holding RFC and name. TimbreFiscal.FechaTimbrado takes the
                // comprobante Fecha, not FechaCertificacion. Other members map only where names
                // match.
                comprobanteModels = new MapperConfiguration(cfg => cfg.CreateMap<CFDILocalModel, ComprobanteModel>().ForPath<string>(dest => dest.Emisor.RFC, opt => opt.MapFrom<string>(source => source.RFCEmisor)).ForPath<string>(dest => dest.Emisor.Nombre, opt => opt.MapFrom<string>(source => source.RazonSocialEmisor)).ForPath<string>(dest => dest.Receptor.RFC, opt => opt.MapFrom<string>(source => source.RFCReceptor)).ForPath<string>(dest => dest.Receptor.Nombre, opt => opt.MapFrom<string>(source => source.RazonSocialReceptor)).ForPath<DateTime>(dest => dest.TimbreFiscal.FechaTimbrado, opt => opt.MapFrom<DateTime>(source => source.Fecha))).CreateMapper().Map<IEnumerable<ComprobanteModel>>(cfdiLocalModel);
                if (cfdiLocalModel != null)
                {
                    cfdiLocalModel = null;
                    // After every successful mapping of a non-null sequence, this waits for
                    // pending finalizers and then forces a collection of generations 0 through 2.
                    GC.WaitForPendingFinalizers();
                    GC.Collect(2);
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear IEnumerable<ComprobanteModel> del Reporteador | " + ex.Message);
            }
            return comprobanteModels;
        }
    }
}
