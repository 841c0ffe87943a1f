/*
 * Each constant holds the bare column name, equal to its own identifier, with no table prefix;
 * AliasTabla's convertAlias methods qualify it for a given listing table. Because they are const,
 * the values are copied into calling code at compile time, so changing one requires callers in
 * other assemblies to be rebuilt.
 */
namespace Common.src.Utilerias.Consultas.BusquedaAlias
{
    /// <summary>
    /// Column names of the listing tables used in searches, ordering and selects.
    /// </summary>
    public class BuscarUtil
    {
        /// <summary>
        /// Listed in ordinal (case-sensitive) order, which is why UUID comes before UsoCFDI.
        /// </summary>
        public const string CondicionesPago = "CondicionesPago";
        public const string Descripcion = "Descripcion";
        public const string DescripcionValidez = "DescripcionValidez";
        public const string Descuento = "Descuento";
        public const string Fecha = "Fecha";
        public const string FechaProcesado = "FechaProcesado";
        public const string Folio = "Folio";
        public const string FormaPago = "FormaPago";
        public const string IndexImagen = "IndexImagen";
        public const string IsBlackList = "IsBlackList";
        public const string IsCFDI_Relacionado = "IsCFDI_Relacionado";
        public const string IsPagos = "IsPagos";
        public const string LugarExpedicion = "LugarExpedicion";
        public const string MetodoPago = "MetodoPago";
        public const string Moneda = "Moneda";
        public const string Movimiento = "Movimiento";
        public const string NumeroCFDI_Relacionados = "NumeroCFDI_Relacionados";
        public const string NumeroDocumentoRelacionado = "NumeroDocumentoRelacionado";
        public const string NumeroPagoRelacionado = "NumeroPagoRelacionado";
        public const string OrigenProcedencia = "OrigenProcedencia";
        public const string PathFull = "PathFull";
        /// <summary>
        /// The matching RFC columns, RFC_Emisor and RFC_Receptor, have no constant here;
        /// BusquedaTodosUtil writes them as string literals.
        /// </summary>
        public const string RazonSocialEmisor = "RazonSocialEmisor";
        public const string RazonSocialReceptor = "RazonSocialReceptor";
        public const string Serie = "Serie";
        public const string Status = "Status";
        public const string SubTotal = "SubTotal";
        public const string TipoCambio = "TipoCambio";
        public const string TipoComprobante = "TipoComprobante";
        public const string TipoComprobantePago = "TipoComprobantePago";
        public const string TipoValidez = "TipoValidez";
        public const string Total = "Total";
        public const string TotalRetenidos = "TotalRetenidos";
        public const string TotalTrasladado = "TotalTrasladado";
        public const string UUID = "UUID";
        public const string UsoCFDI = "UsoCFDI";
        public const string Version = "Version";
    }
}
