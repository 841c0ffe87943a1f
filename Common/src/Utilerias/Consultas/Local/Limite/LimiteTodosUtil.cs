/*
 * Pages a SqlKata query in place, returning up to take rows after skipping skip.
 */
using SqlKata;

namespace Common.src.Utilerias.Consultas.Local.Limite
{
    public class LimiteTodosUtil
    {
        public static Query limite(Query queryFactory, int skip, int take) {
            queryFactory.Limit(take).Offset(skip);

            return queryFactory;
        }
    }
}
