using Common.src.Enum;

using System;

namespace Reporteador.src.IO.ConceptosCuentaTerceros.XLSX
{
  /// <summary>
  /// A factory for creating ReporteCuentaTerceroXLSXFactory objects.
  /// </summary>
  public class ReporteConceptosCuentaTercerosXLSXFactory
  {
    /// <summary>
    /// The version
    /// </summary>
    private readonly TipoVersion version;

    /// <summary>
    /// Initializes a new instance of the <see cref="ReporteConceptosCuentaTercerosXLSXFactory"/> class.
    /// </summary>
    /// <param name="version">The version.</param>
    public ReporteConceptosCuentaTercerosXLSXFactory(TipoVersion version)
    {
      this.version = version;
    }

    /// <summary>
    /// Builds this instance.
    /// </summary>
    /// <returns></returns>
    /// <exception cref="System.Exception">Tipo de versión no encontrada</exception>
    public IReporter build()
    {
      IReporter reporteFactory = null;

      // The version was fixed in the constructor, so repeated build calls pick the same report
      // type but give a new instance each time.
      switch (version)
      {
        case TipoVersion.TRES_TRES:
          reporteFactory = new ReporteConceptosCuentaTerceroV33(null);
          break;

        case TipoVersion.CUATRO_CERO:
          reporteFactory = new ReporteConceptosCuentaTerceroV40(null);
          break;

        case TipoVersion.AMBOS:
          reporteFactory = new ReporteConceptosCuentaTerceroTodos(null);
          break;
        default:
          throw new Exception("Tipo de versión no encontrada");
      }

      return reporteFactory;
    }
  }
}
