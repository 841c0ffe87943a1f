using System.Collections.Generic;

namespace WSDescargaMasivaSAT.src.Impl.Meta
{
    /// <summary>
    /// Lo que responde el SAT al verificar una solicitud. EstadoSolicitud: 1 aceptada,
    /// 2 en proceso, 3 terminada, 4 error, 5 rechazada, 6 vencida.
    /// </summary>
    public class VerificadorMeta
    {
        public string CodEstatus { get; set; }
        public string EstadoSolicitud { get; set; }
        public string CodigoEstadoSolicitud { get; set; }
        public string NumeroCFDIs { get; set; }
        public string Mensaje { get; set; }
        public List<string> IdsPaquetes { get; set; } = new List<string>();
    }
}
