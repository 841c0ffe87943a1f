using Common.src.Model.Pago;
using Negocio;
using Negocio.src.Servicio.CFDI.PagoService;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace TalleVex.src.Formularios.Folio
{
    /// <summary>
    /// Lists the fiscal folios (UUIDs) of the related documents that were not found, all checked,
    /// so the user picks which ones to download by folio. Aceptar leaves the checked folios in
    /// listaFolios and OK in _dialogResult.
    /// </summary>
    public class FormFoliosRelacionados : Form
    {
        public DialogResult _dialogResult = DialogResult.Cancel;
        public List<string> listaFolios;

        private readonly CheckedListBox clbFolios;

        public FormFoliosRelacionados(IDbConnection connection)
        {
            clbFolios = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
            Button aceptar = new Button { Text = "Aceptar", Dock = DockStyle.Bottom };
            aceptar.Click += (sender, e) => aceptarFolios();
            Controls.Add(clbFolios);
            Controls.Add(new Label { Text = "Folios fiscales relacionados no encontrados", Dock = DockStyle.Top, Height = 28, TextAlign = ContentAlignment.MiddleLeft });
            Controls.Add(aceptar);
            Text = "Folios relacionados";
            StartPosition = FormStartPosition.CenterScreen;
            Size = new Size(420, 380);

            foreach (ComprobantesNoRelacionadoModel comprobante in new ComprobantesNoRelacionadosService(connection, Startup.Configuracion).getAll())
            {
                clbFolios.Items.Add(comprobante.UUID, true);
            }
        }

        private void aceptarFolios()
        {
            listaFolios = new List<string>();
            foreach (object folio in clbFolios.CheckedItems)
                listaFolios.Add(folio.ToString());
            _dialogResult = DialogResult.OK;
            Close();
        }
    }
}
