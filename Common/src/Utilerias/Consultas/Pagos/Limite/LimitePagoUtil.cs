/*
 * Applies Limit(take) and Offset(skip) to the payment query in place and returns it, so skip 0 and
 * take 50 yield the first 50 rows.
 */
using Common.src.Entidades.Pago;
using Common.src.Enum;
using SqlKata;

namespace Common.src.Utilerias.Consultas.Pagos.Limite
{
    public class LimitePagoUtil
    {
        public static Query limite(Query queryFactory, int skip, int take)
        {

            queryFactory.Limit(take).Offset(skip);

            return queryFactory;
        }
    }
}
