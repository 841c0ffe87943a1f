/*
 * Turns CFDI catalog codes into the values kept by the catalog helper classes, and adds two
 * helpers: one labels an invoice as issued or received, the other normalizes a double through
 * invariant-culture text. Every method is static, reads only its arguments, and can be called in
 * any order. Most converters are a single switch on the exact code: unknown codes usually come
 * back unchanged, some converters return an empty string instead, and a few check for null first
 * so that null gives an empty string. The only thing changed outside a method is the calling
 * thread's culture, which convertDoubleGlobalizationUSD sets and then restores.
 */
using Common.Loggin;
using System;
using System.Globalization;
using System.Threading;

namespace Common.src.Utilerias.CFDI
{
    /// <summary>
    /// Holds only static members, so there is no instance state. Each converter matches the exact,
    /// case-sensitive code it is given: "usd" or " 01" fall to the default branch, or to no branch
    /// at all.
    /// </summary>
    public class CFDIUtil
    {

        /// <summary>
        /// Compares the company RFC with the issuer first and then with the receiver. The first
        /// match wins, so if all three RFCs are the same the result is "EMITIDA". For example,
        /// empresa "AAA010101AAA " with emisor "AAA010101AAA" matches after Trim and gives
        /// "EMITIDA".
        /// </summary>
        public static string convertTipoRecibidoOEmitido(string rfcEmpresa, string rfcEmisor, string rfcReceptor)
        {
            // Stays empty when the company matches neither party, or when the comparison throws.
            // Callers must treat "" as "neither issued nor received".
            string str = "";
            try
            {
                // Trim is called on all three arguments, so a null RFC throws
                // NullReferenceException here. The catch block below handles it and the method
                // returns "". The == comparison is ordinal and case-sensitive, so "aaa" and "AAA"
                // do not match.
                if (rfcEmpresa.Trim() == rfcEmisor.Trim())
                {
                    str = "EMITIDA";
                }
                else if (rfcEmpresa.Trim() == rfcReceptor.Trim())
                {
                    str = "RECIBIDA";
                }
            }
            catch (Exception e)
            {
                // The exception is not rethrown. It is logged through LoggerService.LogError with
                // the TipoLog.LOG_INFO value, and the method goes on to return the empty string.
                LoggerService.LogError("Error en convertTipoRecibidoOEmitido:  " + e.Message, Enum.TipoLog.LOG_INFO);
            }
            return str;
        }



        /// <summary>
        /// Only non-negative values go through the text round trip. Negative values and NaN (NaN
        /// &gt;= 0 is false) come back unchanged. The returned value is what double.Parse reads
        /// back from the formatted text, not the argument itself.
        /// </summary>
        public static double convertDoubleGlobalizationUSD(double numerico)
        {
            double num = 0;
            // Zero and negative zero pass this test. The ternary below then turns both into a
            // plain 0d without parsing.
            if (numerico >= 0)
            {
                // This changes the culture of the calling thread only while the value is formatted,
                // and restores the previous culture right after.
                CultureInfo culturaPrevia = System.Threading.Thread.CurrentThread.CurrentCulture;
                System.Threading.Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
                // The custom format "0." followed by a long run of '#' keeps one integer digit at
                // minimum and only as many decimals as the value has, with no trailing zeros. For
                // example, 12.5 becomes "12.5" and 3.0 becomes "3". ToString(string) uses the
                // thread's current culture, so the invariant culture set just above makes the
                // decimal separator a dot.
                string input = numerico.ToString("0." + new string('#', 0x153));
                // The restore must come right after formatting so that the caller's culture is in
                // effect again before any later code on this thread runs.
                System.Threading.Thread.CurrentThread.CurrentCulture = culturaPrevia;
                // Parsing uses NumberStyles.AllowDecimalPoint with InvariantInfo, so the dot
                // written above is read back as the decimal point whatever the thread culture is.
                // That style accepts no sign, grouping or exponent, which works here because only
                // non-negative values reach this line. Tracing 12.5: text "12.5", parsed back to
                // 12.5.
                num = (numerico != 0) ? double.Parse(input, System.Globalization.NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo) : 0d;
            }
            else
            {
                // Negative inputs skip formatting and parsing entirely and are returned as given.
                num = numerico;
            }
            return num;
        }


        /// <summary>
        /// Maps ISO-style currency codes to the matching MonedaUtil values. Any other code,
        /// including null, falls to default and is returned exactly as passed. For example, "ARS"
        /// gives "ARS" and null gives null.
        /// </summary>
        public static string convertMoneda(string cadena)
        {
            string a = "";

            // The match is exact, so lowercase or padded codes such as "mxn" or "MXN " are not
            // translated and come back unchanged.
            switch (cadena)
            {
                case "MXN": a = MonedaUtil.MXN; break;
                case "USD": a = MonedaUtil.USD; break;
                case "EUR": a = MonedaUtil.EUR; break;
                case "CHF": a = MonedaUtil.CHF; break;
                case "GBP": a = MonedaUtil.GBP; break;
                case "JPY": a = MonedaUtil.JPY; break;
                case "HKD": a = MonedaUtil.HKD; break;
                case "CAD": a = MonedaUtil.CAD; break;
                case "CNY": a = MonedaUtil.CNY; break;
                case "AUD": a = MonedaUtil.AUD; break;
                case "BRL": a = MonedaUtil.BRL; break;
                case "RUB": a = MonedaUtil.RUB; break;

                // "XXX" is matched explicitly like the real currencies, so it gets the MonedaUtil
                // value rather than the pass-through.
                case "XXX": a = MonedaUtil.XXX; break;
                // Passing unknown codes through means the caller cannot tell a translated value
                // from an untranslated one by emptiness alone.
                default: a = cadena; break;
            }
            return a;
        }

