using Common.src.Enum;
using System;
using System.Collections.Generic;

namespace Common.src.Model.Parametros
{
    public class ParametrosBusquedaSQL
    {
        /// <summary>
        /// The value goes in verbatim between the wildcards: string.Format(SqlCondicionLike,
        /// "c.Serie", "A") gives "c.Serie like ('%A%')", and sqlCondicion with the same arguments
        /// gives " c.Serie = 'A' ".
        /// </summary>
        public const String SqlCondicionLike = "{0} like ('%{1}%')";
        public const String sqlCondicion = " {0} = '{1}' ";
        /// <summary>
        /// Wraps two finished conditions in parentheses joined by OR; sqlCondicionDate takes a
        /// column, a start in {1} and an end in {2}, and passes both through DATE().
        /// </summary>
        public const String sqlCondicionOR = "({0} OR {1})";
        public const String sqlCondicionDate = "({0} BETWEEN DATE('{1}') AND DATE('{2}'))";
        public const String sqlCondicionOrderBy = " Order by {0} ";
        /// <summary>
        /// Alias prefixes end in a dot so they can be joined straight onto a column name, e.g. "c."
        /// + "UUID" gives "c.UUID".
        /// </summary>
        public const String ALIAS_SQL_Comprobante = "c.";
        public const String ALIAS_SQL_EMISOR = "ce.";
        public const String ALIAS_SQL_RECEPTOR = "cr.";
        public const String ALIAS_SQL_SAT = "sat.";
        public const String ALIAS_SQL_LOCAL = "local.";
        public const String ALIAS_SQL_RTENCION = "retencion.";
        public const String ALIAS_SQL_METADA = "metadata.";
        public const String ALIAS_SQL_TODOS = "todos.";
        /// <summary>
        /// These aliases are empty, so columns built with them stay unqualified.
        /// </summary>
        public const String ALIAS_SQL_CLIENTE = "";
        public const String ALIAS_SQL_EMPLEADO = "";
        public const String ALIAS_SQL_PROVEEDOR = "";
        public const String ALIAS_SQL_LOGO = "";
        public const String ALIAS_SQL_COMPROBANTES_PAGOS = "";
        public const String ALIAS_SQL_LISTA_NEGRA = "";

        public string RFCEmpresa { get; set; }
        public bool IsPagina { get; set; } = false;
        public string RFCCatalogo { get; set; } = "";
        public string RazonSocialCatalogo { get; set; } = "";
        public string RFCContribuyente { get; set; } = "";
        public string RazonSocialContribuyente { get; set; } = "";
        public string TipoPersona { get; set; } = "";


        public string isTipoIncidencia { get; set; } = "";
        public TipoIncidencias TipoIncidencias { get; set; } = TipoIncidencias.TODOS;
        /// <summary>
        /// listaRFC defaults to null, unlike the string filters, which default to "", so check it
        /// for null before use.
        /// </summary>
        public List<String> listaRFC { get; set; } = null;
        public string TipoComprobantePago { get; set; } = "";
        public string TipoListado { get; set; } = "";
        public string TipoDato { get; set; } = "";
        public string TipoPagoRetencion { get; set; } = "";
        public bool IsOrderBy { get; set; } = false;
        /// <summary>
        /// IsCFDIRelacionado is an int starting at 1, not a bool.
        /// </summary>
        public int IsCFDIRelacionado { get; set; } = 1;
        /// <summary>
        /// fechaPrimera and fechaUltima are plain public fields with no initialiser, so they hold
        /// DateTime.MinValue until set.
        /// </summary>
        public DateTime fechaPrimera;
        public DateTime fechaUltima;
        public string RFCEmisorRazonSocial { get; set; } = "";
        public string RFCReceptorRazonSocial { get; set; } = "";
        public string Serie { get; set; } = "";
        public string Folio { get; set; } = "";
        public string UsoCFDI { get; set; } = "";
        public string Status { get; set; } = "";
        public string Movimiento { get; set; } = "";
        public string Tipo { get; set; } = "";
        public string Version { get; set; } = "";
        /// <summary>
        /// FechaDesde and FechaPagoDesde share the same fixed early start, so an unchanged instance
        /// filters from that point on.
        /// </summary>
        public DateTime FechaDesde { get; set; } = new DateTime(2001, 01, 01, 00, 00, 00);
        public DateTime FechaPagoDesde { get; set; } = new DateTime(2001, 01, 01, 00, 00, 00);
        public string BusquedaMes { get; set; } = "";
        public string BusquedaAnio { get; set; } = "";
        /// <summary>
        /// DateTime.Now is read once when the instance is built, so a long-lived instance keeps its
        /// creation time as the upper bound.
        /// </summary>
        public DateTime FechaHasta { get; set; } = DateTime.Now;
        public DateTime FechaPagoHasta { get; set; } = DateTime.Now;
        public string Empresa { get; set; } = "";
        public string RFC_Emisor { get; set; } = "";
        public string RFC_Receptor { get; set; } = "";
        public string Mes { get; set; } = "";
        public string UUID { get; set; } = "";
        /// <summary>
        /// TipoProcedencia and TipoProcedenciaString are independent; setting one does not update
        /// the other.
        /// </summary>
        public TipoProcedencia TipoProcedencia { get; set; } = TipoProcedencia.LISTADO_TODOS;
        public string TipoProcedenciaString { get; set; } = "Listado Todos";
        public TipoVersion TipoVersion { get; set; } = TipoVersion.TRES_TRES;
        /// <summary>
        /// TipoVersionNomina has no initialiser, so it takes the enum's zero value.
        /// </summary>
        public TipoVersionNomina TipoVersionNomina { get; set; }
        public string TipoProcedenciaXML { get; set; } = "";
        public string TipoOrigen { get; set; } = "";
        public string BusquedaAvanzada { get; set; } = "";
        public string RFC { get; set; } = "";

        public TipoOrderByListados TipoOrderByListados { get; set; } = TipoOrderByListados.FECHA_PROCESADO;
        public bool isFecha { get; set; } = false;
        public bool isFechaCompleto { get; set; } = false;
        public bool isFechaPago { get; set; } = false;
        public bool isBusquedaAvanzadaListado { get; set; } = false;
        public bool isBusquedaAvanzadaPanelListado { get; set; } = false;
        public bool IsOrdernar { get; set; } = false;
        /// <summary>
        /// The sort direction is the text "ASC" by default, kept apart from the IsOrdernar flag.
        /// </summary>
        public string IsOrdernarASC_DESC { get; set; } = "ASC";
        public bool IsAutomatico { get; set; } = false;
    }
}
