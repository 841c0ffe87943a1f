/*
 * Holds the column setup for custom Excel reports, grouped by section: comprobante, related CFDIs,
 * conceptos, nomina and pagos. Each section has three comma-separated strings: Usadas with no
 * default, and NoUsadas and Static that both start as the same full list. Report names come in two
 * lists, a Static one and a second one with the same starting entries, plus a list of saved
 * reports that starts empty.
 */
using System.Collections.Generic;
using static Common.src.Utilerias.PathBashLocalCSReporterUtils;
namespace Common.src.Model.Configuraciones
{
    public class ReportePersonalizadoExcel
    {
        public string PathFull { get; set; }
        /// <summary>
        /// Defaults to the REPORTES folder, the same one Reporte uses, computed on each new
        /// instance; PathFull and PathExportar have no default and are null until set.
        /// </summary>
        public string PathBase { get; set; } = AppPathCSReporter(Enum.TipoCarpeta.REPORTES);
        public string PathExportar { get; set; }
        public string ColumnasComprobanteUsadas { get; set; }
        /// <summary>
        /// Comma-separated; names contain spaces, accents and a pipe, as in "Factura Global | Año",
        /// so splitting has to use only the comma.
        /// </summary>
        public string ColumnasComprobanteNoUsadas { get; set; } = "UUID,Fecha Emisión,Fecha Emisión sin Horas,Fecha Emisión 24 Horas,Fecha Timbrado,Movimiento,Versión,RFC Receptor,Razón Social Receptor,Régimen Fiscal Receptor,Domicilio Fiscal Receptor,Uso CFDI Receptor,RFC Emisor,Razón Social Emisor,Régimen Fiscal Emisor,Exportación,PACCertificador,Estatus,Tipo de Comprobante,Serie,Folio,Lugar Expedición,Método de Pago,Forma de Pago,Condiciones de Pago,Moneda,Tipo de Cambio,Descripción,Total Trasladado IVA,Total Trasladado IEPS,Total Retenido IVA,Total Retenido IEPS,Total Retenido ISR,Total Impuestos Trasladados,Total Impuestos Retenidos,SubTotal,Motivo de Descuento,Descuento,Total,Fecha Cancelación,Motivo Cancelación,UUID Sustitución,Cancelable,Estatus Cancelación,Factura Global,Factura Global | Periodicidad,Factura Global | Meses,Factura Global | Año,NoCertificadoSAT,Certificado,Sello,Confirmación,FacAtrAdquirente,NoCertificado";
        /// <summary>
        /// Same text as the NoUsadas default; a change to the column set has to be made in both
        /// strings to keep them equal.
        /// </summary>
        public string ColumnasComprobanteStatic { get; set; } = "UUID,Fecha Emisión,Fecha Emisión sin Horas,Fecha Emisión 24 Horas,Fecha Timbrado,Movimiento,Versión,RFC Receptor,Razón Social Receptor,Régimen Fiscal Receptor,Domicilio Fiscal Receptor,Uso CFDI Receptor,RFC Emisor,Razón Social Emisor,Régimen Fiscal Emisor,Exportación,PACCertificador,Estatus,Tipo de Comprobante,Serie,Folio,Lugar Expedición,Método de Pago,Forma de Pago,Condiciones de Pago,Moneda,Tipo de Cambio,Descripción,Total Trasladado IVA,Total Trasladado IEPS,Total Retenido IVA,Total Retenido IEPS,Total Retenido ISR,Total Impuestos Trasladados,Total Impuestos Retenidos,SubTotal,Motivo de Descuento,Descuento,Total,Fecha Cancelación,Motivo Cancelación,UUID Sustitución,Cancelable,Estatus Cancelación,Factura Global,Factura Global | Periodicidad,Factura Global | Meses,Factura Global | Año,NoCertificadoSAT,Certificado,Sello,Confirmación,FacAtrAdquirente,NoCertificado";       

        /// <summary>
        /// Related-CFDI columns; splitting either default by comma yields just "Tipo Relación" and
        /// "UUID".
        /// </summary>
        public string ColumnasCFDIRelacionadosUsadas { get; set; }
        public string ColumnasCFDIRelacionadosStatic { get; set; } = "Tipo Relación,UUID";
        public string ColumnasCFDIRelacionadosNoUsadas { get; set; } = "Tipo Relación,UUID";

        public string ColumnasConceptoUsadas { get; set; }
        /// <summary>
        /// Concept columns include both withheld and transferred tax fields; NoUsadas and Static
        /// repeat the same list.
        /// </summary>
        public string ColumnasConceptoNoUsadas { get; set; } = "Clave Producto Servicio,Descripción,Clave unidad,Unidad,Cantidad,Número Identificación,Valor Unitario,Objeto de Impuesto,Impuesto Retenido Base,Impuesto Retenido,Impuesto Retenido Tipo o Factor,Impuesto Retenido Tasa o Cuota,Impuesto Retenido Importe,Impuesto Traslado Base,Impuesto Traslado,Impuesto Traslado Tipo o Factor,Impuesto Traslado Tasa o Cuota,Impuesto Traslado Importe,Descuento,Importe";
        public string ColumnasConceptoStatic { get; set; } = "Clave Producto Servicio,Descripción,Clave unidad,Unidad,Cantidad,Número Identificación,Valor Unitario,Objeto de Impuesto,Impuesto Retenido Base,Impuesto Retenido,Impuesto Retenido Tipo o Factor,Impuesto Retenido Tasa o Cuota,Impuesto Retenido Importe,Impuesto Traslado Base,Impuesto Traslado,Impuesto Traslado Tipo o Factor,Impuesto Traslado Tasa o Cuota,Impuesto Traslado Importe,Descuento,Importe";