        /// <summary>
        /// Maps a three-digit fiscal regime code to text by calling the matching
        /// RegimenFiscalUtilUtil method and calling ToString on its result. There is no default
        /// branch, so unknown codes such as "613", and null, all return "".
        /// </summary>
        public static string convertRegimenFiscalUtil(string cadena)
        {
            string a = "";

            // C# switch matches by value, so listing the codes out of numeric order has no effect.
            // A code must appear only once, or the switch does not compile.
            switch (cadena)
            {
                case "601": a = RegimenFiscalUtilUtil._GENERAL_LEY_PERSONAS_MORALES().ToString(); break;
                case "603": a = RegimenFiscalUtilUtil._PERSONAS_MORALES_FINES_NO_LUCRATIVOS().ToString(); break;
                case "605": a = RegimenFiscalUtilUtil._SUELDOS_SALARIOS_INGRESOS_ASIMILADOS().ToString(); break;
                case "606": a = RegimenFiscalUtilUtil._ARRENDAMIENTO().ToString(); break;
                case "608": a = RegimenFiscalUtilUtil._DEMAS_INGRESOS().ToString(); break;
                case "609": a = RegimenFiscalUtilUtil._CONSOLIDACION().ToString(); break;
                case "610": a = RegimenFiscalUtilUtil._RESIDENTES_EXTRANJERO().ToString(); break;
                case "611": a = RegimenFiscalUtilUtil._INGRESOS_DIVIDENDOS().ToString(); break;
                case "612": a = RegimenFiscalUtilUtil._PERSONAS_FISICAS().ToString(); break;
                case "614": a = RegimenFiscalUtilUtil._INGRESOS_INTERESES().ToString(); break;
                case "616": a = RegimenFiscalUtilUtil._SIN_OBLIGACIONES_FISCALES().ToString(); break;
                case "620": a = RegimenFiscalUtilUtil._SOCIEDADES_COOPERATIVAS_PRODUCCION().ToString(); break;
                case "621": a = RegimenFiscalUtilUtil._INCORPORACION_FISCAL().ToString(); break;
                case "622": a = RegimenFiscalUtilUtil._ACTIVIDADES_AGRICOLAS().ToString(); break;
                case "623": a = RegimenFiscalUtilUtil._OPCIONAL_GRUPOS_SOCIEDADES().ToString(); break;
                case "624": a = RegimenFiscalUtilUtil._COORDINADOS().ToString(); break;
                case "628": a = RegimenFiscalUtilUtil._HIDROCARBUROS().ToString(); break;

                // These six codes are matched the same way as the ones above. They are simply
                // grouped after them.
                case "607": a = RegimenFiscalUtilUtil._REGIMEN_ENAJENACION_ADQUISICION_BIENES().ToString(); break;
                case "629": a = RegimenFiscalUtilUtil._REGIMEN_FISCALES_PREFERENTES().ToString(); break;
                case "630": a = RegimenFiscalUtilUtil._ENAJENACION_ACCIONES().ToString(); break;
                case "615": a = RegimenFiscalUtilUtil._REGIMEN_INGRESOS().ToString(); break;
                case "625": a = RegimenFiscalUtilUtil._REGIMEN_ACTIVIDADES_EMPRESARIALES_CON_INGRESOS().ToString(); break;
                case "626": a = RegimenFiscalUtilUtil._REGIMEN_SIMPLIFICADO_DE_CONFIANZA().ToString(); break;

            }
            // Unlike most converters in this class, an unmatched code here is lost rather than
            // echoed back, so the caller gets "" instead of the original code.
            return a;
        }

        /// <summary>
        /// This is the constant-based counterpart of convertRegimenFiscalUtil. Any unlisted code
        /// returns an empty string.
        /// </summary>
        public static string convertRegimenFiscalDescripcionUtil(string cadena)
        {
            string a = "";

            // A null argument matches no case, and with no default branch the method returns the
            // initial "".
            switch (cadena)
            {
                case "601": a = RegimenFiscalUtilUtil.GENERAL_LEY_PERSONAS_MORALES; break;
                case "603": a = RegimenFiscalUtilUtil.PERSONAS_MORALES_FINES_NO_LUCRATIVOS; break;
                case "605": a = RegimenFiscalUtilUtil.SUELDOS_SALARIOS_INGRESOS_ASIMILADOS; break;
                case "606": a = RegimenFiscalUtilUtil.ARRENDAMIENTO; break;
                case "608": a = RegimenFiscalUtilUtil.DEMAS_INGRESOS; break;
                case "609": a = RegimenFiscalUtilUtil.CONSOLIDACION; break;
                case "610": a = RegimenFiscalUtilUtil.RESIDENTES_EXTRANJERO; break;
                case "611": a = RegimenFiscalUtilUtil.INGRESOS_DIVIDENDOS; break;
                case "612": a = RegimenFiscalUtilUtil.PERSONAS_FISICAS; break;
                case "614": a = RegimenFiscalUtilUtil.INGRESOS_INTERESES; break;
                case "616": a = RegimenFiscalUtilUtil.SIN_OBLIGACIONES_FISCALES; break;
                case "620": a = RegimenFiscalUtilUtil.SOCIEDADES_COOPERATIVAS_PRODUCCION; break;
                case "621": a = RegimenFiscalUtilUtil.INCORPORACION_FISCAL; break;
                case "622": a = RegimenFiscalUtilUtil.ACTIVIDADES_AGRICOLAS; break;
                case "623": a = RegimenFiscalUtilUtil.OPCIONAL_GRUPOS_SOCIEDADES; break;
                case "624": a = RegimenFiscalUtilUtil.COORDINADOS; break;
                case "628": a = RegimenFiscalUtilUtil.HIDROCARBUROS; break;
                case "607": a = RegimenFiscalUtilUtil.REGIMEN_ENAJENACION_ADQUISICION_BIENES; break;
                case "629": a = RegimenFiscalUtilUtil.REGIMEN_FISCALES_PREFERENTES; break;
                case "630": a = RegimenFiscalUtilUtil.ENAJENACION_ACCIONES; break;
                case "615": a = RegimenFiscalUtilUtil.REGIMEN_INGRESOS; break;
                case "625": a = RegimenFiscalUtilUtil.REGIMEN_ACTIVIDADES_EMPRESARIALES_CON_INGRESOS; break;
                case "626": a = RegimenFiscalUtilUtil.REGIMEN_SIMPLIFICADO_DE_CONFIANZA; break;


            }
            return a;
        }




