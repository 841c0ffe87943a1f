/*
 * Wraps a MetadatosModel that starts as a new instance, so Metadatos is non-null unless set to
 * null.
 */
using Common.src.Model.Metadata;

namespace Reporteador.src.Parametros
{
    public class ParametrosReporteMetadatos
    {
        public MetadatosModel Metadatos { get; set; } = new MetadatosModel();
    }
}
