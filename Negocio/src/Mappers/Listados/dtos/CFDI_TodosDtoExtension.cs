/*
 * Builds the flat CFDI_TodosModel row used by the listings from an invoice downloaded from the SAT
 * (CFDI_SAT), from a local file (CFDI_LOCAL), from both at once, or from SAT metadata alone, and
 * turns stored CFDI_TODOS rows into Common.src.Model.CFDITodosModel. Each hand-written mapper
 * copies fields one by one, stamps Procedencia and TipoDato from the caller's TipoListado and
 * TipoDatoInformacion rather than from the record, and fills PathSat and PathLocal according to
 * which copy of the XML the source provides, leaving the other blank. The metadata mapper blanks
 * or zeroes every field metadata lacks. The hand-written mappers let exceptions reach the caller,
 * while the AutoMapper-based ones log them and return null.
 */
using AutoMapper;
using Common.src.Entidades;
using Common.src.Enum;
using Negocio.src.Models;
using Common.src.Utilerias;
using System;
using System.Collections.Generic;
using Common.Loggin;

namespace Negocio.src.Mappers.Listados.dtos
{
    public static class CFDI_TodosDtoExtension
    {
        /// <summary>
        /// SAT-only row: every field comes from sat, PathSat is built from sat.PathFull and
        /// PathLocal is left blank; a null sat raises NullReferenceException at the first read,
        /// which the catch rethrows unchanged.
        /// </summary>
        public static CFDI_TodosModel MapingCFDISAT_To_CFDITODOSDto(this CFDI_SAT sat, Common.Enum.TipoListado tipoListado, TipoDatoInformacion tipoDatoInformacion)
        {
            CFDI_TodosModel newCFDI_TodosModel = new CFDI_TodosModel();
            try
            {
                newCFDI_TodosModel.UUID = sat.UUID;
                newCFDI_TodosModel.Version = sat.Version;
                newCFDI_TodosModel.Descripcion = sat.Descripcion;
                newCFDI_TodosModel.LugarExpedicion = sat.LugarExpedicion;

                // Procedencia and TipoDato describe how the caller is listing this invoice, so the
                // same CFDI_SAT record mapped with a different TipoListado or TipoDatoInformacion
                // produces a row with a different origin code and data type.
                newCFDI_TodosModel.Procedencia = Common.Enum.ParseTipoListado.parseTipoListadoToNumero(tipoListado);
                newCFDI_TodosModel.TipoDato = Common.src.Enum.ParseTipoDatoInformacion.parceParseTipoDatoInformacionToString(tipoDatoInformacion);
                newCFDI_TodosModel.Movimiento = sat.Movimiento;
                newCFDI_TodosModel.RFC_Emisor = sat.RFC_Emisor;
                newCFDI_TodosModel.RazonSocialEmisor = sat.RazonSocialEmisor;

                newCFDI_TodosModel.RFC_Receptor = sat.RFC_Receptor;
                newCFDI_TodosModel.RazonSocialReceptor = sat.RazonSocialReceptor;

                newCFDI_TodosModel.PacCertificador = sat.PacCertificador;
                newCFDI_TodosModel.Fecha = sat.Fecha;
                // Here the comprobante type text is converted to its key with parseCadenaToClave,
                // whereas the combined and metadata mappers below copy sat.TipoComprobante as it
                // is.
                newCFDI_TodosModel.TipoComprobante = Common.src.Enum.PaseTipoComprobante.parseCadenaToClave(sat.TipoComprobante);
                newCFDI_TodosModel.Serie = sat.Serie;
                newCFDI_TodosModel.Folio = sat.Folio;
                newCFDI_TodosModel.Status = sat.Status;
                newCFDI_TodosModel.MetodoPago = sat.MetodoPago;
                newCFDI_TodosModel.FormaPago = sat.FormaPago;
                newCFDI_TodosModel.CondicionesPago = sat.CondicionesPago;

                newCFDI_TodosModel.SubTotal = sat.SubTotal;
                newCFDI_TodosModel.Descuento = sat.Descuento;
                newCFDI_TodosModel.Total = sat.Total;

                newCFDI_TodosModel.TotalRetenidoIVA = sat.TotalRetenidoIVA;
                newCFDI_TodosModel.TotalRetenidoIEPS = sat.TotalRetenidoIEPS;
                newCFDI_TodosModel.TotalRetenidoISR = sat.TotalRetenidoISR;
                newCFDI_TodosModel.TotalRetenidos = sat.TotalRetenidos;

                newCFDI_TodosModel.TotalTrasladadoIVA = sat.TotalTrasladadoIVA;
                newCFDI_TodosModel.TotalTrasladadoIEPS = sat.TotalTrasladadoIEPS;
                newCFDI_TodosModel.TotalTrasladado = sat.TotalTrasladado;

                newCFDI_TodosModel.TotalTrasladadoIVAExento = sat.TotalTrasladadoIVAExento;
                newCFDI_TodosModel.TotalTrasladadoIVACero = sat.TotalTrasladadoIVACero;
                newCFDI_TodosModel.TotalTrasladadoIVAOcho = sat.TotalTrasladadoIVAOcho;
                newCFDI_TodosModel.TotalTrasladadoIVADieciseis = sat.TotalTrasladadoIVADieciseis;

                newCFDI_TodosModel.IndexImagen = sat.IndexImagen;
                newCFDI_TodosModel.TipoValidez = sat.TipoValidez;
                newCFDI_TodosModel.DescripcionValidez = sat.DescripcionValidez;
                newCFDI_TodosModel.IsCFDI_Relacionado = sat.IsCFDI_Relacionado;
                newCFDI_TodosModel.NumeroCFDI_Relacionados = sat.NumeroCFDI_Relacionados;
                // IsPagos passes through Convert.ToInt32 because the model keeps it as an int; the
                // local mapper assigns its own IsPagos directly.
                newCFDI_TodosModel.IsPagos = Convert.ToInt32(sat.IsPagos);
                newCFDI_TodosModel.NumeroPagoRelacionado = sat.NumeroPagoRelacionado;
                newCFDI_TodosModel.NumeroDocumentoRelacionado = sat.NumeroDocumentoRelacionado;
                // The SAT path goes through AppPathUtils.replaceFormatoXMLDoble before it is
                // stored, and PathLocal is set to an empty string rather than left null.
                newCFDI_TodosModel.PathSat = Common.src.Utilerias.AppPathUtils.replaceFormatoXMLDoble(sat.PathFull);
                newCFDI_TodosModel.PathLocal = "";

                newCFDI_TodosModel.UsoCFDI = sat.UsoCFDI;
                newCFDI_TodosModel.Motivo = sat.Motivo;
                newCFDI_TodosModel.UUIDSustitucion = sat.UUIDSustitucion;
                newCFDI_TodosModel.Cancelable = sat.Cancelable;
                newCFDI_TodosModel.EstatusCancelacion = sat.EstatusCancelacion;
            }
            catch (Exception)
            {
                // The catch only rethrows, so nothing is logged here and the exception reaches the
                // caller exactly as raised.
                throw;
            }

            return newCFDI_TodosModel;
        }