        /// <summary>
        /// Accepts either the one-letter type code or the full Spanish word, in any case and with
        /// surrounding spaces. For example, " p " becomes "P" and maps to TipoComprobanteUtil.PAGO.
        /// Unknown values, null and "" all return "".
        /// </summary>
        public static string convertTipoComprobante(string cadena)
        {
            string a = "";

            //**********Variable constante *  INGRESO, EGRESO,NOMINA, PAGO ********** 
            if (!String.IsNullOrEmpty(cadena))
            {
                // Normalization runs only for non-empty input, because Trim on null would throw.
                // ToUpper uses the current culture, so "nómina" becomes "NÓMINA" and matches the
                // accented case below.
                cadena = cadena.Trim().ToUpper();
            }

            // Null and "" reach the switch unchanged, match nothing, and leave the result empty.
            switch (cadena)
            {
                case "I": a = TipoComprobanteUtil.INGRESO; break;
                case "E": a = TipoComprobanteUtil.EGRESO; break;
                case "T": a = TipoComprobanteUtil.TRASLADO; break;
                case "N": a = TipoComprobanteUtil.NOMINA; break;
                case "P": a = TipoComprobanteUtil.PAGO; break;



                // The word forms accept the same five types as the letters, so "I" and "INGRESO"
                // give the same result.
                case "INGRESO": a = TipoComprobanteUtil.INGRESO; break;
                case "EGRESO": a = TipoComprobanteUtil.EGRESO; break;
                case "NOMINA": a = TipoComprobanteUtil.NOMINA; break;
                // Both the accented and the unaccented spelling are matched, so either form of the
                // word gives the payroll value.
                case "NÓMINA": a = TipoComprobanteUtil.NOMINA; break;
                case "TRASLADO": a = TipoComprobanteUtil.TRASLADO; break;
                case "PAGO": a = TipoComprobanteUtil.PAGO; break;


            }
            // There is no default branch, so an unrecognized type such as "X" returns "" rather
            // than "X".
            return a;
        }

        /// <summary>
        /// Maps a two-digit payment-form code to the matching FormaPagoUtil method's value,
        /// converted with ToString. The code list has gaps, for example "07" or "09". Codes in
        /// those gaps, and null, fall to default and come back unchanged.
        /// </summary>
        public static string convertFormaPagoUtil(string cadena)
        {
            string a = "";

            switch (cadena)
            {
                // The code must keep its leading zero: "1" is not "01" and would pass through
                // untranslated.
                case "01": a = FormaPagoUtil._EFECTIVO().ToString(); break;
                case "02": a = FormaPagoUtil._CHEQUE_NOMINATIVO().ToString(); break;
                case "03": a = FormaPagoUtil._TRANSFERENCIA_ELECTRONICA_FONDOS().ToString(); break;
                case "04": a = FormaPagoUtil._TARJETA_CREDITO().ToString(); break;
                case "05": a = FormaPagoUtil._MONEDERO_ELECTRONICO().ToString(); break;
                case "06": a = FormaPagoUtil._DINERO_ELECTRONICO().ToString(); break;
                case "08": a = FormaPagoUtil._VALES_DESPENSA().ToString(); break;
                case "12": a = FormaPagoUtil._DACION_PAGO().ToString(); break;
                case "13": a = FormaPagoUtil._PAGO_SUBROGRACION().ToString(); break;
                case "14": a = FormaPagoUtil._PAGO_CONSIGNACION().ToString(); break;
                case "15": a = FormaPagoUtil._CONDONACION().ToString(); break;
                case "17": a = FormaPagoUtil._COMPENSACION().ToString(); break;
                case "23": a = FormaPagoUtil._NOVACION().ToString(); break;
                case "24": a = FormaPagoUtil._CONFUCION().ToString(); break;
                case "25": a = FormaPagoUtil._REMISION_DEUDA().ToString(); break;
                case "26": a = FormaPagoUtil._PRESCRIPCION_CADUCIDAD().ToString(); break;
                case "27": a = FormaPagoUtil._SASTIFACCION_ACREEDOR().ToString(); break;
                case "28": a = FormaPagoUtil._TARJETA_DEBITO().ToString(); break;
                case "29": a = FormaPagoUtil._TARJETA_SERVICIOS().ToString(); break;
                case "30": a = FormaPagoUtil._APLICACION_ANTICIPOS().ToString(); break;
                case "31": a = FormaPagoUtil._INTERMEDIARIOS_PAGOS().ToString(); break;
                case "99": a = FormaPagoUtil._POR_DEFINIR().ToString(); break;
                // Returning the input unchanged lets callers show the raw code when no mapping
                // exists.
                default: a = cadena; break;

            }
            return a;
        }

        /// <summary>
        /// Uses its own numbering, separate from convertFormaPagoUtil. For example, "02" here gives
        /// the electronic-transfer value, while "02" in convertFormaPagoUtil gives the
        /// nominative-cheque value. Callers must pick the converter that matches the document type.
        /// </summary>
        public static string convertFormaPagoRetencionUtil(string cadena)
        {
            string a = "";

            switch (cadena)
            {
                case "01": a = FormaPagoRetencionUtil._EFECTIVO().ToString(); break;
                case "02": a = FormaPagoRetencionUtil._TRANSFERENCIA_ELECTRONICA_FONDOS().ToString(); break;
                case "03": a = FormaPagoRetencionUtil._TARJETA_CREDITO().ToString(); break;
                case "04": a = FormaPagoRetencionUtil._MONEDERO_ELECTRONICO().ToString(); break;
                case "05": a = FormaPagoRetencionUtil._DINERO_ELECTRONICO().ToString(); break;
                case "06": a = FormaPagoRetencionUtil._TARJETA_DEBITO().ToString(); break;
                case "07": a = FormaPagoRetencionUtil._TARJETA_SERVICIOS().ToString(); break;
                case "08": a = FormaPagoRetencionUtil._INTERMEDIARIOS_PAGOS().ToString(); break;
                case "09": a = FormaPagoRetencionUtil._OTROS_INGRESOS_POR_PREMIOS().ToString(); break;
                // Unlisted codes such as "10", and null, are returned unchanged.
                default: a = cadena; break;

            }
            return a;
        }

