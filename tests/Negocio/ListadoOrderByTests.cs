using Common.src.Enum;
using Common.src.Model.Parametros;
using Negocio.src.Builder.ParametroSql;
using Xunit;

namespace Tests.Negocio
{
    public class ListadoOrderByTests
    {
        /// <summary>
        /// Ordering the SAT listing by transferred taxes sorts by the transferred-tax column, not by
        /// the withheld one.
        /// </summary>
        [Fact]
        public void ListadoSATOrdenaPorTrasladadosConSuColumna()
        {
            var builder = new ParametrosBusquedaSqlListadoSATBuilder(new ParametrosBusquedaSQL { TipoOrderByListados = TipoOrderByListados.TT_IMP_TRASLADADOS });

            Assert.Equal(" Order by sat.TotalTrasladado ", builder.OrderByListado);
        }
    }
}
