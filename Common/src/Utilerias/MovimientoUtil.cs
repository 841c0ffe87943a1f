/*
 * Labels a CFDI as issued (EMITIDA) or received (RECIBIDA) from a company's point of view, and
 * converts between labels and RFCs. The labels come from comparing the company RFC with the issuer
 * and receiver RFCs, from a Movimiento value, or from an explicit string. getRFCEmpresa does the
 * reverse, picking the company's RFC from a label. Every method returns an empty string when
 * nothing matches.
 */
using System;
using Common.Enum;
using Common.Loggin;
using CsvHelper;
using Common.src.Enum;
using Common.src.Utilerias.CFDI;
using Common.src.Model;
using AutoMapper;

namespace Common.src.Utilerias {
    public class MovimientoUtil {
        public static string convertTipoRecibidoOEmitido(string rfcEmpresa, string rfcEmisor, string rfcReceptor) {
            string movimiento = "";
            try {
                // The issuer is checked first, so a CFDI whose issuer and receiver are both the
                // company is labelled EMITIDA.
                if (rfcEmpresa.Trim() == rfcEmisor.Trim()) {
                    movimiento = "EMITIDA";
                } else if (rfcEmpresa.Trim() == rfcReceptor.Trim()) {
                    movimiento = "RECIBIDA";
                }
            } catch (Exception err) {
                // A null RFC makes Trim throw; the error is logged and the empty label is returned
                // instead.
                LoggerService.LogError("Error en convertTipoRecibidoOEmitido:  " + err.Message, TipoLog.LOG_INFO);
            }
            return movimiento;
        }

        public static string getMovimiento(Movimiento Tipomovimiento, string rfcEmisor, string rfcReceptor, string rfcEmpresaSolicitado = null) {
            string movimientoDescarga = "";
            // A requesting company RFC overrides Tipomovimiento entirely; the label then comes
            // only from CFDIUtil's RFC comparison.
            if (rfcEmpresaSolicitado != null) {
                movimientoDescarga = CFDIUtil.convertTipoRecibidoOEmitido(rfcEmpresaSolicitado,
                           rfcEmisor,
                          rfcReceptor);
            } else {
                if (Tipomovimiento == Movimiento.EMITIDAS) {
                    movimientoDescarga = "EMITIDA";
                } else if (Tipomovimiento == Movimiento.RECIBIDAS) {
                    movimientoDescarga = "RECIBIDA";
                }
            }

            return movimientoDescarga;
        }

        public static string getMovimiento2(string Tipomovimiento, string rfcEmisor, string rfcReceptor, string rfcEmpresaSolicitado = null) {
            string movimientoDescarga = "";
            // A non-empty explicit label wins as is. A null Tipomovimiento is also unequal to "",
            // so null is returned.
            if (Tipomovimiento != "") {
                movimientoDescarga = Tipomovimiento;
            } else {
                if (rfcEmpresaSolicitado != null) {
                    movimientoDescarga = CFDIUtil.convertTipoRecibidoOEmitido(rfcEmpresaSolicitado,
                    rfcEmisor,
                    rfcReceptor);
                }
            }
            return movimientoDescarga;
        }

        public static string getRFCEmpresa(string moviento, string rfcEmisor, string rfcReceptor) {
            string rfcEmpresa = "";
            if (moviento != null) {
                // Case and surrounding spaces are ignored, so " Recibida " picks the receiver RFC.
                moviento = moviento.Trim().ToLower();
                if (moviento == "recibida") {
                    rfcEmpresa = rfcReceptor;
                } else if (moviento == "emitida") {
                    rfcEmpresa = rfcEmisor;
                }
            }

            return rfcEmpresa;
        }

        public static string parseMovimientoToPlural(string movimiento) {
            string movientoPlural = "";
            // Only the exact upper-case singular labels are made plural; anything else, null
            // included, passes through unchanged.
            switch (movimiento) {
                case "RECIBIDA":
                    movientoPlural = "RECIBIDAS";
                    break;
                case "EMITIDA":
                    movientoPlural = "EMITIDAS";
                    break;
                default:
                    movientoPlural = movimiento;
                    break;
            }
            return movientoPlural;
        }
    }
}
