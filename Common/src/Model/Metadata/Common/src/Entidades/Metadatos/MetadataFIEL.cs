namespace Common.src.Model.Metadata.Common.src.Entidades.Metadatos
{
    using CsvHelper.Configuration.Attributes;

    /// <summary>
    /// Metadata row read by column position. The Index values, not the declaration order, decide
    /// which column fills each property: column 0 is UUID, 1 is RFCEmisor, and so on up to 13.
    /// </summary>
    public class MetadataFIEL
    {
        /// <summary>
        /// Each Index must stay unique. If two properties share one, both read the same column.
        /// </summary>
        [Index(0)]
        public string UUID { get; set; }

        [Index(6)]
        public string FechaEmision { get; set; }

        [Index(7)]
        public string FechaCertificacion { get; set; }

        [Index(1)]
        public string RFCEmisor { get; set; }

        [Index(2)]
        public string RazonSocialEmisor { get; set; }

        [Index(3)]
        public string RFCReceptor { get; set; }

        [Index(4)]
        public string RazonSocialReceptor { get; set; }

        //el rfc del cible Certificador Proveedor
        //del Certificador o PAC se ve reflejado en el nodo
        //TimbreFiscalDigital y debe corresponder a una entidad autorizada para certificar CFDI conocida como PAC
        //(Proveedor Autorizado de Certificación).
        [Index(5)]
        public string PACCertificador { get; set; }

        /// <summary>
        /// Status comes from column 10, after Total at 8 and Tipo at 9, even though it is declared
        /// earlier.
        /// </summary>
        [Index(10)]
        public string Status { get; set; }

        /// <summary>
        /// Kept as text, so number parsing is left to whoever reads this.
        /// </summary>
        [Index(8)]
        public string Total { get; set; }

        [Index(9)]
        public string Tipo { get; set; }

        [Index(11)]
        public string FechaCancelacion { get; set; }

        /// <summary>
        /// Columns 12 and 13 come after FechaCancelacion. A file with only 12 columns has no value
        /// for these.
        /// </summary>
        [Index(12)]
        public string Motivo { get; set; }

        [Index(13)]
        public string UUIDSustitucion { get; set; }
    }
}
