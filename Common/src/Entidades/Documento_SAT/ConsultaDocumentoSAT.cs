/*
 * Request record with an int key, an RFC, a status, a document type, a request date, and file,
 * folder and path strings.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Common.src.Entidades.Documento_SAT
{
    public class ConsultaDocumentoSAT
    {
        [Key]
        public int IdConsulta { get; set; }

        public string RFC { get; set; }

        public string Estatus { get; set; }

        public string TipoDocumento { get; set; }

        public DateTime FechaSolicitud { get; set; }

        public string Archivo { get; set; }

        public string Carpeta { get; set; }

        /// <summary>
        /// Defaults to an empty string rather than null.
        /// </summary>
        public string Path { get; set; } = "";
    }
}
