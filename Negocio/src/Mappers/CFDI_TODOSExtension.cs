/*
 * Converts CFDI records among the CFDI_TodosModel and CFDITodosModel business models, the
 * Entyti.CFDI_TODOS entity and the ComprobanteModel used by the report. Maping copies each field
 * by hand and converts the voucher type through PaseTipoComprobante. The other three methods build
 * an AutoMapper configuration on each call and spell out only the members whose names differ.
 * Every method catches any exception, logs its message and returns what it held at that moment, so
 * a failed call yields a partly filled entity, an empty entity or null instead of an exception.
 */
using AutoMapper;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model;
using Negocio.src.Models;
using System.Collections.Generic;
using Entyti = Common.src.Entidades;


namespace Negocio.src.Mappers
{
    public static class CFDI_TODOSExtension
	{
        public static Entyti.CFDI_TODOS Maping(this CFDI_TodosModel todos)
		{
			Entyti.CFDI_TODOS cFDI_Local = new Entyti.CFDI_TODOS();
			try
            {
				cFDI_Local.Version = todos.Version;
				cFDI_Local.OrigenProcedencia = todos.Procedencia;
				cFDI_Local.TipoDato = todos.TipoDato;
				cFDI_Local.Movimiento = todos.Movimiento;
				cFDI_Local.RFC_Emisor = todos.RFC_Emisor;
				cFDI_Local.RazonSocialEmisor = todos.RazonSocialEmisor;
				cFDI_Local.RFC_Receptor = todos.RFC_Receptor;
				cFDI_Local.RazonSocialReceptor = todos.RazonSocialReceptor;
				cFDI_Local.Fecha = todos.Fecha;
				// If parseCadenaToClave throws here, every field after this line, IsBlackList
				// included, keeps its default value in the returned entity.
				cFDI_Local.TipoComprobante = PaseTipoComprobante.parseCadenaToClave(todos.TipoComprobante);
				cFDI_Local.Serie = todos.Serie;
				cFDI_Local.Folio = todos.Folio;
				cFDI_Local.Status = todos.Status;
				cFDI_Local.MetodoPago = todos.MetodoPago;
				cFDI_Local.CondicionesPago = todos.CondicionesPago;
				cFDI_Local.FormaPago = todos.FormaPago;
				cFDI_Local.SubTotal = todos.SubTotal;
				cFDI_Local.Descuento = todos.Descuento;
				cFDI_Local.Total = todos.Total;
				cFDI_Local.TotalTrasladado = todos.TotalTrasladado;
				cFDI_Local.TotalTrasladadoIEPS = todos.TotalTrasladadoIEPS;
				cFDI_Local.TotalTrasladadoIVAExento = todos.TotalTrasladadoIVAExento;
				cFDI_Local.TotalTrasladadoIVACero = todos.TotalTrasladadoIVACero;
				cFDI_Local.TotalTrasladadoIVAOcho = todos.TotalTrasladadoIVAOcho;
				cFDI_Local.TotalTrasladadoIVADieciseis = todos.TotalTrasladadoIVADieciseis;
				cFDI_Local.TotalTrasladadoIVA = todos.TotalTrasladadoIVA;
				cFDI_Local.TotalRetenidos = todos.TotalRetenidos;
				cFDI_Local.TotalRetenidoIEPS = todos.TotalRetenidoIEPS;
				cFDI_Local.TotalRetenidoISR = todos.TotalRetenidoISR;
				cFDI_Local.TotalRetenidoIVA = todos.TotalRetenidoIVA;
				cFDI_Local.TipoValidez = todos.TipoValidez;
				cFDI_Local.DescripcionValidez = todos.DescripcionValidez;
				cFDI_Local.IndexImagen = todos.IndexImagen;
				cFDI_Local.IsCFDI_Relacionado = todos.IsCFDI_Relacionado;
				cFDI_Local.NumeroCFDI_Relacionados = todos.NumeroCFDI_Relacionados;
				cFDI_Local.IsPagos = todos.IsPagos;
				cFDI_Local.NumeroDocumentoRelacionado = todos.NumeroDocumentoRelacionado;
				cFDI_Local.NumeroPagoRelacionado = todos.NumeroPagoRelacionado;
				cFDI_Local.Descripcion = todos.Descripcion;
				cFDI_Local.LugarExpedicion = todos.LugarExpedicion;
				cFDI_Local.UUID = todos.UUID;
				cFDI_Local.PathSat = todos.PathSat;
				cFDI_Local.PathLocal = todos.PathLocal;
				cFDI_Local.UsoCFDI = todos.UsoCFDI;
				cFDI_Local.Motivo = todos.Motivo;
				cFDI_Local.UUIDSustitucion = todos.UUIDSustitucion;
				cFDI_Local.Cancelable = todos.Cancelable;
				cFDI_Local.EstatusCancelacion = todos.EstatusCancelacion;
				// Not on the black list until its check says so, as the SAT and local rows are stored.
				cFDI_Local.IsBlackList = "2";
			}
			catch (System.Exception e)
            {
                // The error is logged with the LOG_INFO type and the method still returns the
                // entity, so a failure shows only in the log.
                LoggerService.LogError("Error en mapear CFDI_TODOSExtension | " + e.Message, TipoLog.LOG_INFO);
            }
			return cFDI_Local;
		}