        /// <summary>
        /// Row for a record held in CFDI_LOCAL: fields come from local, PacCertificador and PathSat
        /// are blank, and PathLocal is built from local.PathFull.
        /// </summary>
        public static CFDI_TodosModel MapingMetadata_Or_CFDILocal_To_CFDITODOSDto(this CFDI_LOCAL local, Common.Enum.TipoListado tipoListado, TipoDatoInformacion tipoDatoInformacion)
        {
            CFDI_TodosModel newCFDI_TodosModel = new CFDI_TodosModel();
            try
            {
                newCFDI_TodosModel.UUID = local.UUID;
                newCFDI_TodosModel.Version = local.Version;

                newCFDI_TodosModel.Procedencia = Common.Enum.ParseTipoListado.parseTipoListadoToNumero(tipoListado);
                newCFDI_TodosModel.TipoDato = Common.src.Enum.ParseTipoDatoInformacion.parceParseTipoDatoInformacionToString(tipoDatoInformacion);
                newCFDI_TodosModel.Descripcion = local.Descripcion;
                newCFDI_TodosModel.LugarExpedicion = local.LugarExpedicion;
                newCFDI_TodosModel.Movimiento = local.Movimiento;
                newCFDI_TodosModel.RFC_Emisor = local.RFC_Emisor;
                newCFDI_TodosModel.RazonSocialEmisor = local.RazonSocialEmisor;

                newCFDI_TodosModel.RFC_Receptor = local.RFC_Receptor;
                newCFDI_TodosModel.RazonSocialReceptor = local.RazonSocialReceptor;

                newCFDI_TodosModel.PacCertificador = ""; // Los metadata no tienen esta opción
                newCFDI_TodosModel.Fecha = local.Fecha;
                // Copied as stored in CFDI_LOCAL, with no parseCadenaToClave conversion.
                newCFDI_TodosModel.TipoComprobante = local.TipoComprobante;
                newCFDI_TodosModel.Serie = local.Serie;
                newCFDI_TodosModel.Folio = local.Folio;
                newCFDI_TodosModel.Status = local.Status;
                newCFDI_TodosModel.MetodoPago = local.MetodoPago;
                newCFDI_TodosModel.FormaPago = local.FormaPago;
                newCFDI_TodosModel.CondicionesPago = local.CondicionesPago;

                newCFDI_TodosModel.SubTotal = local.SubTotal;
                newCFDI_TodosModel.Descuento = local.Descuento;
                newCFDI_TodosModel.Total = local.Total;

                newCFDI_TodosModel.TotalRetenidoIVA = local.TotalRetenidoIVA;
                newCFDI_TodosModel.TotalRetenidoIEPS = local.TotalRetenidoIEPS;
                newCFDI_TodosModel.TotalRetenidoISR = local.TotalRetenidoISR;
                newCFDI_TodosModel.TotalRetenidos = local.TotalRetenidos;

                newCFDI_TodosModel.TotalTrasladadoIVAExento = local.TotalTrasladadoIVAExento;
                newCFDI_TodosModel.TotalTrasladadoIVACero = local.TotalTrasladadoIVACero;
                newCFDI_TodosModel.TotalTrasladadoIVAOcho = local.TotalTrasladadoIVAOcho;
                newCFDI_TodosModel.TotalTrasladadoIVADieciseis = local.TotalTrasladadoIVADieciseis;

                newCFDI_TodosModel.TotalTrasladadoIVA = local.TotalTrasladadoIVA;
                newCFDI_TodosModel.TotalTrasladadoIEPS = local.TotalTrasladadoIEPS;
                newCFDI_TodosModel.TotalTrasladado = local.TotalTrasladado;

                newCFDI_TodosModel.IndexImagen = local.IndexImagen;
                newCFDI_TodosModel.TipoValidez = local.TipoValidez;
                newCFDI_TodosModel.DescripcionValidez = local.DescripcionValidez;
                newCFDI_TodosModel.IsCFDI_Relacionado = local.IsCFDI_Relacionado;
                newCFDI_TodosModel.NumeroCFDI_Relacionados = local.NumeroCFDI_Relacionados;
                // Assigned without Convert.ToInt32, since the local record's IsPagos is directly
                // assignable to the model's field.
                newCFDI_TodosModel.IsPagos = local.IsPagos;
                newCFDI_TodosModel.NumeroPagoRelacionado = local.NumeroPagoRelacionado;
                newCFDI_TodosModel.NumeroDocumentoRelacionado = local.NumeroDocumentoRelacionado;

                // Only the local path is kept; PathSat stays empty so this row points to the local
                // file alone.
                newCFDI_TodosModel.PathSat = "";
                newCFDI_TodosModel.PathLocal = Common.src.Utilerias.AppPathUtils.replaceFormatoXMLDoble(local.PathFull);

                newCFDI_TodosModel.UsoCFDI = local.UsoCFDI;
                newCFDI_TodosModel.Motivo = local.Motivo;
                newCFDI_TodosModel.UUIDSustitucion = local.UUIDSustitucion;
                newCFDI_TodosModel.Cancelable = local.Cancelable;
                newCFDI_TodosModel.EstatusCancelacion = local.EstatusCancelacion;
            }
            catch (Exception)
            {
                // As in the SAT mapper, the exception is rethrown without logging.
                throw;
            }

            return newCFDI_TodosModel;
        }