        /// <summary>
        /// Payroll columns follow the same Usadas, NoUsadas, Static pattern as the other sections.
        /// </summary>
        public string ColumnasNominaUsadas { get; set; }
        public string ColumnasNominaNoUsadas { get; set; } = "Tipo Nómina,Fecha de Pago,Fecha Inicial de Pago,Fecha Final de Pago,Número de Días Pagados,Total de Percepciones,Total de Deducciones,Total de Otros Pagos,Total de Incapacidades,Origen Recurso (Emisor EntidadSNCF),Curp (Emisor),Registro Patronal (Emisor),RFC Patron Origen (Emisor),Curp (Receptor),Número Seguridad Social (Receptor),Fecha Inicio RelLaboral (Receptor),Antigüedad (Receptor),Tipo Contrato (Receptor),Sindicalizado (Receptor),Tipo Jornada (Receptor),Tipo Regimen (Receptor),Número Empleado (Receptor),Departamento (Receptor),Puesto (Receptor),Riesgo Puesto (Receptor),Periodicidad Pago (Receptor),Banco (Receptor),Cuenta Bancaria (Receptor),Salario Base Cuota Aportación (Receptor),Salario Diario Integrado (Receptor),Clave Entidad Federativa (Receptor),Percepciones,Deducciones,Incapacidades,Otros Pagos";
        /// <summary>
        /// Unlike the other Static lists this is a public field, not a property, so
        /// Type.GetProperties does not return it.
        /// </summary>
        public string ColumnasNominaStatic = "Tipo Nómina,Fecha de Pago,Fecha Inicial de Pago,Fecha Final de Pago,Número de Días Pagados,Total de Percepciones,Total de Deducciones,Total de Otros Pagos,Total de Incapacidades,Origen Recurso (Emisor EntidadSNCF),Curp (Emisor),Registro Patronal (Emisor),RFC Patron Origen (Emisor),Curp (Receptor),Número Seguridad Social (Receptor),Fecha Inicio RelLaboral (Receptor),Antigüedad (Receptor),Tipo Contrato (Receptor),Sindicalizado (Receptor),Tipo Jornada (Receptor),Tipo Regimen (Receptor),Número Empleado (Receptor),Departamento (Receptor),Puesto (Receptor),Riesgo Puesto (Receptor),Periodicidad Pago (Receptor),Banco (Receptor),Cuenta Bancaria (Receptor),Salario Base Cuota Aportación (Receptor),Salario Diario Integrado (Receptor),Clave Entidad Federativa (Receptor),Percepciones,Deducciones,Incapacidades,Otros Pagos";


        /// <summary>
        /// Payment columns hold four entries; splitting the default by comma gives "Versión",
        /// "Totales", "Pago e Impuestos" and "Pago DoctoRelacionado".
        /// </summary>
        public string ColumnasPagosUsadas { get; set; }
        public string ColumnasPagosStatic { get; set; } = "Versión,Totales,Pago e Impuestos,Pago DoctoRelacionado";
        public string ColumnasPagosNoUsadas { get; set; } = "Versión,Totales,Pago e Impuestos,Pago DoctoRelacionado";

        /// <summary>
        /// No default, so null on a fresh instance.
        /// </summary>
        public string ColumnasSeleccionadasTodas { get; set; }

        /// <summary>
        /// Starts as an empty list, not null, so callers can add to it right away.
        /// </summary>
        public List<string> ListaReportesGuardados { get; set; } = new List<string>();
        /// <summary>
        /// The first entry, "Selecciona un tipo de reporte", is a prompt rather than a report, so a
        /// real report choice sits at index 1 or later; index 1 is "Completo".
        /// </summary>
        public List<string> ListaNombresReportesPredefinidosStatic { get; set; } = new List<string>(new string[] { "Selecciona un tipo de reporte",  "Completo", "Metadata", "CFDIs Relacionados", "Desglosado por Conceptos", "Nómina 1.2", "Complemento de Pago" });
        /// <summary>
        /// Starts with the same seven entries as the Static list but is a separate List instance,
        /// so changes to one do not alter the other.
        /// </summary>
        public List<string> ListaNombresReportesPredefinidos { get; set; } = new List<string>(new string[] {"Selecciona un tipo de reporte" , "Completo", "Metadata", "CFDIs Relacionados", "Desglosado por Conceptos", "Nómina 1.2", "Complemento de Pago" });
    }
}
