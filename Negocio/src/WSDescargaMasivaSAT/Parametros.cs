using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace WSDescargaMasivaSAT.src
{
    /// <summary>
    /// Datos de una petición al servicio de descarga masiva del SAT: la e.firma que firma cada
    /// mensaje, el RFC solicitante y los filtros de la solicitud.
    /// </summary>
    public partial class Parametros
    {
        public Certificado certificado { get; set; }
        public RFC RFCSolicitane { get; set; }
        /// <summary>
        /// Fechas como texto en la cultura del hilo; se convierten al formato del SAT al enviar.
        /// </summary>
        public string FechaInicial { get; set; }
        public string FechaFinal { get; set; }
        public RFC RFCEmisor { get; set; }
        public RFC RFCReceptor { get; set; }
        public List<string> RFCReceptores { get; set; }
        public TipoSolicitud TipoSolicitud { get; set; }
        public string TipoComprobante { get; set; }
        public string RfcACuentaTerceros { get; set; }
        public string UUID { get; set; }
        public string Complemento { get; set; }
        /// <summary>
        /// "1" emitidos, "2" recibidos.
        /// </summary>
        public string Tipo { get; set; }
        /// <summary>
        /// "1" vigente, "0" cancelado; vacío para todos.
        /// </summary>
        public string EstadoComprobante { get; set; }
        public Proxy Proxy { get; set; }
    }

    /// <summary>
    /// La e.firma en PFX con la que se firman los mensajes.
    /// </summary>
    public class Certificado
    {
        private readonly X509Certificate2 _certificado;

        public Certificado(byte[] pfx, string password, bool exportable)
        {
            X509KeyStorageFlags flags = exportable ? X509KeyStorageFlags.Exportable : X509KeyStorageFlags.DefaultKeySet;
            _certificado = new X509Certificate2(pfx, password, flags);
        }

        public X509Certificate2 getX509Certificate2()
        {
            return _certificado;
        }
    }

    public class RFC
    {
        private readonly string _valor;

        public RFC(string valor)
        {
            _valor = valor?.Trim().ToUpper();
        }

        public string getValor()
        {
            return _valor;
        }
    }

    public class Proxy
    {
        public string Host { get; set; }
        public int Port { get; set; }
        public bool IsProxy { get; set; }
    }

    /// <summary>
    /// Los nombres son los valores de TipoSolicitud que recibe el SAT.
    /// </summary>
    public enum TipoSolicitud
    {
        CFDI,
        Metadata
    }

    public static class TipoSolicitudWSSAT
    {
        /// <summary>
        /// "1", "XML" o "CFDI" piden los XML; "0" o "Metadata" los metadatos.
        /// </summary>
        public static TipoSolicitud ParseStringToTipoSolicitud(string tipo)
        {
            switch (tipo?.Trim().ToUpper())
            {
                case "1":
                case "XML":
                case "CFDI":
                    return TipoSolicitud.CFDI;
                case "0":
                case "METADATA":
                    return TipoSolicitud.Metadata;
                default:
                    throw new ArgumentException("Tipo de solicitud no válido: " + tipo);
            }
        }
    }

    /// <summary>
    /// Código de estatus (CodEstatus) de una respuesta del servicio.
    /// </summary>
    public class TipoEstatus
    {
        private static readonly Dictionary<string, string> DESCRIPCIONES = new Dictionary<string, string>
        {
            { "300", "Usuario no válido" },
            { "301", "XML mal formado" },
            { "302", "Sello mal formado" },
            { "303", "Sello no corresponde con RfcSolicitante" },
            { "304", "Certificado revocado o caduco" },
            { "305", "Certificado inválido" },
            { "404", "Error no controlado" },
            { "5000", "Solicitud recibida con éxito" },
            { "5002", "Se agotaron las solicitudes de por vida" },
            { "5003", "Tope máximo de elementos de la consulta" },
            { "5004", "No se encontró la información" },
            { "5005", "Solicitud duplicada" },
            { "5006", "Error interno en el proceso" },
            { "5007", "No existe el paquete solicitado" },
            { "5008", "Máximo de descargas permitidas" },
            { "5011", "Límite de descargas por folio por día" },
        };

        private readonly string _codigo;
        private readonly string _mensaje;

        public TipoEstatus(string codigo, string mensaje)
        {
            _codigo = codigo;
            _mensaje = mensaje;
        }

        public string getCodigo()
        {
            return _codigo;
        }

        public string getDescripcion()
        {
            if (_codigo != null && DESCRIPCIONES.TryGetValue(_codigo, out string descripcion))
            {
                return descripcion;
            }
            return _mensaje;
        }

        public override string ToString()
        {
            return _codigo;
        }
    }
}
