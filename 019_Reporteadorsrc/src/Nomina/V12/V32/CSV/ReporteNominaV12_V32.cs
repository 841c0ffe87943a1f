using Common.src.DTO.Nomina.Reporte;
using Common.src.DTO.Nomina.Salida;
using Common.src.Utils.Error;
using Excepciones.BLExceptions.NominaExceptions.XMLsExceptions;
using Aspose.Cells;
using ControlPagosReporteador.Negocio.Nomina.Salida;
using ControlPagosReporteador.Negocio.Utils.Error;
using GEN_Excepciones.src.BaseExcepcion;
using Reporteador.src.IO.Archives;
using Reporteador.src.IO.Nomina.Structs.Salidas.Common;
using Reporteador.src.Nomina.Reportes.Utils;
using Reporteador.src.Parametros;
using Reporteador.src.IO.Nomina.Xml.Nominav1._2;
using Reporteador.src.IO.Nomina.V1._2.Structs.Salida;

namespace Reporteador.src.Nomina.V12.V32.CSV
{
    public partial class ReporteNominaV12_V32 : IReporteNomina
    {
    }
}
