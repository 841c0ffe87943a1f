using Negocio;
using System.Drawing;
using System.Windows.Forms;

namespace TalleVex.src.Formularios.Reporteador
{
    /// <summary>
    /// Report options of the payments reception screen: folder (the payments report folder of the
    /// settings), format, and which payment sheets go into the payment-receipts workbook.
    /// </summary>
    public class FormsReporteadorPago : Form
    {
        private readonly OpcionesReporte _opciones;
        private readonly CheckBox cbPago;
        private readonly CheckBox cbDocumentoRelacionado;
        private readonly CheckBox cbTotales;

        public FormsReporteadorPago(Form formPagos)
        {
            // Owner makes CenterParent centre the dialog over the payments window.
            Owner = formPagos;
            // alto 30 opens a row at y 92, between the format buttons (y 64) and Generar/Cancelar
            // (y 126), for the three sheet boxes.
            _opciones = new OpcionesReporte(this, Startup.Configuracion?.Reporte?.PathReportePagos, 30);
            // All three sheets start checked. Each box is passed to the builder as its own flag.
            cbPago = new CheckBox { Text = "Pago", Checked = true, Location = new Point(12, 92), AutoSize = true };
            cbDocumentoRelacionado = new CheckBox { Text = "Documento relacionado", Checked = true, Location = new Point(80, 92), AutoSize = true };
            cbTotales = new CheckBox { Text = "Totales", Checked = true, Location = new Point(240, 92), AutoSize = true };
            Controls.AddRange(new Control[] { cbPago, cbDocumentoRelacionado, cbTotales });
            Text = "Reporte de pagos";
        }

        public global::Reporteador.src.ParametrosBuilder getParametrosReporte()
        {
            return new global::Reporteador.src.ParametrosBuilder()
                .addTipoReportes(Common.src.Enum.TipoReportes.RecepcionPagos)
                .addTipoFormato(_opciones.TipoFormato)
                .addPath(_opciones.Path)
                .addIsPagosPago(cbPago.Checked)
                .addIsPagosPagoDocumentoRelacionado(cbDocumentoRelacionado.Checked)
                .addIsPagosTotales(cbTotales.Checked);
        }
    }
}
