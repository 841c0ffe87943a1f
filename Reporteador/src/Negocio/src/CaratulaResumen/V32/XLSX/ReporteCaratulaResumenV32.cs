/*
 * Keeps a workbook manager, either the one passed in or a new WorkBookManager when none is given,
 * and passes disposal on to it through Dispose.
 */
using System.Collections.Generic;
using Reporteador.src;

namespace Negocio.src.CaratulaResumen.V32.XLSX
{
    public class ReporteCaratulaResumenV32
    {

        private IReporteadorClosedXML _workbookManager;

        List<string> lista = new List<string>();

        public ReporteCaratulaResumenV32(IReporteadorClosedXML workBookManager=null)
        {

            _workbookManager = workBookManager   ?? new WorkBookManager();

        }

        private void creteHeaders()
        {

        }

        private void createBody()
        {

        }

        public void Dispose()
        {
            // A manager passed in by the caller is disposed here as well.
            _workbookManager.Dispose();
        }
    }
}