        /// <summary>
        /// Row for an invoice present both in the SAT download and locally: all data fields come
        /// from sat, while pathLocal is supplied by the caller, so both PathSat and PathLocal end
        /// up filled.
        /// </summary>
        public static CFDI_TodosModel MapingCFDISAT_And_CFDILocal_To_CFDITODOSDto(this CFDI_SAT sat, string pathLocal, Common.Enum.TipoListado tipoListado, TipoDatoInformacion tipoDatoInformacion)
        {
            CFDI_TodosModel newCFDI_TodosModel = new CFDI_TodosModel();
            try
            {
                newCFDI_TodosModel.UUID = sat.UUID;
                newCFDI_TodosModel.Version = sat.Version;

                newCFDI_TodosModel.Procedencia = Common.Enum.ParseTipoListado.parseTipoListadoToNumero(tipoListado);
                newCFDI_TodosModel.TipoDato = Common.src.Enum.ParseTipoDatoInformacion.parceParseTipoDatoInformacionToString(tipoDatoInformacion);
                newCFDI_TodosModel.Descripcion = sat.Descripcion;
                newCFDI_TodosModel.LugarExpedicion = sat.LugarExpedicion;
                newCFDI_TodosModel.Movimiento = sat.Movimiento;
                newCFDI_TodosModel.RFC_Emisor = sat.RFC_Emisor;
                newCFDI_TodosModel.RazonSocialEmisor = sat.RazonSocialEmisor;

                newCFDI_TodosModel.RFC_Receptor = sat.RFC_Receptor;
                newCFDI_TodosModel.RazonSocialReceptor = sat.RazonSocialReceptor;

                newCFDI_TodosModel.PacCertificador = sat.PacCertificador;
                newCFDI_TodosModel.Fecha = sat.Fecha;
                // Copied unchanged, unlike the SAT-only mapper, which converts this value with
                // parseCadenaToClave.
                newCFDI_TodosModel.TipoComprobante = sat.TipoComprobante;
                newCFDI_TodosModel.Serie = sat.Serie;
                newCFDI_TodosModel.Folio = sat.Folio;
                newCFDI_TodosModel.Status = sat.Status;
                newCFDI_TodosModel.MetodoPago = sat.MetodoPago;
                newCFDI_TodosModel.FormaPago = sat.FormaPago;
                newCFDI_TodosModel.CondicionesPago = sat.CondicionesPago;

                newCFDI_TodosModel.SubTotal = sat.SubTotal;
                newCFDI_TodosModel.Descuento = sat.Descuento;
                newCFDI_TodosModel.Total = sat.Total;

                newCFDI_TodosModel.UsoCFDI = sat.UsoCFDI;
                newCFDI_TodosModel.Motivo = sat.Motivo;
                newCFDI_TodosModel.UUIDSustitucion = sat.UUIDSustitucion;
                newCFDI_TodosModel.Cancelable = sat.Cancelable;
                newCFDI_TodosModel.EstatusCancelacion = sat.EstatusCancelacion;

                newCFDI_TodosModel.TotalTrasladadoIVAExento = sat.TotalTrasladadoIVAExento;
                newCFDI_TodosModel.TotalTrasladadoIVACero = sat.TotalTrasladadoIVACero;
                newCFDI_TodosModel.TotalTrasladadoIVAOcho = sat.TotalTrasladadoIVAOcho;
                newCFDI_TodosModel.TotalTrasladadoIVADieciseis = sat.TotalTrasladadoIVADieciseis;

                newCFDI_TodosModel.TotalRetenidoIVA = sat.TotalRetenidoIVA;
                newCFDI_TodosModel.TotalRetenidoIEPS = sat.TotalRetenidoIEPS;
                newCFDI_TodosModel.TotalRetenidoISR = sat.TotalRetenidoISR;
                newCFDI_TodosModel.TotalRetenidos = sat.TotalRetenidos;

                newCFDI_TodosModel.TotalTrasladadoIVA = sat.TotalTrasladadoIVA;
                newCFDI_TodosModel.TotalTrasladadoIEPS = sat.TotalTrasladadoIEPS;
                newCFDI_TodosModel.TotalTrasladado = sat.TotalTrasladado;

                newCFDI_TodosModel.IndexImagen = sat.IndexImagen;
                newCFDI_TodosModel.TipoValidez = sat.TipoValidez;
                newCFDI_TodosModel.DescripcionValidez = sat.DescripcionValidez;
                newCFDI_TodosModel.IsCFDI_Relacionado = sat.IsCFDI_Relacionado;
                newCFDI_TodosModel.NumeroCFDI_Relacionados = sat.NumeroCFDI_Relacionados;
                // Same int conversion as in the SAT-only mapper.
                newCFDI_TodosModel.IsPagos = Convert.ToInt32(sat.IsPagos);
                newCFDI_TodosModel.NumeroPagoRelacionado = sat.NumeroPagoRelacionado;
                newCFDI_TodosModel.NumeroDocumentoRelacionado = sat.NumeroDocumentoRelacionado;
                newCFDI_TodosModel.PathSat = Common.src.Utilerias.AppPathUtils.replaceFormatoXMLDoble(sat.PathFull);
                // pathLocal is the caller's argument, not a field of sat, and goes through the
                // same replaceFormatoXMLDoble step as the SAT path.
                newCFDI_TodosModel.PathLocal = Common.src.Utilerias.AppPathUtils.replaceFormatoXMLDoble(pathLocal);
            }
            catch (Exception)
            {
                throw;
            }

            return newCFDI_TodosModel;
        }