        /// <summary>
        /// Three-entry lookup for the export code. Anything else, including null, is echoed back.
        /// </summary>
        public static string convertExportacionUtil(string cadena)
        {
            string a = "";

            switch (cadena)
            {
                case "01": a = ExportacionUtil._NO_APLICA().ToString(); break;
                case "02": a = ExportacionUtil._DEFINITIVA().ToString(); break;
                case "03": a = ExportacionUtil._TEMPORAL().ToString(); break;
                default: a = cadena; break;


            }
            return a;
        }

        /// <summary>
        /// Maps cancellation-reason codes "01" to "04" to MotivoUtil values. Other input, including
        /// null, is returned as is.
        /// </summary>
        public static string convertMotivoUtil(string cadena)
        {
            string a = "";

            switch (cadena)
            {
                case "01": a = MotivoUtil._EMITIDO_CON_ERRORES_CON_RELACION().ToString(); break;
                case "02": a = MotivoUtil._EMITIDO_CON_ERRORES_SIN_RELACION().ToString(); break;
                case "03": a = MotivoUtil._NO_LLEVO_A_CABO_OPERACION().ToString(); break;
                case "04": a = MotivoUtil._OPERACION_NOMINATIVA_RELACIONAda_FACTURA_GLOBAL().ToString(); break;
                default: a = cadena; break;

            }
            return a;
        }

        /// <summary>
        /// Maps the tax-object codes "01" to "03". The default branch returns the input unchanged.
        /// </summary>
        public static string convertObjetoImpuestoUtil(string cadena)
        {
            string a = "";
            switch (cadena)
            {
                case "01": a = ObjetoImpuestoUtil._NO_OBJETO_IMPUESTO().ToString(); break;
                case "02": a = ObjetoImpuestoUtil._SI_OBJETO_IMPUESTO().ToString(); break;
                case "03": a = ObjetoImpuestoUtil._SI_OBJETO_IMPUESTO_NO_OBLIGADO().ToString(); break;
                default: a = cadena; break;


            }
            return a;
        }

        /// <summary>
        /// Maps the four withholding payment types. Unknown codes and null pass through.
        /// </summary>
        public static string convertTipoPagoRetencionUtil(string cadena)
        {
            string a = "";

            switch (cadena)
            {
                case "01": a = TipoPagoRetencionUtil._PAGO_DEFINITIVO_IVA().ToString(); break;
                case "02": a = TipoPagoRetencionUtil._PAGO_DEFINITIVO_IEPS().ToString(); break;
                case "03": a = TipoPagoRetencionUtil._PAGO_DEFINITIVO_ISR().ToString(); break;
                case "04": a = TipoPagoRetencionUtil._PAGO_PROVISIONAL_ISR().ToString(); break;
                default: a = cadena; break;


            }
            return a;
        }


        /// <summary>
        /// Accepts each tax code in both a two-digit and a three-digit form. For example, "02" and
        /// "002" both give the IVA value.
        /// </summary>
        public static string convertTipoImpuestoRetencionUtil(string cadena)
        {
            string a = "";

            switch (cadena)
            {
                case "01": a = TipoImpuestoRetencionUtil._ISR().ToString(); break;
                case "02": a = TipoImpuestoRetencionUtil._IVA().ToString(); break;
                case "03": a = TipoImpuestoRetencionUtil._IEPS().ToString(); break;


                // These three-digit forms give the same results as "01" to "03" above. A one-digit
                // form such as "1" is not matched and passes through.
                case "001": a = TipoImpuestoRetencionUtil._ISR().ToString(); break;
                case "002": a = TipoImpuestoRetencionUtil._IVA().ToString(); break;
                case "003": a = TipoImpuestoRetencionUtil._IEPS().ToString(); break;
                default: a = cadena; break;




            }
            return a;
        }

        /// <summary>
        /// Only the exact uppercase codes "PUE" and "PPD" are translated. "pue", any other value,
        /// and null are returned unchanged.
        /// </summary>
        public static string convertMetodoPago(string cadena)
        {
            string a = "";
            switch (cadena)
            {
                case "PUE": a = MetodoPagoUtil._PAGO_SOLA_EXHIBICION().ToString(); break;
                case "PPD": a = MetodoPagoUtil._PAGO_PARCIALIDADES_DIFERIDO().ToString(); break;
                default: a = cadena; break;

            }
            return a;
        }


        /// <summary>
        /// Translates payroll type "O" or "E". Anything else, including lowercase letters, passes
        /// through.
        /// </summary>
        public static string convertTipoNomina(string cadena)
        {
            string a = "";
            switch (cadena)
            {
                case "O": a = TipoNominaUtil._NOMINA_ORDINARIA().ToString(); break;
                case "E": a = TipoNominaUtil._NOMINA_EXTRAORDINARIA().ToString(); break;
                default: a = cadena; break;

            }
            return a;
        }







