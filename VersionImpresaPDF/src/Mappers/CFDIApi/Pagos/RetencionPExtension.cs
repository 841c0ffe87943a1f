/*
 * Turns a withheld tax (RetencionP) from a CFDI payment complement into one of two objects. The
 * entity also carries the document uuid, the origin code and the parent tax GUID, while the model
 * holds just the tax and amount. Both read ImpuestoP and ImporteP directly, and any exception is
 * logged and the partly filled object returned.
 */
using Common;
using Common.src.Entidades.Pago;
using Common.src.Model.Pago;
using CFDI.src.Complementos.Pagos;
using Common.Loggin;
using System;

namespace VersionImpresaPDF.src.Mappers.CFDIApi.Pagos
{
    public class RetencionPExtension
    {

        /// <summary>
        /// Impuesto and Importe are copied first, so if the origin conversion throws, the returned
        /// entity has the tax values but no Procedencia, UUID or link.
        /// </summary>
        public static PagoImpuestoRetenido MapingCFDIToModel(RetencionP pagoImpuestoRetenidoCFDI, string uuid, Common.src.Enum.TipoProcedencia TipoProcedencia, string IdGuidPagoImpuesto)
        {
            PagoImpuestoRetenido clase = new PagoImpuestoRetenido();
            try
            {
                clase.Impuesto = pagoImpuestoRetenidoCFDI.ImpuestoP;
                clase.Importe = pagoImpuestoRetenidoCFDI.ImporteP;
                clase.Procedencia = Common.src.Enum.ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                clase.UUID = uuid;
                clase.IdGuidPagoImpuesto= IdGuidPagoImpuesto;
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Impuestos RetencionP | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return clase;
        }


        public static PagoImpuestoRetenidoModel MapingCFDIToModel(RetencionP pagoImpuestoRetenidoCFDI)
        {
            PagoImpuestoRetenidoModel clase = new PagoImpuestoRetenidoModel();
            try
            {
                clase.Impuesto = pagoImpuestoRetenidoCFDI.ImpuestoP;
                clase.Importe = pagoImpuestoRetenidoCFDI.ImporteP;
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Impuestos RetencionP | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return clase;
        }


    }
}
