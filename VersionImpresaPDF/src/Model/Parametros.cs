/*
 * Carries in one object what callers pass to produce a printed version: the receipt or retention
 * in model and CFDI form, the PDF type, status and version selectors, configuration, SQL search
 * parameters with their open connection, metadata and logos, and output naming. Only
 * IsLogoPersonalizado and IsRetencion start as false; every other member starts unset.
 */
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Catalogos;
using Common.src.Model.Configuraciones;
using Common.src.Model.Metadata;
using Common.src.Model.Parametros;
using CFDI.src;
using System.Collections.Generic;
using System.Data;

namespace VersionImpresaPDF.Model
{
    public class Parametros
    {
        public ComprobanteModel ComprobanteModel { get; set; }
        public Comprobante ComprobanteCFDI { get; set; }
        public API.CFDI.src.Retenciones.Retencion RetencionCFDI { get; set; }
        public RetencionModel RetencionModel { get; set; }
        public string URLPDF { get; set; }
        public TipoPDF TipoPDF { get; set; }
        public Common.Enum.Status TipoStatus { get; set; }
        public TipoVersion TipoVersion { get; set; }
        public TipoVersionRetencion TipoVersionRetencion { get; set; }
        public TipoVersionNomina TipoVersionNomina { get; set; }
        public Configuracion Configuracion { get; set; }
        public ParametrosBusquedaSQL parametrosBusquedaSQL { get; set; }
        public TipoProcedencia TipoProcedencia { get; set; }
        public IDbConnection Connection { get; set; }
        public List<MetadatosModel> MetadataModels { get; set; }
        public List<LogoModel> LogoModels { get; set; }
        public bool IsLogoPersonalizado { get; set; } = false;
        /// <summary>
        /// Nullable, so leaving it unset stays distinct from an explicit false.
        /// </summary>
        public bool? IsAutomatico { get; set; }
        public string Renombramiento { get; set; }
        /// <summary>
        /// indica si podra generar el pdf retenciones.
        /// </summary>
        public bool IsRetencion { get; set; } = false;
    }
}
