/*
 * Checks a CFDI comprobante's declared amounts against values it recomputes itself. It compares
 * retained taxes, transferred taxes, subtotal and total. The constructor only stores the
 * comprobante, and validar must run before isValido or getMensaje mean anything. Each private
 * check recomputes a value through the comprobante's calcular methods and passes both the computed
 * and the declared amount through CFDIUtil.convertDoubleGlobalizationUSD before an exact !=
 * comparison. A check returns true when it finds a mismatch and appends a line to the shared
 * mensaje. Any exception inside a check is logged and that check returns false, so it counts as
 * matching.
 */
using Common.src.Enum;
using Common.src.Utilerias.CFDI;
using System;

namespace Negocio.src.Impl.CFDI
{

    public class CFDIValidacionesImportes
    {
        /// <summary>
        /// Stays false until validar runs, so a fresh instance reads as invalid.
        /// </summary>
        private bool isValidoCFDI = false;
        /// <summary>
        /// Never reset, so calling validar twice appends every mismatch message again.
        /// </summary>
        private string mensaje = "";
        /// <summary>
        /// Appended after every mismatch message except the total's, which is the last one written.
        /// </summary>
        private static String SEPARADOR = " | ";

        private global::CFDI.src.Comprobante _comprobanteCFDI;

        public CFDIValidacionesImportes(global::CFDI.src.Comprobante comprobanteCFDI)
        {
            _comprobanteCFDI = comprobanteCFDI;
        }

        /// <summary>
        /// All four checks always run, even after a mismatch, so mensaje gathers every difference.
        /// isValidoCFDI is true only when none of the four checks reported a mismatch.
        /// </summary>
        public void validar()
        {
            // This first assignment ignores the previous value, so a rerun of validar overwrites
            // the earlier result.
            isValidoCFDI = !validarTotalImpuestosRetenidos();
            // The check call sits before && so it always runs; with the operands swapped,
            // short-circuiting would skip later checks once one failed.
            isValidoCFDI = !validarTotalImpuestosTrasladados() && isValidoCFDI;
            isValidoCFDI = !validarSubTotal() && isValidoCFDI;
            isValidoCFDI = !validarTotal() && isValidoCFDI;
        }


        /// <summary>
        /// Returns true on mismatch; returns false when the amounts agree, when getImporteImpuesto
        /// is null, or when an exception is caught.
        /// </summary>
        private bool validarTotalImpuestosRetenidos()
        {
            bool validaronRetenidos = false;

            try
            {
                double retenidosCalculados = 0;
                retenidosCalculados = _comprobanteCFDI.calcularTotalRetenidos();
                // The computed side goes through the same conversion as the declared side, so the
                // exact != compares both values in one form.
                retenidosCalculados = CFDIUtil.convertDoubleGlobalizationUSD(retenidosCalculados);

                //validamos que vengan informacion en el CFD
                if (_comprobanteCFDI.getImporteImpuesto() != null)
                {
                    //validamos los totales de los retenidos
                    if (retenidosCalculados != CFDIUtil.convertDoubleGlobalizationUSD(_comprobanteCFDI.getImporteImpuesto().getTotalImpuestoRetenido()))
                    {
                        // The declared amount is printed raw, unconverted, while the computed one
                        // is printed after conversion, so the two shown numbers may differ in
                        // format.
                        mensaje += "Los Totales de los impuestos retenidos no coinciden  (retenidos CFD:" + _comprobanteCFDI.getImporteImpuesto().getTotalImpuestoRetenido() + ", retenidosCalculado:" + retenidosCalculados.ToString() + "). " + SEPARADOR;
                        validaronRetenidos = true;
                    }
                }
            }
            catch (Exception e)
            {
                // Logged at TipoLog.LOG_INFO; validaronRetenidos is still false here, so an error
                // reads as a match.
                Common.Loggin.LoggerService.LogError("Error en la validación de los impuestos retenidos | " + e.Message, TipoLog.LOG_INFO);
            }

            return validaronRetenidos;
        }


