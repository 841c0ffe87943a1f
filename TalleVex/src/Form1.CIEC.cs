using System.Windows.Forms;
using TalleVex.src.Formularios.Generardor_Consultas;

namespace TalleVex
{
    /// <summary>
    /// The CIEC jobs of the main window: the companies registered with their CIEC, and the CIEC
    /// download that reads them.
    /// </summary>
    public partial class Form1
    {
        private Form empresasCIEC()
        {
            Form form = new FormEmpresasCIEC(_connection, _configuracion);
            // The companies registered there are offered in the listings' company lists once it closes.
            form.FormClosed += (sender, e) => empresas();
            return form;
        }

        private Form consultaCIEC()
        {
            return new FormConsultaCIEC(_connection, _configuracion);
        }
    }
}
