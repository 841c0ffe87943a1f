/*
 * One SAT document request record: integer id, RFC, status, file and folder names, document type,
 * request date, and a Path that starts empty rather than null.
 */
using System;

namespace Common.src.Model.Documento_SAT
{
    public class ConsultaDocumentoSATModel
    {
        public int IdConsulta { get; set; }

        public string RFC { get; set; }

        public string Estatus { get; set; }

        public string Archivo { get; set; }

        public string Carpeta { get; set; }

        public string TipoDocumento { get; set; }

        public string Path { get; set; } = "";

        public DateTime FechaSolicitud { get; set; }
    }
}