        /// <summary>
        /// The explicit null check makes null return "" instead of null. Most other converters here
        /// hand null back through their default branch.
        /// </summary>
        public static string convertUsoCFDIUtil(string cadena)
        {
            string a = "";

            // Only non-null input reaches the switch. Null skips it and keeps the initial "".
            if (cadena != null)
            {
                switch (cadena)
                {
                    case "G01": a = UsoCFDIUtil._ADQUISICION_MERCACIAS().ToString(); break;
                    case "G02": a = UsoCFDIUtil._DEVOLUCIONES_DESCUENTOS_BONIFICACIONES().ToString(); break;
                    case "G03": a = UsoCFDIUtil._GASTOS_GENERAR().ToString(); break;
                    case "I01": a = UsoCFDIUtil._CONSTRUCCIONES().ToString(); break;
                    case "I02": a = UsoCFDIUtil._MOBILARIO_EQUIPO_OFICINA_INVERSIONES().ToString(); break;
                    case "I03": a = UsoCFDIUtil._EQUIPO_TRANSPORTE().ToString(); break;
                    case "I04": a = UsoCFDIUtil._EQUIPO_COMPUTO_ACCESORIOS().ToString(); break;
                    case "I05": a = UsoCFDIUtil._DADOS_TROQUELES_MOLDES_MATRICES_HERRAMENTAL().ToString(); break;
                    case "I06": a = UsoCFDIUtil._COMUNICACIONES_TELEFONICAS().ToString(); break;
                    case "I07": a = UsoCFDIUtil._COMUNICACIONES_SATELITALES().ToString(); break;
                    case "I08": a = UsoCFDIUtil._OTRA_MAQUINARIA_EQUIPO().ToString(); break;
                    case "D01": a = UsoCFDIUtil._HONORARIO_MEDICO_DENTALES_GASTOS_HOSPITALARIOS().ToString(); break;
                    case "D02": a = UsoCFDIUtil._GASTOS_MEDICO_INCAPACIDAD_DISCAPACIDAD().ToString(); break;
                    case "D03": a = UsoCFDIUtil._GASTOS_FUNERALES().ToString(); break;
                    case "D04": a = UsoCFDIUtil._DONATIVOS().ToString(); break;
                    case "D05": a = UsoCFDIUtil._INTERESES_REALES_EFECTIVAMENTE_PAGADOS_CREDITOS_HIPOTECARIOS().ToString(); break;
                    case "D06": a = UsoCFDIUtil._APORTACIONES_VOLUNTARIOS_SAT().ToString(); break;
                    case "D07": a = UsoCFDIUtil._PRIMAS_SEGUROS_GASTOS_MEDICOS().ToString(); break;
                    case "D08": a = UsoCFDIUtil._GASTOS_TRANSPORTES_ESCOLAR_OBLIGATORIA().ToString(); break;
                    case "D09": a = UsoCFDIUtil._DEPOSITOS_CUENTAS_AHORRO().ToString(); break;
                    case "D10": a = UsoCFDIUtil._PAGOS_SERVICIOS_EDUCATIVOS().ToString(); break;
                    case "P01": a = UsoCFDIUtil._POR_DEFINIR().ToString(); break;
                    case "S01": a = UsoCFDIUtil._SIN_EFECTO_FISCALES().ToString(); break;
                    // The four-character codes "CP01" and "CN01" are matched as whole strings like
                    // the three-character ones. There is no prefix matching.
                    case "CP01": a = UsoCFDIUtil._PAGOS().ToString(); break;

                    case "CN01": a = UsoCFDIUtil._NOMINAS().ToString(); break;
                    // Unlisted codes such as "G04" come back unchanged.
                    default: a = cadena; break;


                }
            }
            return a;
        }




        /// <summary>
        /// Maps payroll regime codes to TipoRegimenUtil values. "01" is not listed and passes
        /// through unchanged, like any other unlisted code or null.
        /// </summary>
        public static string convertTipoRegimenUtil(string cadena)
        {
            string a = "";
            switch (cadena)
            {

                case "02": a = TipoRegimenUtil._SUELDOS().ToString(); break;     //Id  =02
                case "03": a = TipoRegimenUtil._JUBILADOS().ToString(); break;    //Id  =03
                case "04": a = TipoRegimenUtil._PENSIONADOS().ToString(); break;  //Id  =04
                case "05": a = TipoRegimenUtil._ASIMILADOS_INTEGRANTES_SOCIEDADES_ASOCIACIONES_CIVILES().ToString(); break;
                case "06": a = TipoRegimenUtil._ASIMILADOS_INTEGRANTES_SOCIEDADES_ASOCIACIONES_CIVILES().ToString(); break;
                case "07": a = TipoRegimenUtil._ASIMILADOS_MIEMBROS_CONSEJOS().ToString(); break;
                case "08": a = TipoRegimenUtil._ASIMILADOS_COMISIONISTAS().ToString(); break;
                case "09": a = TipoRegimenUtil._ASIMILADOS_HONORARIOS().ToString(); break;
                case "10": a = TipoRegimenUtil._ASIMILADOS_ACCIONES().ToString(); break;
                case "11": a = TipoRegimenUtil._ASIMILADOS_OTROS().ToString(); break;
                case "12": a = TipoRegimenUtil._JUBILADOS_PENSIONADOS().ToString(); break;
                case "13": a = TipoRegimenUtil._INDEMNIZACION_SEPARACION().ToString(); break;
                case "99": a = TipoRegimenUtil._OTRO_REGIMEN().ToString(); break;
                // Pass-through keeps the original code visible when no mapping exists.
                default: a = cadena; break;



            }
            return a;
        }

        /// <summary>
        /// Maps workday-type codes "01" to "08" and "99". Everything else is echoed back.
        /// </summary>
        public static string convertTipoJornadaUtil(string cadena)
        {
            string a = "";

            switch (cadena)
            {
                case "01": a = TipoJornadaUtil._DIURNA().ToString(); break;
                case "02": a = TipoJornadaUtil._NOCTURNA().ToString(); break;
                case "03": a = TipoJornadaUtil._MIXTA().ToString(); break;
                case "04": a = TipoJornadaUtil._POR_HORA().ToString(); break;
                case "05": a = TipoJornadaUtil._REDUCIDA().ToString(); break;
                case "06": a = TipoJornadaUtil._CONTINUADA().ToString(); break;
                case "07": a = TipoJornadaUtil._PARTIDA().ToString(); break;
                case "08": a = TipoJornadaUtil._POR_TURNOS().ToString(); break;
                case "99": a = TipoJornadaUtil._OTRA_JORNADA().ToString(); break;
                default: a = cadena; break;


            }
            return a;
        }


        /// <summary>
        /// Maps payroll payment-frequency codes "01" to "10" and "99". Unlisted codes and null are
        /// returned unchanged.
        /// </summary>
        public static string convertPeriodicidadPagoUtil(string cadena)
        {
            string a = "";

            switch (cadena)
            {
                case "01": a = PeriodicidadPagoUtil._DIARIO().ToString(); break;
                case "02": a = PeriodicidadPagoUtil._SEMANAL().ToString(); break;
                // In this table "03" is the fourteen-day period.
                // convertPeriodicidalInformacionGlobalUtil uses "03" for the fortnightly value
                // instead, so the two tables are not interchangeable.
                case "03": a = PeriodicidadPagoUtil._CATORCENAL().ToString(); break;
                case "04": a = PeriodicidadPagoUtil._QUINCENAL().ToString(); break;
                case "05": a = PeriodicidadPagoUtil._MENSUAL().ToString(); break;
                case "06": a = PeriodicidadPagoUtil._BIMESTRAL().ToString(); break;
                case "07": a = PeriodicidadPagoUtil._UNIDAD_OBRA().ToString(); break;
                case "08": a = PeriodicidadPagoUtil._COMISION().ToString(); break;
                case "09": a = PeriodicidadPagoUtil._PRECIO_ALZADO().ToString(); break;
                case "10": a = PeriodicidadPagoUtil._DECENAL().ToString(); break;
                case "99": a = PeriodicidadPagoUtil._OTRA_PERIODICIDAD().ToString(); break;
                default: a = cadena; break;

            }
            return a;
        }


