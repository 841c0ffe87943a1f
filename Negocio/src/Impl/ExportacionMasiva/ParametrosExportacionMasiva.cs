using System;
using System.Collections.Generic;
using Common.src.Model;
using Common.src.Model.Catalogos;
using Common.src.Model.Configuraciones;

namespace Negocio.src.Impl.ExportacionMasiva
{
    /// <summary>
    /// Datos de un comprobante para exportarlo: la carpeta base y los niveles de carpeta
    /// (Carpetas), los campos con que se arma el nombre (Nombres) y lo que lleva el PDF.
    /// </summary>
    public class ParametrosExportacionMasiva
    {
        public string[] Carpetas { get; set; }
        public string[] Nombres { get; set; }
        public string Path { get; set; }
        /// <summary>
        /// UUID del comprobante.
        /// </summary>
        public string Folio { get; set; }
        /// <summary>
        /// Folio interno (serie-folio) del comprobante.
        /// </summary>
        public string FolioComprobante { get; set; }
        public string RFCEmisor { get; set; }
        public string RFCReceptor { get; set; }
        public string RazonSocialEmisor { get; set; }
        public string RazonSocialReceptor { get; set; }
        public string Serie { get; set; }
        public string Tipo { get; set; }
        public string Verion { get; set; }
        public DateTime Fecha { get; set; }
        public string Status { get; set; }
        public string Movimiento { get; set; }
        public string MetodoPago { get; set; }
        public Configuracion Configuracion { get; set; }
        public IEnumerable<LogoModel> LogoModels { get; set; }
        public IEnumerable<EmpresaModel> Empresas { get; set; }
        public bool IsPDF { get; set; }
        public bool IsAutomatico { get; set; }
        public string FechaCancelacion { get; set; }
        public string Motivo { get; set; }
        public string UUIDSustitucion { get; set; }
    }
}
