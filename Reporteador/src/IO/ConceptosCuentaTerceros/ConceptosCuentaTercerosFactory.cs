using Common.src.Constants;
using Common.src.Enum;
using Reporteador.src.IO.ConceptosCuentaTerceros.XLSX;
using System;


namespace Reporteador.src.IO.ConceptosCuentaTerceros
{
  /// <summary>
  /// A factory for creating ConceptosCuentaTercerosFactory objects.
  /// </summary>
  public class ConceptosCuentaTercerosFactory : IReporteadorFactory
  {
    /// <summary>
    /// Builds the specified parametros.
    /// </summary>
    /// <param name="parametros">The parametros.</param>
    /// <returns></returns>
    /// <exception cref="System.Exception">Tipo de versión no encontrada</exception>
    public IReporter build(ParametrosReportes parametros)
    {
      IReporter reporteFactory = null;
      switch (parametros.TipoFormato)
      {
        case TipoFormatoReporte.XLSX:
          // Choosing the report by schema version is left to the XLSX factory, which throws for a
          // version it does not know.
          reporteFactory = new ReporteConceptosCuentaTercerosXLSXFactory(parametros.TipoVersion).build(); 
          break;

        default:
          // Only XLSX is handled, so every other format ends here with an exception before the
          // schema version is looked at.
          throw new Exception("Tipo de versión no encontrada");
      }

      return reporteFactory;
    }
  }
}
