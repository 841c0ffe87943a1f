/*
 * Sets the column list of a SqlKata query over withholding records by adding each listing column
 * through a chained Select call, and returns the same query object.
 */
using Common.src.Model.Configuraciones;
using SqlKata;

namespace Common.src.Utilerias.Consultas.Retencion.Select
{
    public class SelectRetencionUtil
    {
        /// <summary>
        /// Selects the listing columns of the withholding table Retencion; the certificate and the
        /// seal stay out of the listing.
        /// </summary>
        public static Query selectColumnasListado(Query queryFactory, Common.src.Entidades.Retencion retencion, Configuracion configuracion)
        {
            // Each Select appends to the projection, so the result columns come back in this
            // order, after any columns the caller selected earlier. The names are unqualified and
            // resolve against whatever table or alias the query's FROM supplies.
            queryFactory
                        .Select("UUID")
                        .Select("Version")
                        .Select("TipoDato")
                        .Select("Movimiento")
                        .Select("RFC_Emisor")
                        .Select("RazonSocialEmisor")
                        .Select("RFC_Receptor")
                        .Select("RazonSocialReceptor")
                        .Select("PacCertificador")
                        .Select("FechaEmision")
                        .Select("FechaCertificacion")
                        .Select("FechaCancelacion")
                        .Select("Tipo")
                        .Select("Serie")
                        .Select("Folio")
                        .Select("Estatus")
                        .Select("LugarExpedicion")
                        .Select("Subtotal")
                        .Select("Descuento")
                        .Select("Total")
                        .Select("MontoTotalOperacion")
                        .Select("MontoTotalGravado")
                        .Select("MontoTotalExento")
                        .Select("MontoTotalRetenido")
                        .Select("UtilidadBimestral")
                        .Select("ISRCorrespondiente")
                        .Select("TotalTrasladado")
                        .Select("CveRetenc")
                        .Select("DescRetenc")
                        .Select("Nacionalidad")
                        .Select("Curp")
                        .Select("MesIni")
                        .Select("MesFin")
                        .Select("Ejercicio")
                        .Select("IndexImagen")
                        .Select("Path")
                        .Select("URL")
                        .Select("FechaProcesado");
            // Returns the instance it was given, now mutated, so callers may ignore the result or
            // chain on it.
            return queryFactory;
        }
    }
}