        /// <summary>
        /// Metadata-only row built from a CFDI_SAT record: it keeps identity, parties, date,
        /// status, payment fields and Total, while Descripcion and LugarExpedicion are never
        /// assigned and so keep the model's defaults.
        /// </summary>
        public static CFDI_TodosModel MapingMetadata_To_CFDITODOSDto(this CFDI_SAT sat, Common.Enum.TipoListado tipoListado, TipoDatoInformacion tipoDatoInformacion)
        {
            CFDI_TodosModel newCFDI_TodosModel = new CFDI_TodosModel();
            try
            {
                newCFDI_TodosModel.UUID = sat.UUID;
                newCFDI_TodosModel.Version = sat.Version;

                newCFDI_TodosModel.Procedencia = Common.Enum.ParseTipoListado.parseTipoListadoToNumero(tipoListado);
                newCFDI_TodosModel.TipoDato = Common.src.Enum.ParseTipoDatoInformacion.parceParseTipoDatoInformacionToString(tipoDatoInformacion);
                newCFDI_TodosModel.Movimiento = sat.Movimiento;
                newCFDI_TodosModel.RFC_Emisor = sat.RFC_Emisor;
                newCFDI_TodosModel.RazonSocialEmisor = sat.RazonSocialEmisor;

                newCFDI_TodosModel.RFC_Receptor = sat.RFC_Receptor;
                newCFDI_TodosModel.RazonSocialReceptor = sat.RazonSocialReceptor;

                newCFDI_TodosModel.PacCertificador = ""; // Los metadata no tienen esta opción
                newCFDI_TodosModel.Fecha = sat.Fecha;
                // Copied as is, without the parseCadenaToClave step used by the SAT-only mapper.
                newCFDI_TodosModel.TipoComprobante = sat.TipoComprobante;
                newCFDI_TodosModel.Serie = ""; // Los metadata no tienen esta opción
                newCFDI_TodosModel.Folio = ""; // Los metadata no tienen esta opción
                newCFDI_TodosModel.Status = sat.Status;
                newCFDI_TodosModel.MetodoPago = sat.MetodoPago;
                newCFDI_TodosModel.FormaPago = sat.FormaPago;
                newCFDI_TodosModel.CondicionesPago = ""; //Los metadatos no tienen esta opción

                // Only Total carries an amount; SubTotal, Descuento and every tax total below are
                // forced to 0, so for a metadata row with Total 1160 the sums of those columns
                // stay 0 while Total sums to 1160.
                newCFDI_TodosModel.SubTotal = 0; // Los metadata no tienen esta opción
                newCFDI_TodosModel.Descuento = 0; // Los metadata no tienen esta opción
                newCFDI_TodosModel.Total = sat.Total;

                newCFDI_TodosModel.TotalTrasladadoIVAExento = 0; // Los metadata no tienen esta opción
                newCFDI_TodosModel.TotalTrasladadoIVACero = 0; // Los metadata no tienen esta opción
                newCFDI_TodosModel.TotalTrasladadoIVAOcho = 0; // Los metadata no tienen esta opción
                newCFDI_TodosModel.TotalTrasladadoIVADieciseis = 0; // Los metadata no tienen esta opción

                newCFDI_TodosModel.TotalRetenidoIVA = 0; // Los metadata no tienen esta opción
                newCFDI_TodosModel.TotalRetenidoIEPS = 0; // Los metadata no tienen esta opción
                newCFDI_TodosModel.TotalRetenidoISR = 0; // Los metadata no tienen esta opción
                newCFDI_TodosModel.TotalRetenidos = 0; // Los metadata no tienen esta opción

                newCFDI_TodosModel.TotalTrasladadoIVA = 0; // Los metadata no tienen esta opción
                newCFDI_TodosModel.TotalTrasladadoIEPS = 0; // Los metadata no tienen esta opción
                newCFDI_TodosModel.TotalTrasladado = 0; // Los metadata no tienen esta opción

                newCFDI_TodosModel.IndexImagen = sat.IndexImagen;
                newCFDI_TodosModel.TipoValidez = sat.TipoValidez;
                newCFDI_TodosModel.DescripcionValidez = sat.DescripcionValidez;
                newCFDI_TodosModel.IsCFDI_Relacionado = sat.IsCFDI_Relacionado;
                newCFDI_TodosModel.NumeroCFDI_Relacionados = sat.NumeroCFDI_Relacionados;
                // IsPagos is still read from the record and converted to int, so the payment flag
                // and the related-document counts survive in metadata rows.
                newCFDI_TodosModel.IsPagos = Convert.ToInt32(sat.IsPagos);
                newCFDI_TodosModel.NumeroPagoRelacionado = sat.NumeroPagoRelacionado;
                newCFDI_TodosModel.NumeroDocumentoRelacionado = sat.NumeroDocumentoRelacionado;
                // Both paths are blank, so a metadata-only row refers to no XML file.
                newCFDI_TodosModel.PathSat = "";
                newCFDI_TodosModel.PathLocal = "";
                newCFDI_TodosModel.UsoCFDI = sat.UsoCFDI;
                newCFDI_TodosModel.Motivo = sat.Motivo;
                newCFDI_TodosModel.UUIDSustitucion = sat.UUIDSustitucion;
                newCFDI_TodosModel.Cancelable = sat.Cancelable;
                newCFDI_TodosModel.EstatusCancelacion = sat.EstatusCancelacion;
            }
            catch (Exception)
            {
                // Exceptions are rethrown unchanged, as in the other hand-written mappers.
                throw;
            }

            return newCFDI_TodosModel;
        }