        /// <summary>
        /// This withholding frequency table uses its own code order: "01" gives weekly, "02"
        /// monthly, "03" daily, "04" fortnightly and "05" other. Codes outside that set pass
        /// through.
        /// </summary>
        public static string convertPeriodicidadRetencionUtil(string cadena)
        {
            string a = "";

            switch (cadena)
            {
                // The cases are written by meaning rather than by code, but switch lookup depends
                // only on the string, so their order has no effect.
                case "03": a = PeriodicidadRetencionUtil._DIARIO().ToString(); break;
                case "01": a = PeriodicidadRetencionUtil._SEMANAL().ToString(); break;
                case "04": a = PeriodicidadRetencionUtil._QUINCENAL().ToString(); break;
                case "02": a = PeriodicidadRetencionUtil._MENSUAL().ToString(); break;
                case "05": a = PeriodicidadRetencionUtil._OTRO().ToString(); break;
                default: a = cadena; break;

            }
            return a;
        }


        /// <summary>
        /// Maps the five global-information frequencies "01" to "05". Other values, including null,
        /// are returned unchanged.
        /// </summary>
        public static string convertPeriodicidalInformacionGlobalUtil(string cadena)
        {
            string a = "";

            switch (cadena)
            {
                case "01": a = PeriodicidadInformacionGlobal._DIARIO().ToString(); break;
                case "02": a = PeriodicidadInformacionGlobal._SEMANAL().ToString(); break;
                // "03" here gives the fortnightly value. In convertPeriodicidadPagoUtil the same
                // code means fourteen days.
                case "03": a = PeriodicidadInformacionGlobal._QUINCENAL().ToString(); break;
                case "04": a = PeriodicidadInformacionGlobal._MENSUAL().ToString(); break;
                case "05": a = PeriodicidadInformacionGlobal._BIMESTRAL().ToString(); break;
                default: a = cadena; break;

            }
            return a;
        }


        /// <summary>
        /// Accepts month numbers with or without a leading zero, plus two-month period codes.
        /// Anything else passes through unchanged.
        /// </summary>
        public static string convertMesesUtil(string cadena)
        {
            string a = "";

            switch (cadena)
            {
                case "01": a = MesesUtil._ENERO().ToString(); break;
                case "02": a = MesesUtil._FEBRERO().ToString(); break;
                case "03": a = MesesUtil._MARZO().ToString(); break;
                case "04": a = MesesUtil._ABRIL().ToString(); break;
                case "05": a = MesesUtil._MAYO().ToString(); break;
                case "06": a = MesesUtil._JUNIO().ToString(); break;
                case "07": a = MesesUtil._JULIO().ToString(); break;
                case "08": a = MesesUtil._AGOSTO().ToString(); break;
                case "09": a = MesesUtil._SEPTIEMBRE().ToString(); break;
                case "10": a = MesesUtil._OCTUBRE().ToString(); break;
                case "11": a = MesesUtil._NOVIEMBRE().ToString(); break;
                case "12": a = MesesUtil._DICIEMBRE().ToString(); break;
                // Codes "13" to "18" cover consecutive two-month pairs: "13" is January–February,
                // and each later code moves forward two months, so "18" is November–December.
                case "13": a = MesesUtil._ENERO_FEBRERO().ToString(); break;
                case "14": a = MesesUtil._MARZO_ABRIL().ToString(); break;
                case "15": a = MesesUtil._MAYO_JUNIO().ToString(); break;
                case "16": a = MesesUtil._JULIO_AGOSTO().ToString(); break;
                case "17": a = MesesUtil._SEPTIEMBRE_OCTUBRE().ToString(); break;
                case "18": a = MesesUtil._NOVIEMBRE_DICIEMBRE().ToString(); break;
                // The single-digit forms cover only 1 to 9. "10" to "12" already have no zero to
                // drop, so "1" and "01" both give the January value.
                case "1": a = MesesUtil._ENERO().ToString(); break;
                case "2": a = MesesUtil._FEBRERO().ToString(); break;
                case "3": a = MesesUtil._MARZO().ToString(); break;
                case "4": a = MesesUtil._ABRIL().ToString(); break;
                case "5": a = MesesUtil._MAYO().ToString(); break;
                case "6": a = MesesUtil._JUNIO().ToString(); break;
                case "7": a = MesesUtil._JULIO().ToString(); break;
                case "8": a = MesesUtil._AGOSTO().ToString(); break;
                case "9": a = MesesUtil._SEPTIEMBRE().ToString(); break;
                default: a = cadena; break;


            }
            return a;
        }

