/*
 * Row type for CsvHelper in which each property binds to a column by its Index position, not by
 * header name, so files must keep columns 0 to 15 in this order.
 */
using System;

using CsvHelper;
using CsvHelper.Configuration;
using CsvHelper.Configuration.Attributes;

namespace Common.src.Entidades
{
    public class MetadataCSRV2
    {
        [Index(0)]
        public string UUID { get; set; }
        /// <summary>
        /// Dates stay raw strings here, so CsvHelper applies no date format and accepts any text in
        /// these columns.
        /// </summary>
        [Index(1)]
        public string FechaEmision { get; set; }
        [Index(2)]
        public string FechaCertificacion { get; set; }
        [Index(3)]
        public string RFCEmisor { get; set; }
        [Index(4)]
        public string RazonSocialEmisor { get; set; }
        [Index(5)]
        public string RFCReceptor { get; set; }
        [Index(6)]
        public string RazonSocialReceptor { get; set; }
        [Index(7)]
        public string PACCertificador { get; set; }
        [Index(8)]
        public string Status { get; set; }
        /// <summary>
        /// This is the only numeric column, and text in it that cannot be parsed as a Double makes
        /// CsvHelper fail the row.
        /// </summary>
        [Index(9)]
        public Double Total { get; set; }
        [Index(10)]
        public string Tipo { get; set; }
        [Index(11)]
        public string NombreXML { get; set; }
        [Index(12)]
        public string Movimiento { get; set; }
        [Index(13)]
        public string FechaCancelacion { get; set; }
        [Index(14)]
        public string TipoCFDI { get; set; }
        [Index(15)]
        public string TipoDescarga { get; set; }
    }
}