        /// <summary>
        /// Maps CFDI_TODOS to CFDITodosModel, matching members by name except RFC_Emisor and
        /// RFC_Receptor, which feed RFCEmisor and RFCReceptor. The result starts as null, so a
        /// failed mapping returns null.
        /// </summary>
        public static CFDITodosModel MapingEntitiesToModel(this Entyti.CFDI_TODOS cfdiLocal)
        {
            CFDITodosModel cFDITodosModel = null;
            try
            {
                IMapper mapper = new MapperConfiguration(cfg =>
                cfg.CreateMap<Entyti.CFDI_TODOS, CFDITodosModel>()
                   .ForMember(rfcEmisor => rfcEmisor.RFCEmisor, opts => opts.MapFrom(rfc_emisor => rfc_emisor.RFC_Emisor))
                   .ForMember(rfcReceptor => rfcReceptor.RFCReceptor, opts => opts.MapFrom(rfc_receptor => rfc_receptor.RFC_Receptor))
               ).CreateMapper();

                cFDITodosModel = mapper.Map<Entyti.CFDI_TODOS, CFDITodosModel>(cfdiLocal);
            }
            catch (System.Exception e)
            {
                LoggerService.LogError("Error en mapear CFDI_TODOSExtension | " + e.Message, TipoLog.LOG_INFO);
            }
            return cFDITodosModel;
        }

        /// <summary>
        /// The reverse of MapingEntitiesToModel: RFCEmisor and RFCReceptor go back to RFC_Emisor
        /// and RFC_Receptor, and all other members match by name. The entity is created before the
        /// try, so on failure the caller gets an empty CFDI_TODOS instead of null.
        /// </summary>
        public static Entyti.CFDI_TODOS MapingModelToEntities(this CFDITodosModel comprobanModel)
        {
            Entyti.CFDI_TODOS cFDI_TODOS = new Entyti.CFDI_TODOS();
            try
            {
                IMapper mapper = new MapperConfiguration(cfg =>
                cfg.CreateMap<CFDITodosModel, Entyti.CFDI_TODOS>()
                   .ForMember(rfcEmisor => rfcEmisor.RFC_Emisor, opts => opts.MapFrom(rfc_emisor => rfc_emisor.RFCEmisor))
                   .ForMember(rfcReceptor => rfcReceptor.RFC_Receptor, opts => opts.MapFrom(rfc_receptor => rfc_receptor.RFCReceptor))
               ).CreateMapper();

                // Map with two type arguments builds a new destination object. The instance made
                // before the try is returned only when this line throws.
                cFDI_TODOS = mapper.Map<CFDITodosModel, Entyti.CFDI_TODOS>(comprobanModel);
            }
            catch (System.Exception e)
            {
                LoggerService.LogError("Error en mapear CFDI_TODOSExtension | " + e.Message, TipoLog.LOG_INFO);
            }
            return cFDI_TODOS;
        }

        /// <summary>
        /// Turns a sequence of CFDITodosModel into ComprobanteModel items for the report. ForPath
        /// fills the nested Emisor and Receptor from the flat RFC and company-name fields. Fecha
        /// becomes FechaCertificado and TipoComprobante becomes Tipo. FechaCancelacion,
        /// PacCertificador and Status are named explicitly. The method returns null on failure.
        /// </summary>
        public static IEnumerable<ComprobanteModel> MapingIEnumerableSatModelToComprobanteModel(this IEnumerable<CFDITodosModel> cfdiSatModel) 
        {
            IEnumerable<ComprobanteModel> comprobanteModels = null;
            try
            {
                IMapper mapper = new MapperConfiguration(cfg =>
                cfg.CreateMap<CFDITodosModel, ComprobanteModel>()                   
                   .ForPath(dest => dest.Emisor.RFC, opt => opt.MapFrom(source => source.RFCEmisor))
                   .ForPath(dest => dest.Emisor.Nombre, opt => opt.MapFrom(source => source.RazonSocialEmisor))                   
                   .ForPath(dest => dest.Receptor.RFC, opt => opt.MapFrom(source => source.RFCReceptor))
                   .ForPath(dest => dest.Receptor.Nombre, opt => opt.MapFrom(source => source.RazonSocialReceptor))
                   .ForPath(dest => dest.FechaCancelacion, opt => opt.MapFrom(source => source.FechaCancelacion))
                   .ForPath(dest => dest.PacCertificador, opt => opt.MapFrom(source => source.PacCertificador))
                   .ForPath(dest => dest.Status, opt => opt.MapFrom(source => source.Status))                   
                   .ForPath(dest => dest.FechaCertificado, opt => opt.MapFrom(source => source.Fecha))
                   .ForPath(dest => dest.Tipo, opt => opt.MapFrom(source => source.TipoComprobante))                   
               ).CreateMapper();

                // Only the single-item map is configured, and AutoMapper applies it to each
                // element. The result has one ComprobanteModel per input, in the same order.
                comprobanteModels = mapper.Map<IEnumerable<ComprobanteModel>>(cfdiSatModel);

            }
            catch (System.Exception e)
            {
                LoggerService.LogError("Error en mapear IEnumerable<ComprobanteModel> del Reporteador | " + e.Message, TipoLog.LOG_INFO);
            }
            return comprobanteModels;
        }


    }
}
