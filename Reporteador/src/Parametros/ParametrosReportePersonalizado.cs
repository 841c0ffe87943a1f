/*
 * Carries the column choices and import/export flags for a custom report. The add methods set one
 * member and return the same instance, so calls chain, as in new
 * ParametrosReportePersonalizado().addIsImportar(true).addIsExportar(false). Both flags start
 * false.
 */
using Common.src.Model;
using System.Collections.Generic;

namespace Reporteador.src.Parametros
{
    public class ParametrosReportePersonalizado
    {

        public List<string> ListaColumnasTodasSeleccionadas = new List<string>();
        public List<string> ListaColumnasComprobanteSeleccionadas = new List<string>();
        public List<string> ListaColumnasImportadas = new List<string>();
        public bool IsImportar;
        public bool IsExportar;

        public ParametrosReportePersonalizado addIsExportar(bool isExportar)
        {
            this.IsExportar = isExportar;
            return this;
        }

        /// <summary>
        /// Stores the caller's list reference rather than copying it, so later changes to that list
        /// show through here, and passing null leaves the field null.
        /// </summary>
        public ParametrosReportePersonalizado addListaColumnasImportadas(List<string> columnasImportadas)
        {
            this.ListaColumnasImportadas = columnasImportadas;
            return this;
        }

        public ParametrosReportePersonalizado addIsImportar(bool isImportar)
        {
            this.IsImportar = isImportar;
            return this;
        }

    }
}
