/*
 * Builds a one-sheet Excel report of withholding (retención) records through an IReporteadorEPPlus
 * workbook manager, then writes it to a path. create first turns the requested complement names
 * into boolean flags and initialises the sheet. It styles row 1, fills one row per record from row
 * 2 with createBody, and only then writes the labels and column widths with creteHeaders. Both
 * writing methods walk the same 26 base columns and then the same optional complement blocks, in
 * the same order and guarded by the same flags, so those flags are the shared state that keeps
 * labels and values in matching columns. save writes whatever create built, and Dispose releases
 * the manager.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Logger;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using OfficeOpenXml.Style;
using Reporteador.src.Parametros;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Reporteador.src.IO.Retenciones.XLSX
{
    /// <summary>
    /// Each instance holds one workbook manager and one set of complement flags, so one instance
    /// produces one report. create and save return the instance itself as an IReporter, which lets
    /// a caller chain create(...).save(path) and then dispose it.
    /// </summary>
    public class ReporteRetencionXLSX : IRetencionReporte
    {
        /// <summary>
        /// Every style, cell write and the final save go through this object. Dispose releases it
        /// even when the caller passed it in, so the report takes ownership of an injected manager.
        /// </summary>
        private readonly IReporteadorEPPlus _workbookManager;
        /// <summary>
        /// The records to print, one sheet row each, read only by createBody. A null list makes the
        /// foreach there throw; create catches that, logs it and skips the header step.
        /// </summary>
        private List<ParametrosRetencionReporte> _body;
        /// <summary>
        /// One flag per optional complement block. create only ever sets these to true and never
        /// clears them, so on a reused instance a block switched on by an earlier call stays on.
        /// createBody and creteHeaders test them in the same order, which is what keeps each
        /// block's values under its own labels.
        /// </summary>
        private bool _isDividendos = false, _isPremios = false, _isIntereses = false, _isInteresesHipotecarios = false, _isEnajenacion = false,
            _isOperacionesconderivados = false, _isArrendamientoEnFideicomiso = false, _serviciosPlataformasTecnologicas = false;

        /// <summary>
        /// Dark gray used as the solid fill of row 1 and as the background of the record-number
        /// cell in every data row; both get white text, so column 1 reads as a continuation of the
        /// header.
        /// </summary>
        private Color RGB_COLOR_HEADER = Color.FromArgb(65, 71, 72);

        /// <summary>
        /// A null or omitted manager falls back to a new ExcelPackageManager, so callers pass one
        /// only to supply their own implementation, for example a test double.
        /// </summary>
        public ReporteRetencionXLSX(IReporteadorEPPlus workBookManager = null)
        {
            _workbookManager = (workBookManager != null) ? workBookManager : new ExcelPackageManager();
        }
        /// <summary>
        /// Runs the whole build in a fixed order: set the flags, create the "Retenciones" sheet,
        /// style row 1, write the records, then the labels. Any exception in these steps is logged
        /// with its message and swallowed, and the method still returns this, so a caller can tell
        /// a partial sheet from a complete one only through the log.
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {
            try
            {
                _body = body.ParametrosRetenciones;

                // With no complement list, or an empty one, every flag keeps its current value and
                // the sheet has only the 26 base columns.
                if (body != null && body.ListaComplementosRetencion?.Count > 0)
                {
                    // Each name is matched by upper-casing it and comparing whole strings, so
                    // "dividendos" and "Dividendos" switch on the same block. A name matching none
                    // of the eight literals is ignored, and a repeated name just sets its flag
                    // again.
                    foreach (var complement in body.ListaComplementosRetencion)
                    {
                        if (complement.ToUpper() == "DIVIDENDOS")
                        {
                            _isDividendos = true;
                        }

                        if (complement.ToUpper() == "PREMIOS")
                        {
                            _isPremios = true;
                        }

                        if (complement.ToUpper() == "INTERESES")
                        {
                            _isIntereses = true;
                        }

                        if (complement.ToUpper() == "ARRENDAMIENTO EN FIDEICOMISO")
                        {
                            _isArrendamientoEnFideicomiso = true;
                        }

                        // The literal has an accented Ó, so only names spelled with the accent, in
                        // either case, match; "ENAJENACION DE ACCIONES" without it leaves this
                        // flag off.
                        if (complement.ToUpper() == "ENAJENACIÓN DE ACCIONES")
                        {
                            _isEnajenacion = true;
                        }

                        if (complement.ToUpper() == "OPERACIONES CON DERIVADOS")
                        {
                            _isOperacionesconderivados = true;
                        }

                        // This literal has no accent on TECNOLOGICAS, so a name written with one
                        // does not match and the block stays off.
                        if (complement.ToUpper() == "SERVICIOS PLATAFORMAS TECNOLOGICAS")
                        {
                            _serviciosPlataformasTecnologicas = true;
                        }

                        // Whole-string equality keeps this separate from "INTERESES": "Intereses
                        // Hipotecarios" sets only this flag and not _isIntereses, and the reverse
                        // holds too.
                        if (complement.ToUpper() == "INTERESES HIPOTECARIOS")
                        {
                            _isInteresesHipotecarios = true;
                        }
                    }
                }

                // Called before anything touches the worksheet; the row styling below and both
                // writing methods work on the sheet the manager holds after this call.
                _workbookManager.init("Retenciones");

                LoggerService.LogInfo("Iniciando el reporte retencion", TipoLog.LOG_CONSOLE);
                LoggerService.LogInfo("Iniciando el reporte retencion", TipoLog.LOG_CONSOLE);

                //Styles row header

                _workbookManager.getWorksheet().Row(1).Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                // Row-level style for the label line: solid RGB_COLOR_HEADER fill, white 12-point
                // text. It is applied before createBody, which starts at row 2 and never writes to
                // row 1.
                _workbookManager.getWorksheet().Row(1).Style.Fill.BackgroundColor.SetColor(RGB_COLOR_HEADER);
                _workbookManager.getWorksheet().Row(1).Style.Font.Color.SetColor(Color.White);
                _workbookManager.getWorksheet().Row(1).Style.Font.Size = 12;

                // Body first, labels second. Each method keeps its own column counter starting at
                // 1, so this order does not change where a value lands; what matters is that both
                // walk the same blocks in the same sequence. If createBody throws, creteHeaders
                // never runs and the sheet has no labels.
                createBody();
                creteHeaders();
            }
            catch (Exception ex)
            {
                // Only the message is logged, not the stack trace; the partly filled workbook
                // stays in the manager and can still be saved.
                LoggerService.LogError("Error en el reporte retencion | " + ex.Message, TipoLog.LOG_CONSOLE);
            }
            // Returned even after a failure, so a chained save(path) writes whatever was built
            // before the exception.
            return this;
        }

        /// <summary>
        /// Writes the labels in row order and sizes the columns. setCellValueHeader returns the
        /// column for the next label, which is kept in COl. In the base section each width call
        /// comes after a label, so it sizes the following column: after "N°" the width 40 goes to
        /// column 2, UUID, and after "UUID" the width 15 goes to column 3, Tipo. In the complement
        /// blocks the order flips, width first, so each width sizes its own label's column.
        /// </summary>
        private void creteHeaders()
        {
            int COl = 1;

            // Column 1, the record number, gets width 5, left alignment and white font. The body
            // gives those cells the dark header background, so the white text stays readable.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(COl, 5, ExcelHorizontalAlignment.Left, Color.White);

            COl = _workbookManager.setCellValueHeader(COl, "N°");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(COl, 40, ExcelHorizontalAlignment.Left);

            COl = _workbookManager.setCellValueHeader(COl, "UUID");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(COl, 15, ExcelHorizontalAlignment.Left);

            COl = _workbookManager.setCellValueHeader(COl, "Tipo");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(COl, 20, ExcelHorizontalAlignment.Center);

            COl = _workbookManager.setCellValueHeader(COl, "Movimiento");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(COl, 20, ExcelHorizontalAlignment.Center);

            COl = _workbookManager.setCellValueHeader(COl, "Estatus");
            // Per the shifted pairing, this width 55 sizes column 6, CLave Pago, not the Estatus
            // column just labelled.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(COl, 55, ExcelHorizontalAlignment.Center);

            COl = _workbookManager.setCellValueHeader(COl, "CLave Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(COl, 40, ExcelHorizontalAlignment.Center);

            COl = _workbookManager.setCellValueHeader(COl, "Descripción Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(COl, 20, ExcelHorizontalAlignment.Center);

            COl = _workbookManager.setCellValueHeader(COl, "Lugar Expedición");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(COl, 30, ExcelHorizontalAlignment.Left);

            COl = _workbookManager.setCellValueHeader(COl, "Fecha Emisión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(COl, 20, ExcelHorizontalAlignment.Center);

            COl = _workbookManager.setCellValueHeader(COl, "RFC Receptor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(COl, 55, ExcelHorizontalAlignment.Left);

            COl = _workbookManager.setCellValueHeader(COl, "Razón Social Receptor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(COl, 35, ExcelHorizontalAlignment.Center);

            COl = _workbookManager.setCellValueHeader(COl, "CURP Receptor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(COl, 25, ExcelHorizontalAlignment.Center);

            COl = _workbookManager.setCellValueHeader(COl, "Nacionalidad Receptor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(COl, 25, ExcelHorizontalAlignment.Center);

            COl = _workbookManager.setCellValueHeader(COl, "Número Registro Receptor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(COl, 20, ExcelHorizontalAlignment.Center);

            COl = _workbookManager.setCellValueHeader(COl, "RFC Emisor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(COl, 55, ExcelHorizontalAlignment.Left);

            COl = _workbookManager.setCellValueHeader(COl, "Razón Social Emisor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(COl, 30, ExcelHorizontalAlignment.Left);

            COl = _workbookManager.setCellValueHeader(COl, "Fecha Certificación");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(COl, 20, ExcelHorizontalAlignment.Center);

            COl = _workbookManager.setCellValueHeader(COl, "PACCertificador");
            // From here the format calls use the variant that also takes a number format argument,
            // null throughout. Because it follows the PACCertificador label, this first one sizes
            // column 19, Monto Total Operación, right-aligned like the other amounts.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 25, ExcelHorizontalAlignment.Right, null);

            COl = _workbookManager.setCellValueHeader(COl, "Monto Total Operación");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 25, ExcelHorizontalAlignment.Right, null);

            COl = _workbookManager.setCellValueHeader(COl, "Monto Total Gravado");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 25, ExcelHorizontalAlignment.Right, null);

            COl = _workbookManager.setCellValueHeader(COl, "Monto Total Exento");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 25, ExcelHorizontalAlignment.Right, null);

            COl = _workbookManager.setCellValueHeader(COl, "Monto Total Retenido");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 25, ExcelHorizontalAlignment.Right, null);

            COl = _workbookManager.setCellValueHeader(COl, "Utilidad Bimestral");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 25, ExcelHorizontalAlignment.Right, null);

            COl = _workbookManager.setCellValueHeader(COl, "ISR Correspondiente");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 40, ExcelHorizontalAlignment.Center, null);

            COl = _workbookManager.setCellValueHeader(COl, "Periodo (Mes Inicial | Mes Final | Ejercicio)");
            // This width and alignment go to column 26, Fecha Cancelación, the last base column.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 25, ExcelHorizontalAlignment.Right, null);

            // Last base label, column 26. COl now holds 27, where the first enabled complement
            // starts, matching createBody, which also leaves COL at 27 after its base cells. No
            // width follows here, because each complement block sets a width before its own label.
            COl = _workbookManager.setCellValueHeader(COl, "Fecha Cancelación");

            //Complementos

            if (_isDividendos)
            {//1
                // Dividendos, 10 columns. Blocks follow in this order: Dividendos,
                // ServiciosPlataformasTecnologicas, Premios, Enajenación, Operaciones con
                // Derivados, Intereses, Intereses Hipotecarios, Arrendamiento en Fideicomiso.
                // createBody uses the same order and counts, so with only Dividendos and Premios
                // on, Dividendos takes columns 27–36 and Premios 37–41 in both.
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 40, ExcelHorizontalAlignment.Center, null);
                COl = _workbookManager.setCellValueHeader(COl, "Dividendos | Versión");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 40, ExcelHorizontalAlignment.Left, null);
                COl = _workbookManager.setCellValueHeader(COl, "Dividendos | CveTipDivOUtil");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 40, ExcelHorizontalAlignment.Left, null);
                COl = _workbookManager.setCellValueHeader(COl, "Dividendos | TipoSocDistrDiv");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 40, ExcelHorizontalAlignment.Right, null);
                COl = _workbookManager.setCellValueHeader(COl, "Dividendos | MontDivAcumNal");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 40, ExcelHorizontalAlignment.Right, null);
                COl = _workbookManager.setCellValueHeader(COl, "Dividendos | MontISRAcredNal");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 40, ExcelHorizontalAlignment.Right, null);
                COl = _workbookManager.setCellValueHeader(COl, "Dividendos | MontDivAcumExt");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 40, ExcelHorizontalAlignment.Right, null);
                COl = _workbookManager.setCellValueHeader(COl, "Dividendos | MontISRAcredRetMexico");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 40, ExcelHorizontalAlignment.Right, null);
                COl = _workbookManager.setCellValueHeader(COl, "Dividendos | MontISRAcredRetExtranjero");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 40, ExcelHorizontalAlignment.Right, null);
                COl = _workbookManager.setCellValueHeader(COl, "Dividendos | MontRetExtDivExt");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 40, ExcelHorizontalAlignment.Right, null);
                // Despite the extra pipe in the text, this is a single column; createBody writes
                // ProporcionRem into it as the tenth Dividendos value.
                COl = _workbookManager.setCellValueHeader(COl, "Dividendos | Remanente|ProporcionRem");
            }

            if (_serviciosPlataformasTecnologicas)
            {//2
                // Second block, 10 columns. Its flag is checked seventh in create, but placement
                // depends only on the order here and in createBody, never on the order of names in
                // the complement list.
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 40, ExcelHorizontalAlignment.Center, null);
                COl = _workbookManager.setCellValueHeader(COl, "ServiciosPlataformasTecnologicas | Versión");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 40, ExcelHorizontalAlignment.Left, null);
                COl = _workbookManager.setCellValueHeader(COl, "ServiciosPlataformasTecnologicas | Periodicidad");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 40, ExcelHorizontalAlignment.Left, null);
                COl = _workbookManager.setCellValueHeader(COl, "ServiciosPlataformasTecnologicas | NumServ");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 40, ExcelHorizontalAlignment.Right, null);
                COl = _workbookManager.setCellValueHeader(COl, "ServiciosPlataformasTecnologicas | MonTotServSIVA");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 40, ExcelHorizontalAlignment.Right, null);
                COl = _workbookManager.setCellValueHeader(COl, "ServiciosPlataformasTecnologicas | TotalIVATrasladado");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 40, ExcelHorizontalAlignment.Right, null);
                COl = _workbookManager.setCellValueHeader(COl, "ServiciosPlataformasTecnologicas | TotalIVARetenido");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 40, ExcelHorizontalAlignment.Right, null);
                COl = _workbookManager.setCellValueHeader(COl, "ServiciosPlataformasTecnologicas | TotalISRRetenido");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 40, ExcelHorizontalAlignment.Right, null);
                COl = _workbookManager.setCellValueHeader(COl, "ServiciosPlataformasTecnologicas | DifIVAEntregadoPrestServ");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 40, ExcelHorizontalAlignment.Right, null);
                COl = _workbookManager.setCellValueHeader(COl, "ServiciosPlataformasTecnologicas | MonTotalporUsoPlataforma");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 40, ExcelHorizontalAlignment.Right, null);
                COl = _workbookManager.setCellValueHeader(COl, "ServiciosPlataformasTecnologicas | MonTotalContribucionGubernamental");
            }

            if (_isPremios)
            {//3
                // Premios, 5 columns; the body writes the version and EntidadFederativa as text
                // and the three payment totals through the number writer.
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 25, ExcelHorizontalAlignment.Center, null);
                COl = _workbookManager.setCellValueHeader(COl, " Premios | Versión");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 35, ExcelHorizontalAlignment.Center, null);
                COl = _workbookManager.setCellValueHeader(COl, " Premios | EntidadFederativa");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 34, ExcelHorizontalAlignment.Center, null);
                COl = _workbookManager.setCellValueHeader(COl, " Premios | MontTotPago");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 35, ExcelHorizontalAlignment.Center, null);
                COl = _workbookManager.setCellValueHeader(COl, " Premios | MontTotPagoGrav");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 35, ExcelHorizontalAlignment.Center, null);
                COl = _workbookManager.setCellValueHeader(COl, " Premios | MontTotPagoExent");
            }

            if (_isEnajenacion)
            {//4
                // Enajenación, 4 columns: version and contract, then Ganancia and Perdida.
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 35, ExcelHorizontalAlignment.Center, null);
                COl = _workbookManager.setCellValueHeader(COl, " Enajenacion de Acciones | Versión");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 40, ExcelHorizontalAlignment.Center, null);
                COl = _workbookManager.setCellValueHeader(COl, " Enajenacion de Acciones | ContratoIntermediacion");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 40, ExcelHorizontalAlignment.Center, null);
                COl = _workbookManager.setCellValueHeader(COl, " Enajenacion de Acciones | Ganancia");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 40, ExcelHorizontalAlignment.Center, null);
                COl = _workbookManager.setCellValueHeader(COl, " Enajenacion de Acciones | Perdida");
            }
            if (_isOperacionesconderivados)
            {
                // Operaciones con Derivados, 3 columns, each width 50.
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 50, ExcelHorizontalAlignment.Center, null);
                COl = _workbookManager.setCellValueHeader(COl, " Operaciones con Derivados | Versión");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 50, ExcelHorizontalAlignment.Center, null);
                COl = _workbookManager.setCellValueHeader(COl, " Operaciones con Derivados | MontGanAcum");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 50, ExcelHorizontalAlignment.Center, null);
                COl = _workbookManager.setCellValueHeader(COl, " Operaciones con Derivados | MontPerdDed");
            }

            if (_isIntereses)
            {
                // Intereses, 7 columns; createBody writes the first four as text and the last
                // three as numbers.
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 25, ExcelHorizontalAlignment.Center, null);
                COl = _workbookManager.setCellValueHeader(COl, "Intereses | Versión");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 35, ExcelHorizontalAlignment.Center, null);
                COl = _workbookManager.setCellValueHeader(COl, "Intereses | SistFinanciero");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 35, ExcelHorizontalAlignment.Center, null);
                COl = _workbookManager.setCellValueHeader(COl, "Intereses | RetiroAORESRetInt");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 35, ExcelHorizontalAlignment.Center, null);
                COl = _workbookManager.setCellValueHeader(COl, "Intereses | OperFinancDerivad");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 35, ExcelHorizontalAlignment.Center, null);
                COl = _workbookManager.setCellValueHeader(COl, "Intereses | MontIntReal");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 35, ExcelHorizontalAlignment.Center, null);
                COl = _workbookManager.setCellValueHeader(COl, "Intereses | MontIntNominal");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 35, ExcelHorizontalAlignment.Center, null);
                COl = _workbookManager.setCellValueHeader(COl, "Intereses | Perdida");
            }
            if (_isInteresesHipotecarios)
            {
                // Intereses Hipotecarios, 8 columns; NumContrato closes the block after the
                // numeric totals.
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 25, ExcelHorizontalAlignment.Center, null);
                COl = _workbookManager.setCellValueHeader(COl, "Intereses Hipotecarios | Versión");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 35, ExcelHorizontalAlignment.Center, null);
                COl = _workbookManager.setCellValueHeader(COl, "Intereses Hipotecarios | CreditoDeInstFinanc");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 35, ExcelHorizontalAlignment.Center, null);
                COl = _workbookManager.setCellValueHeader(COl, "Intereses Hipotecarios | SaldoInsoluto");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 35, ExcelHorizontalAlignment.Center, null);
                COl = _workbookManager.setCellValueHeader(COl, "Intereses Hipotecarios | PropDeducDelCredit");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 35, ExcelHorizontalAlignment.Center, null);
                COl = _workbookManager.setCellValueHeader(COl, "Intereses Hipotecarios | MontTotIntNominalesDev");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 35, ExcelHorizontalAlignment.Center, null);
                COl = _workbookManager.setCellValueHeader(COl, "Intereses Hipotecarios | MontTotIntNominalesDevYPag");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 35, ExcelHorizontalAlignment.Center, null);
                COl = _workbookManager.setCellValueHeader(COl, "Intereses Hipotecarios | MontTotIntRealPagDeduc");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 25, ExcelHorizontalAlignment.Center, null);
                COl = _workbookManager.setCellValueHeader(COl, "Intereses Hipotecarios | NumContrato");
            }

            if (_isArrendamientoEnFideicomiso)
            {//6
                // Arrendamiento en Fideicomiso, 8 columns, the final block. With every flag on,
                // complement columns run from 27 to 27 + (10+10+5+4+3+7+8+8) − 1 = 81.
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 50, ExcelHorizontalAlignment.Center, null);
                COl = _workbookManager.setCellValueHeader(COl, "Arrendamiento en Fideicomiso | Versión");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 50, ExcelHorizontalAlignment.Center, null);
                COl = _workbookManager.setCellValueHeader(COl, "Arrendamiento en Fideicomiso | PagProvEfecPorFiduc");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 50, ExcelHorizontalAlignment.Center, null);
                COl = _workbookManager.setCellValueHeader(COl, "Arrendamiento en Fideicomiso | RendimFideicom");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 50, ExcelHorizontalAlignment.Center, null);
                COl = _workbookManager.setCellValueHeader(COl, "Arrendamiento en Fideicomiso | DeduccCorresp");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 50, ExcelHorizontalAlignment.Center, null);
                COl = _workbookManager.setCellValueHeader(COl, "Arrendamiento en Fideicomiso | MontTotRet");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 50, ExcelHorizontalAlignment.Center, null);
                COl = _workbookManager.setCellValueHeader(COl, "Arrendamiento en Fideicomiso | MontResFiscDistFibras");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 50, ExcelHorizontalAlignment.Center, null);
                COl = _workbookManager.setCellValueHeader(COl, "Arrendamiento en Fideicomiso | MontOtrosConceptDistr");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(COl, 50, ExcelHorizontalAlignment.Center, null);
                COl = _workbookManager.setCellValueHeader(COl, "Arrendamiento en Fideicomiso | DescrMontOtrosConceptDistr");
            }
        }


        /// <summary>
        /// Writes one row per record, starting at row 2. COL is reset to 1 for each record and
        /// advanced once after every value, so each block's values must be written in exactly the
        /// order its labels are written in creteHeaders, and adding or removing a cell in one
        /// method means doing the same in the other. RECORD is a 1-based counter shown in column 1
        /// and always equals ROW − 1. An empty list writes no rows.
        /// </summary>
        private void createBody()
        {
            int ROW = 2;
            int COL = 1;
            int RECORD = 1;

            foreach (var item in _body)
            {
                // Gives the whole row a solid white fill before its cells are written; the
                // record-number cell is then written with its own background on top of that.
                BGColor(row: ROW);

                COL = 1;

                // Record number in white on RGB_COLOR_HEADER: the first record shows 1 in row 2,
                // the second shows 2 in row 3.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(ROW, COL, RECORD.ToString(), Color.White, RGB_COLOR_HEADER);
                COL++;//UUID

                // UUID upper-cased; a missing item, Retencion or UUID gives null for the cell.
                _workbookManager.setCellValueBorder(ROW, COL, item?.Retencion?.UUID?.ToUpper());
                COL++;//TIPO

                // Constant text, the same for every row regardless of the record's contents.
                _workbookManager.setCellValueBorder(ROW, COL, "Retención");
                COL++;//MOVIMIENTO

                _workbookManager.setCellValueBorder(ROW, COL, item?.Retencion?.Movimiento);
                COL++;//ESTATUS

                _workbookManager.setCellValueBorder(ROW, COL, item?.Retencion?.Estatus);
                COL++;//CLAVE PAGO

                // The raw CveRetenc passes through CFDIUtil before writing, so the cell shows the
                // converted value, not the stored key.
                _workbookManager.setCellValueBorder(ROW, COL, CFDIUtil.convertClavePagoRetencionUtil(item?.Retencion?.CveRetenc));
                COL++;//DESCRIPCION PAGO

                _workbookManager.setCellValueBorder(ROW, COL, item?.Retencion?.DescRetenc);
                COL++;//LUGAR EXPEDICIÓN

                _workbookManager.setCellValueBorder(ROW, COL, item?.Retencion?.LugarExpedicion);
                COL++;//FECHA EMISIÓN

                _workbookManager.setCellValueBorder(ROW, COL, item?.Retencion?.FechaEmision);
                COL++;//RFC RECEPTOR

                _workbookManager.setCellValueBorder(ROW, COL, item?.Retencion?.RFC_Receptor);
                COL++;//RAZÓN SOCIAL RECEPTOR

                _workbookManager.setCellValueBorder(ROW, COL, item?.Retencion?.RazonSocialReceptor);
                COL++;//RFC CURP RECEPTOR

                _workbookManager.setCellValueBorder(ROW, COL, item?.Retencion?.Curp);
                COL++;//NACIONALIDAD RECEPTOR

                // Nationality and registry number come from the nested Receptor object, unlike the
                // other receptor fields, which are read directly from Retencion.
                _workbookManager.setCellValueBorder(ROW, COL, item?.Retencion?.Receptor?.NacionalidadR);
                COL++;//Número Registro Receptor

                _workbookManager.setCellValueBorder(ROW, COL, item?.Retencion?.Receptor?.NumeroRegistroTributario);
                COL++;//RFC EMISOR

                _workbookManager.setCellValueBorder(ROW, COL, item?.Retencion?.RFC_Emisor);
                COL++;//RAZÓN SOCIAL EMISOR

                _workbookManager.setCellValueBorder(ROW, COL, item?.Retencion?.RazonSocialEmisor);
                COL++;//FECHA CERTIFICACION

                _workbookManager.setCellValueBorder(ROW, COL, item?.Retencion?.FechaCertificacion);
                COL++;//PAC CERTIFICADOR

                _workbookManager.setCellValueBorder(ROW, COL, item?.Retencion?.PacCertificador);
                COL++;//Monto Total Operación.

                // Columns 19 to 24 take the TotalesRetencion amounts through the number writer; a
                // missing TotalesRetencion passes null for each.
                _workbookManager.setCellValueBorderNumber(ROW, COL, item.Retencion?.TotalesRetencion?.MontoTotOperacion);
                COL++;//Monto Total Gravado

                _workbookManager.setCellValueBorderNumber(ROW, COL, item.Retencion?.TotalesRetencion?.MontoTotGrav);
                COL++;//Monto Total Exento

                _workbookManager.setCellValueBorderNumber(ROW, COL, item.Retencion?.TotalesRetencion?.MontoTotExent);
                COL++;//Monto Total Retenido

                _workbookManager.setCellValueBorderNumber(ROW, COL, item.Retencion?.TotalesRetencion?.MontoTotRet);
                COL++;//Utilidad Bimestral

                _workbookManager.setCellValueBorderNumber(ROW, COL, item.Retencion?.TotalesRetencion?.UtilidadBimestral);
                COL++;//ISR Correspondiente

                _workbookManager.setCellValueBorderNumber(ROW, COL, item.Retencion?.TotalesRetencion?.ISRCorrespondiente);
                COL++;//Periodo (Mes Inicial | Mes Final | Ejercicio)

                // Column 25 joins three parts with " | ": converted start month, converted end
                // month and Ejercicio. A null part becomes an empty string in the concatenation,
                // so a missing Ejercicio leaves the text ending in " | ". The value is a string,
                // passed through the number writer.
                _workbookManager.setCellValueBorderNumber(ROW, COL, CFDIUtil.convertMesesUtil(item.Retencion?.Periodo?.MesIni) + " | " + CFDIUtil.convertMesesUtil(item.Retencion?.Periodo?.MesFin) + " | " + item.Retencion?.Periodo?.Ejercicio);
                COL++;//Fecha Cancelación

                // Convert.ToDateTime turns a null value into DateTime.MinValue, so records with no
                // cancellation date still reach verifcarFechaCancelacionToString. A value that
                // cannot be converted throws, and create's catch then stops the whole report.
                _workbookManager.setCellValueBorder(ROW, COL, FechaCancelacionUtil.verifcarFechaCancelacionToString(Convert.ToDateTime(item.Retencion?.FechaCancelacion)));
                // Leaves COL at 27, the same column the header counter holds after "Fecha
                // Cancelación".
                COL++;

                // When a flag is on, its block is written for every record, even ones without that
                // complement; the null-conditional chains then pass null for those cells, so
                // columns stay aligned across rows.
                if (_isDividendos)
                {

                    _workbookManager.setCellValueBorder(ROW, COL, item.Retencion?.Dividendos?.Version);
                    COL++;

                    // The dividend type key is converted through CFDIUtil, like the payment key,
                    // before it is written.
                    _workbookManager.setCellValueBorder(ROW, COL, CFDIUtil.convertClaveTipoDividendoUtilidadDistribUtil(item.Retencion?.Dividendos?.CveTipDivOUtil));
                    COL++;

                    _workbookManager.setCellValueBorder(ROW, COL, item.Retencion?.Dividendos?.TipoSocDistrDiv);
                    COL++;

                    _workbookManager.setCellValueBorderNumber(ROW, COL, item.Retencion?.Dividendos?.MontDivAcumNal);
                    COL++;

                    _workbookManager.setCellValueBorderNumber(ROW, COL, item.Retencion?.Dividendos?.MontISRAcredNal);
                    COL++;

                    _workbookManager.setCellValueBorderNumber(ROW, COL, item.Retencion?.Dividendos?.MontDivAcumExt);
                    COL++;

                    _workbookManager.setCellValueBorderNumber(ROW, COL, item.Retencion?.Dividendos?.MontISRAcredRetMexico);
                    COL++;

                    _workbookManager.setCellValueBorderNumber(ROW, COL, item.Retencion?.Dividendos?.MontISRAcredRetExtranjero);
                    COL++;

                    _workbookManager.setCellValueBorderNumber(ROW, COL, item.Retencion?.Dividendos?.MontRetExtDivExt);
                    COL++;

                    _workbookManager.setCellValueBorderNumber(ROW, COL, item.Retencion?.Dividendos?.ProporcionRem);
                    COL++;
                }

                // Written second, right after Dividendos, to match the second label block.
                if (_serviciosPlataformasTecnologicas)
                {

                    _workbookManager.setCellValueBorder(ROW, COL, item.Retencion?.ServiciosPlataformasTecnologicas?.Version);
                    COL++;

                    // Periodicidad goes through the CFDIUtil converter; NumServ after it is
                    // written with the text writer, not the number writer.
                    _workbookManager.setCellValueBorder(ROW, COL, CFDIUtil.convertPeriodicidalInformacionGlobalUtil(item.Retencion?.ServiciosPlataformasTecnologicas?.Periodicidad));
                    COL++;

                    _workbookManager.setCellValueBorder(ROW, COL, item.Retencion?.ServiciosPlataformasTecnologicas?.NumServ);
                    COL++;

                    _workbookManager.setCellValueBorderNumber(ROW, COL, item.Retencion?.ServiciosPlataformasTecnologicas?.MonTotServSIVA);
                    COL++;

                    _workbookManager.setCellValueBorderNumber(ROW, COL, item.Retencion?.ServiciosPlataformasTecnologicas?.TotalIVATrasladado);
                    COL++;

                    _workbookManager.setCellValueBorderNumber(ROW, COL, item.Retencion?.ServiciosPlataformasTecnologicas?.TotalIVARetenido);
                    COL++;

                    _workbookManager.setCellValueBorderNumber(ROW, COL, item.Retencion?.ServiciosPlataformasTecnologicas?.TotalISRRetenido);
                    COL++;

                    _workbookManager.setCellValueBorderNumber(ROW, COL, item.Retencion?.ServiciosPlataformasTecnologicas?.DifIVAEntregadoPrestServ);
                    COL++;

                    _workbookManager.setCellValueBorderNumber(ROW, COL, item.Retencion?.ServiciosPlataformasTecnologicas?.MonTotalporUsoPlataforma);
                    COL++;

                    _workbookManager.setCellValueBorderNumber(ROW, COL, item.Retencion?.ServiciosPlataformasTecnologicas?.MonTotalContribucionGubernamental);
                    COL++;
                }


                // Premios: version and EntidadFederativa as text, then the three payment totals as
                // numbers.
                if (_isPremios)
                {

                    _workbookManager.setCellValueBorder(ROW, COL, item?.Retencion?.Premios?.Version);
                    COL++;

                    _workbookManager.setCellValueBorder(ROW, COL, item?.Retencion?.Premios?.EntidadFederativa);
                    COL++;

                    _workbookManager.setCellValueBorderNumber(ROW, COL, item?.Retencion?.Premios?.MontTotPago);
                    COL++;

                    _workbookManager.setCellValueBorderNumber(ROW, COL, item?.Retencion?.Premios?.MontTotPagoGrav);
                    COL++;

                    _workbookManager.setCellValueBorderNumber(ROW, COL, item?.Retencion?.Premios?.MontTotPagoExent);
                    COL++;
                }

                // Enajenación: two text cells, then Ganancia and Perdida as numbers, four cells
                // for four labels.
                if (_isEnajenacion)
                {

                    _workbookManager.setCellValueBorder(ROW, COL, item?.Retencion?.Enajenacion?.Version);
                    COL++;

                    _workbookManager.setCellValueBorder(ROW, COL, item?.Retencion?.Enajenacion?.ContratoIntermediacion);
                    COL++;

                    _workbookManager.setCellValueBorderNumber(ROW, COL, item?.Retencion?.Enajenacion?.Ganancia);
                    COL++;

                    _workbookManager.setCellValueBorderNumber(ROW, COL, item?.Retencion?.Enajenacion?.Perdida);
                    COL++;
                }

                // Three cells for the three derivative labels: version as text, then the
                // accumulated gain and deductible loss as numbers.
                if (_isOperacionesconderivados)
                {

                    _workbookManager.setCellValueBorder(ROW, COL, item?.Retencion?.OperacionesConDerivados?.Version);
                    COL++;

                    _workbookManager.setCellValueBorderNumber(ROW, COL, item?.Retencion?.OperacionesConDerivados?.MontGanAcum);
                    COL++;

                    _workbookManager.setCellValueBorderNumber(ROW, COL, item?.Retencion?.OperacionesConDerivados?.MontPerdDed);
                    COL++;

                }

                // Seven cells: four text fields, then the real interest, nominal interest and loss
                // amounts as numbers.
                if (_isIntereses)
                {
                    _workbookManager.setCellValueBorder(ROW, COL, item?.Retencion?.Intereses?.Version);
                    COL++;

                    _workbookManager.setCellValueBorder(ROW, COL, item?.Retencion?.Intereses?.SistFinanciero);
                    COL++;

                    _workbookManager.setCellValueBorder(ROW, COL, item?.Retencion?.Intereses?.RetiroAORESRetInt);
                    COL++;

                    _workbookManager.setCellValueBorder(ROW, COL, item?.Retencion?.Intereses?.OperFinancDerivad);
                    COL++;

                    _workbookManager.setCellValueBorderNumber(ROW, COL, item?.Retencion?.Intereses?.MontIntReal);
                    COL++;

                    _workbookManager.setCellValueBorderNumber(ROW, COL, item?.Retencion?.Intereses?.MontIntNominal);
                    COL++;

                    _workbookManager.setCellValueBorderNumber(ROW, COL, item?.Retencion?.Intereses?.Perdida);
                    COL++;
                }

                // Eight cells; NumContrato is written last, as text, after the numeric totals.
                if (_isInteresesHipotecarios)
                {
                    _workbookManager.setCellValueBorder(ROW, COL, item?.Retencion?.InteresesHipotecarios?.Version);
                    COL++;

                    _workbookManager.setCellValueBorder(ROW, COL, item?.Retencion?.InteresesHipotecarios?.CreditoDeInstFinanc);
                    COL++;

                    _workbookManager.setCellValueBorderNumber(ROW, COL, item?.Retencion?.InteresesHipotecarios?.SaldoInsoluto);
                    COL++;

                    _workbookManager.setCellValueBorderNumber(ROW, COL, item?.Retencion?.InteresesHipotecarios?.PropDeducDelCredit);
                    COL++;

                    _workbookManager.setCellValueBorderNumber(ROW, COL, item?.Retencion?.InteresesHipotecarios?.MontTotIntNominalesDev);
                    COL++;

                    _workbookManager.setCellValueBorderNumber(ROW, COL, item?.Retencion?.InteresesHipotecarios?.MontTotIntNominalesDevYPag);
                    COL++;

                    _workbookManager.setCellValueBorderNumber(ROW, COL, item?.Retencion?.InteresesHipotecarios?.MontTotIntRealPagDeduc);
                    COL++;

                    _workbookManager.setCellValueBorder(ROW, COL, item?.Retencion?.InteresesHipotecarios?.NumContrato);
                    COL++;
                }

                // Last block, eight cells: four text values, three amounts as numbers, then the
                // description of other concepts as text.
                if (_isArrendamientoEnFideicomiso)
                {

                    _workbookManager.setCellValueBorder(ROW, COL, item?.Retencion?.ArrendamientoEnFideicomiso?.Version);
                    COL++;

                    _workbookManager.setCellValueBorder(ROW, COL, item?.Retencion?.ArrendamientoEnFideicomiso?.PagProvEfecPorFiduc);
                    COL++;

                    _workbookManager.setCellValueBorder(ROW, COL, item?.Retencion?.ArrendamientoEnFideicomiso?.RendimFideicom);
                    COL++;

                    _workbookManager.setCellValueBorder(ROW, COL, item?.Retencion?.ArrendamientoEnFideicomiso?.DeduccCorresp);
                    COL++;

                    _workbookManager.setCellValueBorderNumber(ROW, COL, item?.Retencion?.ArrendamientoEnFideicomiso?.MontTotRet);
                    COL++;

                    _workbookManager.setCellValueBorderNumber(ROW, COL, item?.Retencion?.ArrendamientoEnFideicomiso?.MontResFiscDistFibras);
                    COL++;

                    _workbookManager.setCellValueBorderNumber(ROW, COL, item?.Retencion?.ArrendamientoEnFideicomiso?.MontOtrosConceptDistr);
                    COL++;

                    _workbookManager.setCellValueBorder(ROW, COL, item?.Retencion?.ArrendamientoEnFideicomiso?.DescrMontOtrosConceptDistr);
                    COL++;
                }

                // Next record goes one row down; RECORD moves with it so it stays equal to ROW −
                // 1.
                ROW++;
                RECORD++;
            }
        }

        /// <summary>
        /// Applies a solid white fill to one whole data row. It is called once per record before
        /// that record's cells, so rows from 2 onward share a uniform fill while row 1 keeps the
        /// dark fill set in create.
        /// </summary>
        private void BGColor(int row)
        {
            Color backgroundColor = Color.White;

            _workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
            _workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(backgroundColor);
        }

        /// <summary>
        /// Releases the workbook manager, including one supplied to the constructor.
        /// </summary>
        public void Dispose()
        {
            _workbookManager.Dispose();
        }

        /// <summary>
        /// Hands the path to the manager and logs it only after the save returns. Any exception is
        /// logged with its message and swallowed, and this is returned either way, so a failed save
        /// shows only in the log.
        /// </summary>
        public IReporter save(string path)
        {
            try
            {
                _workbookManager.save(path);
                LoggerService.LogInfo("Guardando el reporte: " + path, TipoLog.LOG_CONSOLE);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en guardar el reporte retencion | " + ex.Message, TipoLog.LOG_CONSOLE);
            }
            return this;
        }
    }
}
