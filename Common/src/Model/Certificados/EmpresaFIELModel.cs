/*
 * Describes a company's certificate set: paths to the .cer, .key and .pfx files, a password and
 * identity fields. The parsed certificate and key details are held in the nested CerModel and
 * KeyModel.
 */
using System;

namespace Common.src.Model.Certificados
{
    public class EmpresaFIELModel
    {
        public String IdEmpresaFIEL { get; set; }
        public String NumeroCertificado { get; set; }
        public String PathCerFull { get; set; }
        public String PathKeyFull { get; set; }
        public String Password { get; set; }
        public String RazonSocial { get; set; }
        public String Credencial { get; set; }
        public String RFCEmpresa { get; set; }
        public KeyModel Key { get; set; }
        public CerModel Cer { get; set; }
        public string PathPxfFull { get; set; }
        public string RFC { get; set; }
    }
    /// <summary>
    /// Keeps the certificate's validity window from FechaInicio to FechaFinal, together with its
    /// folio, RFC and certificate number.
    /// </summary>
    public class CerModel
    {
        public DateTime FechaInicio { get; set; }
        public DateTime FechaFinal { get; set; }
        public string Folio { get; set; }
        public string RFC { get; set; }
        public string NumeroCertificado { get; set; }
        public string IdFirma { get; set; }
    }
    /// <summary>
    /// Keeps the key as PEM text with its password, plus the folio, certificate number and IdFirma,
    /// which also appear on CerModel.
    /// </summary>
    public class KeyModel
    {
        public string Pem { get; set; }
        public string Password { get; set; }
        public string Folio { get; set; }
        public string NumeroCertificado { get; set; }
        public string IdFirma { get; set; }
    }
}