        /// <summary>
        /// Same flow as the retained-tax check, applied to transferred taxes and
        /// getTotalImpuestoTrasladado.
        /// </summary>
        private bool validarTotalImpuestosTrasladados()
        {
            bool validaronTraslados = false;

            try
            {
                double trasladadosCalculados = 0;
                trasladadosCalculados = _comprobanteCFDI.calcularTotalTrasladados();
                trasladadosCalculados = CFDIUtil.convertDoubleGlobalizationUSD(trasladadosCalculados);

                //validamos que vengan informacion en el CFD
                if (_comprobanteCFDI.getImporteImpuesto() != null)
                {
                    //validamos los totales de los trasladados
                    if (trasladadosCalculados != CFDIUtil.convertDoubleGlobalizationUSD(_comprobanteCFDI.getImporteImpuesto().getTotalImpuestoTrasladado()))
                    {
                        mensaje += "Los Totales de los impuestos trasladados no coinciden  (trasladados CFD:" + _comprobanteCFDI.getImporteImpuesto().getTotalImpuestoTrasladado() + ", trasladadosCalculado:" + trasladadosCalculados.ToString() + "). " + SEPARADOR;
                        validaronTraslados = true;
                    }
                }
            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError("Error en la validación de los impuestos trasladados | " + e.Message, TipoLog.LOG_INFO);
            }

            return validaronTraslados;
        }


        /// <summary>
        /// Unlike the tax checks, this has no null guard; if getDivisa is null, the exception is
        /// caught and the subtotal counts as matching.
        /// </summary>
        private bool validarSubTotal()
        {
            bool validaronSubTotal = false;

            try
            {
                double subTotalImpuestosCalculados = 0;

                subTotalImpuestosCalculados = _comprobanteCFDI.calcularSubtotal();
                subTotalImpuestosCalculados = CFDIUtil.convertDoubleGlobalizationUSD(subTotalImpuestosCalculados);

                // The declared subtotal comes from getDivisa rather than from getImporteImpuesto.
                if (subTotalImpuestosCalculados != CFDIUtil.convertDoubleGlobalizationUSD(_comprobanteCFDI.getDivisa().getSubTotal()))
                {
                    mensaje += "Los subtotales no coinciden  (Subtotal CFD:" + _comprobanteCFDI.getDivisa().getSubTotal().ToString() + ", SubtotalCalculado:" + subTotalImpuestosCalculados.ToString() + "). " + SEPARADOR;
                    validaronSubTotal = true;
                }
            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError("Error en la validación de los subtotales  | " + e.Message, TipoLog.LOG_INFO);
            }

            return validaronSubTotal;
        }

        private bool validarTotal()
        {
            bool validaronTotal = false;

            try
            {
                double totalCalculados = 0;

                totalCalculados = _comprobanteCFDI.calcularTotal();
                totalCalculados = CFDIUtil.convertDoubleGlobalizationUSD(totalCalculados);

                if (totalCalculados != CFDIUtil.convertDoubleGlobalizationUSD(_comprobanteCFDI.getDivisa().getTotal()))
                {
                    // No SEPARADOR follows this message, since it is the last check validar runs.
                    mensaje += "Los totales no coinciden  (Total CFD:" + _comprobanteCFDI.getDivisa().getTotal().ToString() + ", TotalCalculado:" + totalCalculados.ToString() + "). ";
                    validaronTotal = true;
                }
            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError("Error en la validación de los totales  | " + e.Message, TipoLog.LOG_INFO);
            }

            return validaronTotal;
        }

        /// <summary>
        /// Empty string when every check matched or threw.
        /// </summary>
        public string getMensaje
        {
            get
            {
                return mensaje;
            }
        }

        /// <summary>
        /// True only after a validar call in which no check returned true.
        /// </summary>
        public bool isValido
        {
            get
            {
                return isValidoCFDI;
            }
        }
    }
}
