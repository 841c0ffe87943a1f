using Common.src.Model.Catalogos;
using Common.src.Model.Configuraciones;
using Negocio.src.Contratos.Catalogos;
using Negocio.src.Servicio.CatalogoService;
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace TalleVex.src.Formularios.Catalogos
{
    /// <summary>
    /// Adds the logo of a company, or replaces it when the RFC is given: the chosen image is copied
    /// into the logos folder of the settings under the company's RFC and saved through the logo
    /// service, which adds or updates by RFC.
    /// </summary>
    public class FormAddLogo : Form
    {
        private readonly Configuracion _configuracion;
        private readonly ILogoService _logoService;
        private readonly DateTime _fechaCreacion;
        private readonly TextBox txtRFC;
        private readonly TextBox txtImagen;
        private readonly PictureBox pbLogo;

        public FormAddLogo(IDbConnection connection, Configuracion configuracion, string rfcEmpresa, string path, string fechaCreacion, ILogoService logoService)
        {
            _configuracion = configuracion;
            _logoService = logoService ?? new LogoService(connection, configuracion);
            _fechaCreacion = DateTime.TryParse(fechaCreacion, out DateTime fecha) ? fecha : DateTime.Now;
            txtRFC = new TextBox { Text = rfcEmpresa ?? "", ReadOnly = rfcEmpresa != null, CharacterCasing = CharacterCasing.Upper, Location = new Point(12, 30), Width = 200 };
            txtImagen = new TextBox { Text = path ?? "", ReadOnly = true, Location = new Point(12, 78), Width = 260 };
            Button examinar = new Button { Text = "...", Location = new Point(278, 77), Width = 34 };
            pbLogo = new PictureBox { Location = new Point(12, 108), Size = new Size(80, 80), SizeMode = PictureBoxSizeMode.Zoom, BorderStyle = BorderStyle.FixedSingle };
            Button guardar = new Button { Text = "Guardar", Location = new Point(156, 196) };
            Button cancelar = new Button { Text = "Cancelar", Location = new Point(237, 196), DialogResult = DialogResult.Cancel };
            examinar.Click += (sender, e) => elegirImagen();
            guardar.Click += (sender, e) => guardarLogo();
            Controls.AddRange(new Control[] {
                new Label { Text = "RFC de la empresa", Location = new Point(12, 10), AutoSize = true }, txtRFC,
                new Label { Text = "Imagen", Location = new Point(12, 58), AutoSize = true }, txtImagen, examinar, pbLogo, guardar, cancelar });
            AcceptButton = guardar;
            CancelButton = cancelar;
            Text = "Logo";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(326, 232);
            mostrar(path);
        }

        private void elegirImagen()
        {
            using (OpenFileDialog dialogo = new OpenFileDialog { Filter = "Imágenes|*.png;*.jpg;*.jpeg;*.bmp;*.gif" })
            {
                if (dialogo.ShowDialog(this) == DialogResult.OK)
                {
                    txtImagen.Text = dialogo.FileName;
                    mostrar(dialogo.FileName);
                }
            }
        }

        private void mostrar(string path)
        {
            if (!string.IsNullOrEmpty(path) && File.Exists(path))
            {
                try
                {
                    using (Image imagen = Image.FromFile(path))
                    {
                        pbLogo.Image = new Bitmap(imagen);
                    }
                }
                catch (Exception ex)
                {
                    txtImagen.Text = "";
                    MessageBox.Show("El archivo no es una imagen | Mensaje: " + ex.Message);
                }
            }
        }

        private void guardarLogo()
        {
            string rfc = txtRFC.Text.Trim();
            string origen = txtImagen.Text;
            if (rfc.Length == 0 || !File.Exists(origen))
            {
                MessageBox.Show("Indique el RFC de la empresa y la imagen del logo.");
                return;
            }
            string destino = Path.Combine(_configuracion.Storage.PathLogos, rfc + Path.GetExtension(origen));
            if (!string.Equals(Path.GetFullPath(origen), Path.GetFullPath(destino), StringComparison.OrdinalIgnoreCase))
            {
                pbLogo.Image?.Dispose();
                pbLogo.Image = null;
                File.Copy(origen, destino, true);
            }
            _logoService.add(new LogoModel
            {
                RFCEmpresa = rfc,
                NombreLogo = Path.GetFileName(destino),
                FechaCreacion = _fechaCreacion,
                FechaActualizacion = DateTime.Now,
                PathFullAppData = destino,
                PathFullOrigenIcon = origen,
            });
            DialogResult = DialogResult.OK;
        }
    }
}
