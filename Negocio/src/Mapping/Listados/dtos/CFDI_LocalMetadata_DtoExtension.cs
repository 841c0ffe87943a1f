/*
 * Builds a CFDILocalModel row from SAT metadata alone, for documents listed without their full
 * XML. It reads the metadata through getMetadata(), which is called again for each field. Fields
 * the metadata does not carry get fixed placeholders: empty strings, zeros or "0". The whole body
 * runs in one try block, so any failed read or parse stops the assignments where it happens and
 * returns the model with only the earlier fields set.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Utilerias;
using Negocio.src.Builder;
using System;

namespace Negocio.src.Mapping.Listados.dtos
{
    public static class CFDI_LocalMetadata_DtoExtension
    {
        public static CFDILocalModel Maping(this ParametrosManagerCSReporterLocalBuilder parametrosManager)
        {
            CFDILocalModel CFDILocal = new CFDILocalModel();

            try
            {
                DateTime fechaCancelacion;
                // "No Disponible" and "" both mean there is no cancellation date. A null metadata
                // or null fechaCancelacion fails both tests and goes to the else branch.
                if (parametrosManager.getMetadata()?.fechaCancelacion == "No Disponible" || parametrosManager.getMetadata()?.fechaCancelacion == "")
                {
                    // Convert.ToDateTime on a null string yields DateTime.MinValue, which stands
                    // for "no cancellation date".
                    fechaCancelacion = Convert.ToDateTime(null);
                }
                else
                {
                    // Parsed with the current culture. Null also gives DateTime.MinValue. Text
                    // that is not a date throws FormatException before any field is assigned, so
                    // an all-default model is returned.
                    fechaCancelacion = Convert.ToDateTime(parametrosManager.getMetadata()?.fechaCancelacion);
                }

                // A format specifier applied to a string argument has no effect, so fechaEmision
                // is just the trimmed emission text. Convert.ToDateTime parses it further down,
                // and a null metadata throws here, ending the mapping.
                string fechaEmision = string.Format("{0:yyyy-MM-dd 00:00:00}", parametrosManager.getMetadata().fechaEmision.Trim().ToString());

                CFDILocal.Version = "";
                CFDILocal.Movimiento = parametrosManager.getMovimiento();
                CFDILocal.RFCEmisor = parametrosManager.getMetadata().emisor.rfc;
                CFDILocal.RazonSocialEmisor = parametrosManager.getMetadata().emisor.razonSocial;
                CFDILocal.RFCReceptor = parametrosManager.getMetadata().receptor.rfc;
                CFDILocal.RazonSocialReceptor = parametrosManager.getMetadata().receptor.razonSocial;
                CFDILocal.PacCertificador = parametrosManager.getMetadata().PACCertificador.rfc;
                // The metadata's tipo text is converted to a voucher-type key by
                // parseCadenaToClave.
                CFDILocal.TipoComprobante = PaseTipoComprobante.parseCadenaToClave(parametrosManager?.getMetadata()?.tipo);
                CFDILocal.Serie = "";
                CFDILocal.Folio = "";
                CFDILocal.Status = parametrosManager.getMetadata().status;
                CFDILocal.MetodoPago = "";
                CFDILocal.FormaPago = "";
                CFDILocal.CondicionesPago = "";
                CFDILocal.Descripcion = "";
                CFDILocal.Moneda = "";
                CFDILocal.TipoCambio = "";
                CFDILocal.LugarExpedicion = "";
                // Amounts are not in the metadata, so SubTotal, Descuento and every tax total are
                // zero; only Total comes from it.
                CFDILocal.SubTotal = 0;
                CFDILocal.Descuento = 0;
                CFDILocal.Total = parametrosManager.getMetadata().total;
                CFDILocal.TotalTrasladado = 0;
                CFDILocal.TotalTrasladadoIEPS = 0;
                CFDILocal.TotalTrasladadoIVA = 0;
                CFDILocal.TotalRetenidos = 0;
                CFDILocal.TotalRetenidoIEPS = 0;
                CFDILocal.TotalRetenidoISR = 0;
                CFDILocal.TotalRetenidoIVA = 0;
                // These fixed values mark the row as valid and as sourced from metadata rather
                // than from a parsed CFDI.
                CFDILocal.TipoValidez = "Valido";
                CFDILocal.DescripcionValidez = "Metadata";
                CFDILocal.IndexImagen = "1";
                CFDILocal.IsCFDI_Relacionado = IsNodosCFDI.isNodoConvertBoolToInt(false);
                CFDILocal.NumeroCFDI_Relacionados = "0";
                CFDILocal.IsCFDI_Relacionado = IsNodosCFDI.isNodoConvertBoolToInt(false);
                CFDILocal.NumeroDocumentoRelacionado = "0";
                CFDILocal.NumeroPagoRelacionado = "0";
                CFDILocal.PathFull = "";
                CFDILocal.IsBlackList = "2";
                // The metadata folio is stored as the row's UUID.
                CFDILocal.UUID = parametrosManager.getMetadata().folio;
                CFDILocal.Fecha = Convert.ToDateTime(fechaEmision);
                CFDILocal.FechaCancelacion = Convert.ToDateTime(fechaCancelacion);
                // DateTime.Parse throws on null or unparseable text. Because it runs after most
                // assignments, a failure here leaves UsoCFDI, Cancelable and EstatusCancelacion at
                // their defaults while the fields above stay filled.
                CFDILocal.FechaCertificacion = DateTime.Parse(parametrosManager.getMetadata().fechaCertificacion);
                // UsoCFDI comes from the parsed comprobante if the builder holds one. The
                // null-conditional chain yields null when the comprobante or its receptor is
                // absent.
                CFDILocal.UsoCFDI = parametrosManager.getComprobanteCFDI()?.getReceptor()?.getUsoCFDI();
                // Null-conditional access lets a missing cancelacion block leave Cancelable and
                // EstatusCancelacion null instead of aborting the mapping.
                CFDILocal.Cancelable = parametrosManager.getMetadata()?.cancelacion?.cancelable;
                CFDILocal.EstatusCancelacion = parametrosManager.getMetadata()?.cancelacion?.status;
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear CFDI_SATMetadata_DtoExtension | " + ex.Message, TipoLog.LOG_INFO);
            }

            return CFDILocal;

        }
    }

}