        /// <summary>
        /// Maps withholding payment keys "01" to "28" to ClavePagoRetencionUtil values. Unlisted
        /// keys and null come back unchanged.
        /// </summary>
        public static string convertClavePagoRetencionUtil(string cadena)
        {
            string a = "";

            switch (cadena)
            {

                case "01": a = ClavePagoRetencionUtil._SERVICIOS_PROFESIONALES().ToString(); break;
                case "02": a = ClavePagoRetencionUtil._REGALÍAS_POR_DERECHOS_DE_AUTOR().ToString(); break;
                case "03": a = ClavePagoRetencionUtil._AUTOTRANSPORTE_TERRESTRE_CARGA().ToString(); break;
                case "04": a = ClavePagoRetencionUtil._SERVICIOS_PRESTADOS_POR_COMISIONISTAS().ToString(); break;
                case "05": a = ClavePagoRetencionUtil._ARRENDAMIENTO().ToString(); break;
                case "06": a = ClavePagoRetencionUtil._ENAJENACIÓN_DE_ACCIONES().ToString(); break;
                case "07": a = ClavePagoRetencionUtil._ENAJENACION_BIENES_OBJETO_LIEPS().ToString(); break;
                case "08": a = ClavePagoRetencionUtil._ENAJENACIÓN_BIENES_INMUEBLES_CONSIGNADA_ESCRITURA_PÚBLICA().ToString(); break;
                case "09": a = ClavePagoRetencionUtil._ENAJENACIÓN_OTROS_BIENES_NO_CONSIGNADA_ESCRITURA_PÚBLICA().ToString(); break;
                case "10": a = ClavePagoRetencionUtil._ADQUISICIÓN_DESPERDICIOS_INDUSTRIALES().ToString(); break;
                case "11": a = ClavePagoRetencionUtil._ADQUISICIÓN_BIENES_CONSIGNADA_ESCRITURA_PÚBLICA().ToString(); break;
                case "12": a = ClavePagoRetencionUtil._ADQUISICIÓN_OTROS_BIENES_NO_CONSIGNADA_ESCRITURA_PÚBLICA().ToString(); break;
                case "13": a = ClavePagoRetencionUtil._OTR_OS_RETIROS_AFORE().ToString(); break;
                case "14": a = ClavePagoRetencionUtil._DIVIDENDOS_O_UTILIDADES_DISTRIBUIDAS().ToString(); break;
                case "15": a = ClavePagoRetencionUtil._REMANENTE_DISTRIBUIBLE().ToString(); break;
                case "16": a = ClavePagoRetencionUtil._INTERESES().ToString(); break;
                case "17": a = ClavePagoRetencionUtil._ARRENDAMIENTO_FIDEICOMISO().ToString(); break;
                case "18": a = ClavePagoRetencionUtil._PAGOS_REALIZADOS_FAVOR_DE_RESIDENTES_EN_EL_EXTRANJERO().ToString(); break;
                case "19": a = ClavePagoRetencionUtil._ENAJENACIÓN_DE_ACCIONES_U_OPERACIONES_EN_BOLSA_VALORES().ToString(); break;
                case "20": a = ClavePagoRetencionUtil._OBTENCIÓN_DE_PREMIOS().ToString(); break;
                case "21": a = ClavePagoRetencionUtil._FIDEICOMISOS_QUE_NO_REALIZAN_ACTIVIDADES_EMPRESARIALES().ToString(); break;
                case "22": a = ClavePagoRetencionUtil._PLANES_PERSONALES_DE_RETIRO().ToString(); break;
                case "23": a = ClavePagoRetencionUtil._INTERESES_REALES_DEDUCIBLES_POR_CRÉDITOS_HIPOTECARIOS().ToString(); break;
                case "24": a = ClavePagoRetencionUtil._OPERACIONES_FINANCIERAS_DERIVADAS_DE_CAPITAL().ToString(); break;
                case "25": a = ClavePagoRetencionUtil._OTRO_TIPO_DE_RETENCIONES().ToString(); break;
                case "26": a = ClavePagoRetencionUtil._SERVICIOS_MEDIANTE_PLATAFORMAS_TECNOLÓGICAS().ToString(); break;
                case "27": a = ClavePagoRetencionUtil._SECTOR_FINANCIERO().ToString(); break;
                case "28": a = ClavePagoRetencionUtil._PAGOS_Y_RETENCIONES_A_CONTRIBUYENTES_DEL_RIF().ToString(); break;
                // A key such as "29" is not translated and is returned as given.
                default: a = cadena; break;

            }
            return a;
        }




        /// <summary>
        /// Maps single-digit job-risk classes "1" to "6". Note that "01" does not match "1". Null
        /// is caught by the guard and returns "", while other unlisted codes pass through.
        /// </summary>
        public static string convertRiesgoPuestoUtil(string cadena)
        {
            string a = "";

            // Null skips the switch, so the method returns the initial "" rather than null.
            if (cadena != null)
            {
                switch (cadena)
                {
                    case "1": a = RiesgoPuestoUtil._CLASE_I().ToString(); break;
                    case "2": a = RiesgoPuestoUtil._CLASE_II().ToString(); break;
                    case "3": a = RiesgoPuestoUtil._CLASE_III().ToString(); break;
                    case "4": a = RiesgoPuestoUtil._CLASE_IV().ToString(); break;
                    case "5": a = RiesgoPuestoUtil._CLASE_V().ToString(); break;
                    case "6": a = RiesgoPuestoUtil._NO_APLICA().ToString(); break;
                    default: a = cadena; break;


                }
            }
            return a;
        }


        /// <summary>
        /// Maps dividend-type codes "01" to "06". The null guard gives "" for null, and unknown
        /// codes are echoed back.
        /// </summary>
        public static string convertClaveTipoDividendoUtilidadDistribUtil(string cadena)
        {
            string a = "";
            // Checking for null first is what separates null (result "") from unknown non-null
            // codes (result equal to the input).
            if (cadena != null)
            {
                switch (cadena)
                {
                    case "01": a = ClaveTipoDividendoUtilidadDistribUtil._PROVIENE_DE_CUFIN().ToString(); break;
                    case "02": a = ClaveTipoDividendoUtilidadDistribUtil._NO_PROVIENE_DE_CUFIN().ToString(); break;
                    case "03": a = ClaveTipoDividendoUtilidadDistribUtil._REEMBOLSO_O_REDUCCIÓN_DE_CAPITAL().ToString(); break;
                    case "04": a = ClaveTipoDividendoUtilidadDistribUtil._LIQUIDACIÓN_DE_LA_PERSONA_MORAL().ToString(); break;
                    case "05": a = ClaveTipoDividendoUtilidadDistribUtil._CUFINRE().ToString(); break;
                    case "06": a = ClaveTipoDividendoUtilidadDistribUtil._PROVIENE_DE_CUFIN_AL_31_DE_DICIEMBRE_2013().ToString(); break;
                    default: a = cadena; break;

                }

            }
            return a;
        }

