using System.Drawing;
using System.Windows.Forms;

namespace TalleVex.src.Formularios.View
{
    /// <summary>
    /// Dims the owner window with a translucent layer and shows the given dialog modally over it;
    /// the layer closes when the dialog does, and the caller then reads the dialog's result.
    /// </summary>
    public class transparentBg : Form
    {
        public transparentBg(Form owner, Form dialogo, bool centrarEnVentana = false)
        {
            FormBorderStyle = FormBorderStyle.None;
            BackColor = Color.Black;
            Opacity = 0.5;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Bounds = owner.RectangleToScreen(owner.ClientRectangle);
            Show(owner);

            dialogo.StartPosition = centrarEnVentana ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen;
            dialogo.ShowDialog(this);

            Close();
            owner.Activate();
        }
    }
}
