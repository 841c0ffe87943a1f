/*
 * Applies paging to a SqlKata query in place, returning up to take rows after skipping skip rows.
 */
using SqlKata;

namespace Common.src.Utilerias.Consultas.SAT.Limite
{
    public class LimiteSATUtil
    {
        public static Query limite(Query queryFactory, int skip, int take)
        {
            queryFactory.Limit(take).Offset(skip);
            return queryFactory;
        }
    }
}
