/*
 * Pages a SqlKata query in place with Limit(take) and Offset(skip) and returns it, so skip 20 and
 * take 10 yield rows 21 to 30.
 */
using Common.src.Entidades;
using Common.src.Enum;
using SqlKata;

namespace Common.src.Utilerias.Consultas.Local.Limite
{
    public class LimiteLocalUtil
    {
        public static Query limite(Query queryFactory, int skip, int take)
        {

            queryFactory.Limit(take).Offset(skip);

            return queryFactory;
        }
    }
}