        /// <summary>
        /// Maps contract-type codes "01" to "10" and "99" to TipoContractoUtil values. It follows
        /// the same null-guard pattern as the neighbouring converters: null gives "" and unknown
        /// codes pass through.
        /// </summary>
        public static string convertTipoContratoUtil(string cadena)
        {
            string a = "";
            if (cadena != null)
            {
                switch (cadena)
                {
                    case "01": a = TipoContractoUtil._CONTRATO_TRABAJO_TIEMPO_INDETERMINADO().ToString(); break;
                    case "02": a = TipoContractoUtil._CONTRATO_TRABAJO_OBRA_DETERMINADA().ToString(); break;
                    case "03": a = TipoContractoUtil._CONTRATO_TRABAJO_TIEMPO_DETERMINADO().ToString(); break;
                    case "04": a = TipoContractoUtil._CONTRATO_TRABAJO_TEMPORADA().ToString(); break;
                    case "05": a = TipoContractoUtil._CONTRATO_TRABAJO_SUJETO_PRUEBA().ToString(); break;
                    case "06": a = TipoContractoUtil._CONTRATO_TRABAJO_CAPACITACION_INICIAL().ToString(); break;
                    case "07": a = TipoContractoUtil._MODALIDAD_CONTRATACION_PAGO_HORA_LABORADA().ToString(); break;
                    case "08": a = TipoContractoUtil._MODALIDAD_TRABAJO_COMISION_LABORAL().ToString(); break;
                    case "09": a = TipoContractoUtil._MODALIDADES_CONTRATACION_NO_RELACION_TRABAJO().ToString(); break;
                    case "10": a = TipoContractoUtil._JUBILACION_PENSION_RETIRO().ToString(); break;
                    case "99": a = TipoContractoUtil._OTRO_CONTRATO().ToString(); break;
                    default: a = cadena; break;

                }

            }
            return a;
        }

        /// <summary>
        /// Maps related-document type codes "01" to "09". Null returns "", and any other code is
        /// returned unchanged.
        /// </summary>
        public static string convertTipoRelacionUtil(string cadena)
        {
            string a = "";
            if (cadena != null)
            {
                switch (cadena)
                {
                    case "01": a = TipoRelacionUtil._NOTA_CREDITO().ToString(); break;
                    case "02": a = TipoRelacionUtil._NOTA_DEBITO().ToString(); break;
                    case "03": a = TipoRelacionUtil._DEVOLUCION_MERCANCIA().ToString(); break;
                    case "04": a = TipoRelacionUtil._SUSTITUCION_CFDI().ToString(); break;
                    case "05": a = TipoRelacionUtil._TRASLADADOS_MERCANCIAS().ToString(); break;
                    case "06": a = TipoRelacionUtil._FACTURA_GENERADA_TRASLADOS().ToString(); break;
                    case "07": a = TipoRelacionUtil._CFDI_APLICACION_ANTICIPO().ToString(); break;
                    case "08": a = TipoRelacionUtil._FACTURA_GENERADA_PAGOS_PARCIALIDADES().ToString(); break;
                    case "09": a = TipoRelacionUtil._FACTURA_GENERADA_PAGOS_DIFERIDOS().ToString(); break;
                    default: a = cadena; break;

                }

            }
            return a;
        }

        /// <summary>
        /// Maps the thirty-two two-digit state codes "01" to "32". There is no null guard, so null
        /// falls to default and is returned as null.
        /// </summary>
        public static string convertEntidadesFederativasUtil(string cadena)
        {
            string a = "";

            switch (cadena)
            {
                case "01": a = EntidadesFederativasUtil._AGUASLCALIENTES().ToString(); break;
                case "02": a = EntidadesFederativasUtil._BAJA_CALIFORNIA().ToString(); break;
                case "03": a = EntidadesFederativasUtil._BAJA_CALIFORNIA_SUR().ToString(); break;
                case "04": a = EntidadesFederativasUtil._CAMPECHE().ToString(); break;
                case "05": a = EntidadesFederativasUtil._COAHUILA_DE_ZARAGOZA().ToString(); break;
                case "06": a = EntidadesFederativasUtil._COLIMA().ToString(); break;
                case "07": a = EntidadesFederativasUtil._CHIAPAS().ToString(); break;
                case "08": a = EntidadesFederativasUtil._CHIHUAHUA().ToString(); break;
                case "09": a = EntidadesFederativasUtil._CIUDAD_DE_MEXICO().ToString(); break;
                case "10": a = EntidadesFederativasUtil._DURANGO().ToString(); break;
                case "11": a = EntidadesFederativasUtil._GUANAJUATO().ToString(); break;
                case "12": a = EntidadesFederativasUtil._GUERRERO().ToString(); break;
                case "13": a = EntidadesFederativasUtil._HIDALGO().ToString(); break;
                case "14": a = EntidadesFederativasUtil._JALISCO().ToString(); break;
                case "15": a = EntidadesFederativasUtil._MEXICO().ToString(); break;
                case "16": a = EntidadesFederativasUtil._MICHOACAN_DE_OCAMPO().ToString(); break;
                case "17": a = EntidadesFederativasUtil._MORELOS().ToString(); break;
                case "18": a = EntidadesFederativasUtil._NAYARIT().ToString(); break;
                case "19": a = EntidadesFederativasUtil._NUEVO_LEON().ToString(); break;
                case "20": a = EntidadesFederativasUtil._OAXACA().ToString(); break;
                case "21": a = EntidadesFederativasUtil._PUEBLA().ToString(); break;
                case "22": a = EntidadesFederativasUtil._QUERETARO().ToString(); break;
                case "23": a = EntidadesFederativasUtil._QUINTANA_ROO().ToString(); break;
                case "24": a = EntidadesFederativasUtil._SAN_LUIS_POTOSI().ToString(); break;
                case "25": a = EntidadesFederativasUtil._SINALOA().ToString(); break;
                case "26": a = EntidadesFederativasUtil._SONORA().ToString(); break;
                case "27": a = EntidadesFederativasUtil._TABASCO().ToString(); break;
                case "28": a = EntidadesFederativasUtil._TAMAULIPAS().ToString(); break;
                case "29": a = EntidadesFederativasUtil._TLAXCALA().ToString(); break;
                case "30": a = EntidadesFederativasUtil._VERACRUZ_DE_IGNACIO_DE_LA_LLAVE().ToString(); break;
                case "31": a = EntidadesFederativasUtil._YUCATAN().ToString(); break;
                case "32": a = EntidadesFederativasUtil._ZACATECAS().ToString(); break;
                // Single-digit forms such as "1" and out-of-range codes such as "33" are returned
                // as given.
                default: a = cadena; break;




            }
            return a;
        }




    }
}