        /// <summary>
        /// Converts stored CFDI_TODOS rows with AutoMapper, renaming RFC_Emisor to RFCEmisor and
        /// RFC_Receptor to RFCReceptor and mapping TipoDato explicitly; every other member is
        /// copied by matching name, and a new configuration is built on each call.
        /// </summary>
        public static IEnumerable<Common.src.Model.CFDITodosModel> MapingIEnumerableEntitiesToModel(this IEnumerable<CFDI_TODOS> cfdiTodos)
        {
            IEnumerable<Common.src.Model.CFDITodosModel> cfdiTodosModel = null;

            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<CFDI_TODOS, Common.src.Model.CFDITodosModel>()
                    .ForMember(rfcEmisor => rfcEmisor.RFCEmisor, opts => opts.MapFrom(rfc_emisor => rfc_emisor.RFC_Emisor))
                    .ForMember(rfcReceptor => rfcReceptor.RFCReceptor, opts => opts.MapFrom(rfc_receptor => rfc_receptor.RFC_Receptor))
                    .ForMember(tipoDato => tipoDato.TipoDato, opts => opts.MapFrom(tipo_dato => tipo_dato.TipoDato))
                );

                IMapper mapper = config.CreateMapper();

                // The whole sequence is mapped in one call, so one row that fails to map causes
                // the entire result to be lost.
                cfdiTodosModel = mapper.Map<IEnumerable<Common.src.Model.CFDITodosModel>>(cfdiTodos);

