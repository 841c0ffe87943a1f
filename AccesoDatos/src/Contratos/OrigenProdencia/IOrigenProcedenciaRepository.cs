/*
 * Declares two bool-returning operations keyed by an origin string, which the contribuyentes and
 * comprobante-pago repositories both inherit.
 */
namespace AccesoDatos.src.Contratos.OrigenProdencia
{
    public interface IOrigenProcedenciaRepository
    {
        bool deleteByOrigenProcedencia(string origenProcedencia);
        bool updateByOrigenProcedencia(string origenProcedencia, string origenProcedenciaTodos);
    }
}
