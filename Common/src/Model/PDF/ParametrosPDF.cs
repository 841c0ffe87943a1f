/*
 * Bundles what a PDF rendering needs: the XML path or UUID of the document, search parameters, its
 * origin, a database connection and metadata, plus status and cancellation fields. The connection
 * is only held as an IDbConnection; nothing here opens or disposes it.
 */
using Common.src.Enum;
using Common.src.Model.Metadata;
using Common.src.Model.Parametros;
using System;
using System.Collections.Generic;
using System.Data;

namespace Common.src.Model.PDF
{
    public class ParametrosPDF
    {
        public string PATHXML { get; set; }
        public string UUID { get; set; }
        public ParametrosBusquedaSQL ParametrosBusquedaSQL { get; set; }
        public TipoProcedencia TipoProcedencia { get; set; }
        public IDbConnection Connection { get; set; }
        public List<MetadatosModel> MetadataModels { get; set; }

        public string Estatus { get; set; }
        /// <summary>
        /// FechaCancelacion is nullable, so a document with no cancellation date leaves it null
        /// rather than DateTime.MinValue.
        /// </summary>
        public DateTime? FechaCancelacion { get; set; }
        public string Motivo { get; set; }
        public string Cancelable { get; set; }
        public string EstatusCancelacion { get; set; }
        public string UUIDSustitucion { get; set; }
    }
}
