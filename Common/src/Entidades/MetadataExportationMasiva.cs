/*
 * Defines one CSV row for CsvHelper. Each Index attribute fixes a property's zero-based column
 * position, from UUID at column 0 to UUIDSustitucion at column 13.
 */
using CsvHelper.Configuration.Attributes;

namespace Common.src.Entidades
{
public class MetadataExportationMasiva
{
        [Index( 0 )]
        public string UUID { get; set; }

        [Index( 1 )]
        public string FechaEmision { get; set; }

        [Index( 2 )]
        public string FechaCertificacion { get; set; }

        [Index( 3 )]
        public string RFCEmisor { get; set; }

        [Index( 4 )]
        public string RazonSocialEmisor { get; set; }

        [Index( 5 )]
        public string RFCReceptor { get; set; }

        [Index( 6 )]
        public string RazonSocialReceptor { get; set; }

        [Index( 7 )]
        public string PACCertificador { get; set; }
        /// <summary>
        /// Every column, including dates, Status and Total, is a string, so CsvHelper converts no
        /// dates or numbers and values pass through as text.
        /// </summary>
        [Index( 8 )]
        public string Status { get; set; }
        [Index( 9 )]
        public string Total { get; set; }
        [Index( 10 )]
        public string Tipo { get; set; }

        [Index( 11 )]
        public string FechaCancelacion { get; set; }

        [Index( 12 )]
        public string Motivo { get; set; }

        [Index( 13 )]
        public string UUIDSustitucion { get; set; }
}
}
