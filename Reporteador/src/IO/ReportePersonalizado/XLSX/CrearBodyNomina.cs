/*
 * Holds the inputs for writing payroll rows into a workbook through the injected EPPlus manager.
 * The constructor copies the report builder, payroll items, column dictionary, selected column
 * lists, section flags and overtime list into fields. The report format type is read from the
 * builder, so the builder must not be null, or construction throws at that read.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;

using Common.src.Enum;
using Common.src.Model.Nomina._1_2; 

using OfficeOpenXml;
using OfficeOpenXml.Style;

using Reporteador.src.Parametros;
using Reporteador.src.Utils;

using Color = System.Drawing.Color;
using DataTable = System.Data.DataTable;

namespace Reporteador.src.IO.ReportePersonalizado.XLSX
{
    public partial class CrearBodyNomina
    {
        private readonly IReporteadorEPPlus _workbookManager;
        private List<HorasExtraModel> _horasExtra;
        /// <summary>
        /// The empty dictionary created here is replaced by the constructor argument, so a null
        /// argument leaves this field null.
        /// </summary>
        private Dictionary<int, string> DictListaColulumnas = new Dictionary<int, string>();
        public TipoFormatoReporte _TipoFormatoReporte;
        private IEnumerable<ParametrosReporteNomina> _body;
        public ParametrosReporteBuilder _bodyReporte;

        /// <summary>
        /// Excel custom format with four sections: positive, negative, zero and text. For example,
        /// -1234.5 shows as $ (1,234.50), and zero shows as a dash.
        /// </summary>
        private string NUMBER_FORMAT = "_(\"$\"* #,##0.00_);_(\"$\"* \\(#,##0.00\\);_(\"$\"* \"-\"??_);_(@_)";

        /// <summary>
        /// Starts at 2 for every new instance, and the constructor does not change it.
        /// </summary>
        private int fila = 2;
        /// <summary>
        /// These ten flags are copied unchanged from the constructor arguments with matching names.
        /// </summary>
        public bool _IsHorasExtra;
        public bool _IsAccionesTitulos;
        public bool _IsJubilacionPensionRetiro;
        public bool _IsSeparacionIndemnizacion;
        public bool _IsSubsidioAlEmpleo;
        public bool _IsPecepcion;
        public bool _IsDeduccion;
        public bool _IsOtrosPago;
        public bool _IsIncapacidad;
        public bool _IsCompensacionSaldosAFavor;
        /// <summary>
        /// Dark grey header color built from RGB 65, 71, 72.
        /// </summary>
        private readonly Color RGB_COLOR_HEADER = Color.FromArgb(65, 71, 72);
        public List<string> ListaColumnasTodasSeleccionadas = new List<string>();
        /// <summary>
        /// Never set by the constructor, so each instance starts with its own empty list here.
        /// </summary>
        public List<string> ListaColumnasTodasSeleccionadasFinal = new List<string>();
        public List<string> ListaColumnasComprobanteSeleccionadas = new List<string>();
        public List<string> ListaColumnasNominaSeleccionadas = new List<string>();

        public CrearBodyNomina(IReporteadorEPPlus workbookManager, ParametrosReporteBuilder bodyReporte, 
            IEnumerable<ParametrosReporteNomina> bodyNomina
            , Dictionary<int, string> dictListaColulumnas, List<string> listaColumnasNominaSeleccionadas, List<string> ListaColumnasTodasSeleccionadas,
            List<string> ListaColumnasComprobanteSeleccionadas, bool IsHorasExtra, bool IsAccionesTitulos, bool IsJubilacionPensionRetiro, 
            bool IsSeparacionIndemnizacion, bool IsSubsidioAlEmpleo, bool IsPecepcion, bool IsDeduccion, bool IsOtrosPago, 
            bool IsIncapacidad, bool IsCompensacionSaldosAFavor, List<HorasExtraModel> horasExtra)
        {
            _workbookManager = workbookManager;
            _bodyReporte = bodyReporte;
            _body = bodyNomina;
            _TipoFormatoReporte = _bodyReporte.TipoFormatoReporte;
            _IsHorasExtra = IsHorasExtra;
            _IsAccionesTitulos = IsAccionesTitulos;
            _IsJubilacionPensionRetiro = IsJubilacionPensionRetiro;
            _IsSeparacionIndemnizacion = IsSeparacionIndemnizacion;
            _IsSubsidioAlEmpleo = IsSubsidioAlEmpleo;
            _IsPecepcion = IsPecepcion;
            _IsDeduccion = IsDeduccion;
            _IsOtrosPago = IsOtrosPago;
            _IsIncapacidad = IsIncapacidad;
            _IsCompensacionSaldosAFavor = IsCompensacionSaldosAFavor;
            DictListaColulumnas = dictListaColulumnas;
            _horasExtra = horasExtra;
            // Stored by reference, like the dictionary; the final list field keeps its own
            // initial empty list.
            ListaColumnasNominaSeleccionadas = listaColumnasNominaSeleccionadas;
            // The this prefix is required because the parameter has the same name as the field;
            // without it, the parameter would be assigned to itself and the field would keep its
            // empty list.
            this.ListaColumnasTodasSeleccionadas = ListaColumnasTodasSeleccionadas;
            this.ListaColumnasComprobanteSeleccionadas = ListaColumnasComprobanteSeleccionadas;
        }
    }
}