                if (cfdiTodos != null)
                {
                    cfdiTodos = null;
                }
            }
            catch (Exception ex)
            {
                // The failure is only logged; cfdiTodosModel is still null here, so the caller
                // receives null and must check for it.
                LoggerService.LogError("Error en mapear MapingIEnumerableEntitiesToModel | " + ex.Message, TipoLog.LOG_INFO);
            }

            return cfdiTodosModel;
        }

        /// <summary>
        /// <para>Descripción: Se mapea una entidad a un modelo CFDI_TODOS a CFDITodosModel.</para>
        /// </summary>
        public static Common.src.Model.CFDITodosModel MapingEntityToModel(this CFDI_TODOS cfdiTodos)
        {
            // Starts as null, so a failed mapping returns null, unlike the related-invoice
            // mappers, which return an empty object.
            Common.src.Model.CFDITodosModel cfdiTodosModel = null;

            try
            {
                // Same member configuration as the collection mapper, so a single row and a list
                // of rows produce matching models.
                var config = new MapperConfiguration(cfg => cfg.CreateMap<CFDI_TODOS, Common.src.Model.CFDITodosModel>()
                    .ForMember(rfcEmisor => rfcEmisor.RFCEmisor, opts => opts.MapFrom(rfc_emisor => rfc_emisor.RFC_Emisor))
                    .ForMember(rfcReceptor => rfcReceptor.RFCReceptor, opts => opts.MapFrom(rfc_receptor => rfc_receptor.RFC_Receptor))
                    .ForMember(tipoDato => tipoDato.TipoDato, opts => opts.MapFrom(tipo_dato => tipo_dato.TipoDato))
                );

                IMapper mapper = config.CreateMapper();

                cfdiTodosModel = mapper.Map<Common.src.Model.CFDITodosModel>(cfdiTodos);

                if (cfdiTodos != null)
                {
                    cfdiTodos = null;
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear MapingIEnumerableEntitiesToModel | " + ex.Message, TipoLog.LOG_INFO);
            }

            return cfdiTodosModel;
        }
    }
}
