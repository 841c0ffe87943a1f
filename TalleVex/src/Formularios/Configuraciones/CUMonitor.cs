/*
 * Edits the folder-monitoring settings held in the shared configuration object. On load,
 * cargarCarpetas fills the two folder lists from comma-joined strings and sets the base path, then
 * loadConfiguracion sets the check boxes, enables the matching groups and writes the saved paths
 * into the text boxes, replacing what cargarCarpetas put in txtPath. The four arrow buttons
 * reorder folders and then call CargarRutaBase, which rebuilds the export path from pathBase plus
 * the folders in use. GetMonitor builds a Monitor from the check boxes and passes it to guardar,
 * which adds the lists and paths.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Negocio;
using static System.Windows.Forms.VisualStyles.VisualStyleElement;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.Window;

namespace TalleVex.src.Formularios.Configuraciones
{
    public partial class CUMonitor : UserControl
    {
        /// <summary>
        /// Set only by the monitoring-folder dialog; GetMonitor copies it when non-blank, but
        /// guardar then sets rutaCarpeta from txtPath.Text.
        /// </summary>
        string rutaPathMonitor="";
        /// <summary>
        /// Export folder picked in button3_Click; cargarCarpetas copies it into txtPath, where it
        /// is empty on first load.
        /// </summary>
        string rutaPath = "";
        /// <summary>
        /// Root of the export path that CargarRutaBase prefixes to the folders in use; null until
        /// cargarCarpetas or button3_Click assigns it.
        /// </summary>
        string pathBase;
        /// <summary>
        /// Read by both load methods; button3_Click writes ExportacionMasiva.PathBase back into
        /// this object.
        /// </summary>
        Configuracion configuracion = Startup.Configuracion;

        public CUMonitor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns true when an Allow rule on the directory names one of the current Windows
        /// identity's groups and grants every bit of AccessRight. An empty path, or any exception
        /// while reading the ACL, gives false.
        /// </summary>
        public static bool DirectoryHasPermission(string DirectoryPath, System.Security.AccessControl.FileSystemRights AccessRight)
        {
            if (string.IsNullOrEmpty(DirectoryPath)) return false;

            try
            {
                // Explicit and inherited rules are both returned, with identities as SIDs so they
                // can be compared with the SIDs in Usuario.Groups.
                var rules = Directory.GetAccessControl(DirectoryPath).GetAccessRules(true, true, typeof(System.Security.Principal.SecurityIdentifier));
                System.Security.Principal.WindowsIdentity Usuario = System.Security.Principal.WindowsIdentity.GetCurrent();

                foreach (System.Security.AccessControl.FileSystemAccessRule Regla in rules)
                {
                    if (Usuario.Groups.Contains(Regla.IdentityReference))
                    {
                        // Mask test: every requested bit must be present; asking for FullControl
                        // against a rule granting Modify fails because Modify lacks some
                        // FullControl bits.
                        if ((AccessRight & Regla.FileSystemRights) == AccessRight)
                        {
                            if (Regla.AccessControlType == System.Security.AccessControl.AccessControlType.Allow) return true;
                        }
                    }
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Flags are stored as the strings "true"/"false", the same values loadConfiguracion
        /// compares against.
        /// </summary>
        public Common.src.Model.Configuraciones.Monitor GetMonitor()
        {
            Common.src.Model.Configuraciones.Monitor newMonitor = new Common.src.Model.Configuraciones.Monitor();

            if (cbMonitor.Checked == true)
            {
                newMonitor.IsMonitorear = "true";
            }
            else
            {
                newMonitor.IsMonitorear = "false";
            }

            if (!(String.IsNullOrWhiteSpace(rutaPathMonitor)))
            {
                newMonitor.rutaCarpeta = rutaPathMonitor;
            }

            if (rbPdf.Checked == true)
            {
                newMonitor.IsPDF = "true";
            }
            else
            {
                newMonitor.IsPDF = "false";
            }

            if (cbActivarExportar.Checked == true)
            {
                newMonitor.IsExportacion = "true";
            }
            else
            {
                newMonitor.IsExportacion = "false";
            }

            guardar(newMonitor);
            return newMonitor;
        }

        /// <summary>
        /// Concatenates pathBase and each used folder with backslashes in list order: pathBase
        /// "D:\Exp" with used ["Anio","Mes"] gives "D:\Exp\Anio\Mes". A null pathBase leaves the
        /// text empty, so the result starts with a backslash.
        /// </summary>
        private void CargarRutaBase()
        {
            try
            {
                textPathExportar.Text = pathBase;

                foreach (var item in ListBoxCarpetasUsadas.Items)
                {
                    textPathExportar.Text += @"\" + item;
                }
            }
            catch(Exception)
            {
                // Rethrows; the arrow-button handlers catch and log it, button3_Click does not.
                throw;
            }

        }

        /// <summary>
        /// Checking enables the folder group, the outer group and the export check box; gbPDF,
        /// gbOrganizar and groupBox2 are left to checkBox1_CheckedChanged. Unchecking disables all
        /// of them.
        /// </summary>
        private void cbMonitor_CheckedChanged(object sender, EventArgs e)
        {
            if (cbMonitor.Checked)
            {
                gbCarpeta.Enabled = true;
                gbExportar.Enabled = true;
                groupBox1.Enabled = true;
                cbActivarExportar.Enabled = true;
            }
            else
            {
                gbCarpeta.Enabled = false;
                gbPDF.Enabled = false;
                gbOrganizar.Enabled = false;
                cbActivarExportar.Enabled = false;
                gbExportar.Enabled = false;
                groupBox1.Enabled = false;
                groupBox2.Enabled = false;
            }
        }

        /// <summary>
        /// txtPath is disabled, so this dialog is its only input.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                rutaPathMonitor = dialog.SelectedPath.ToString();
                txtPath.Text = rutaPathMonitor;
                DirectoryHasPermission(rutaPathMonitor, System.Security.AccessControl.FileSystemRights.FullControl);
            }
        }

        /// <summary>
        /// Order matters: loadConfiguracion runs second and overwrites txtPath and textPathExportar
        /// with the saved Monitor values.
        /// </summary>
        private void CUMonitor_Load(object sender, EventArgs e)
        {
            cargarCarpetas();

            loadConfiguracion();
        }

        /// <summary>
        /// A null configuracion leaves the designer defaults. Setting cbMonitor.Checked raises its
        /// CheckedChanged handler when the value changes, and the explicit Enabled assignments here
        /// then apply on top. The export flag alone decides the nested groups; both paths load
        /// whatever the flags are.
        /// </summary>
        public void loadConfiguracion()
        {
            if (configuracion != null)
            {
                if (configuracion.Monitor.IsMonitorear == "true")
                {
                    cbMonitor.Checked = true;
                    gbCarpeta.Enabled = true;
                    cbActivarExportar.Enabled = true;
                    groupBox1.Enabled = true;

                    if (configuracion.Monitor.IsExportacion == "true")
                    {
                        gbExportar.Enabled = true;
                        gbOrganizar.Enabled = true;
                        gbPDF.Enabled = true;
                        groupBox2.Enabled = true;

                        cbActivarExportar.Checked = true;
                    }
                    else
                    {
                        gbExportar.Enabled = false;
                        gbOrganizar.Enabled = false;
                        gbPDF.Enabled = false;
                        groupBox2.Enabled = false;

                        cbActivarExportar.Checked = false;
                    }

                    if (configuracion.Monitor.IsPDF == "true")
                    {
                        rbPdf.Checked = true;
                    }
                    else
                    {
                        rbPdf.Checked = false;
                    }
                }
                else
                {
                    cbMonitor.Checked = false;
                    gbCarpeta.Enabled = false;
                    gbPDF.Enabled = false;
                    gbOrganizar.Enabled = false;
                    cbActivarExportar.Enabled = false;
                    groupBox2.Enabled = false;
                }

                txtPath.Text = configuracion.Monitor.rutaCarpeta;
                textPathExportar.Text = configuracion.Monitor.PathFull;
            }
        }

        private void gbPDF_Enter(object sender, EventArgs e)
        {

        }

        private void txtPath_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Appends the selected unused folder to the end of the used list. With no selection only
        /// the path is rebuilt; errors are logged, not shown.
        /// </summary>
        private void ButtonDerecha_Click(object sender, EventArgs e)
        {
            try
            {
                if (ListBoxCarpetasNoUsadas.SelectedIndex >= 0)
                {
                    ListBoxCarpetasUsadas.Items.Add(ListBoxCarpetasNoUsadas.SelectedItem);
                    ListBoxCarpetasNoUsadas.Items.Remove(ListBoxCarpetasNoUsadas.SelectedItem);
                }

                CargarRutaBase();
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en la exportacion de lado derecho. " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Mirror of ButtonDerecha_Click: the selected used folder goes to the end of the unused
        /// list.
        /// </summary>
        private void ButtonIzquierda_Click(object sender, EventArgs e)
        {
            try
            {
            
                    if (ListBoxCarpetasUsadas.SelectedIndex >= 0)
                    {
                        ListBoxCarpetasNoUsadas.Items.Add(ListBoxCarpetasUsadas.SelectedItem);
                        ListBoxCarpetasUsadas.Items.Remove(ListBoxCarpetasUsadas.SelectedItem);
                    }
                    
                CargarRutaBase();
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en la exportacion de lado izquierdo. " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Swaps the selection with the item above: [A,B,C] with index 2 selected becomes [A,C,B,C]
        /// after the insert, the old C now sits at posicion+1 and is removed, giving [A,C,B] with
        /// index 1 selected. Index 0 or no selection changes nothing.
        /// </summary>
        private void ButtonArriba_Click(object sender, EventArgs e)
        {

            try
            {
                int posicion = ListBoxCarpetasUsadas.SelectedIndex;
                if (ListBoxCarpetasUsadas.SelectedIndex > 0)
                {
                    ListBoxCarpetasUsadas.Items.Insert(posicion - 1, ListBoxCarpetasUsadas.Items[posicion]);
                    ListBoxCarpetasUsadas.Items.RemoveAt(posicion + 1);
                    ListBoxCarpetasUsadas.SelectedIndex = posicion - 1;
                }

                CargarRutaBase();
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en la exportacion hacía arriba" + ex.Message, TipoLog.LOG_INFO);
            }

        }

        /// <summary>
        /// [A,B,C] with index 0 selected: inserting A at 2 gives [A,B,A,C], removing index 0 gives
        /// [B,A,C], and index 1 is selected. The last item or no selection is skipped.
        /// </summary>
        private void ButtonDown_Click(object sender, EventArgs e)
        {
            try
            {
                int posicion = ListBoxCarpetasUsadas.SelectedIndex;

                if (posicion < ListBoxCarpetasUsadas.Items.Count - 1 & posicion != -1)
                {
                    ListBoxCarpetasUsadas.Items.Insert(posicion + 2, ListBoxCarpetasUsadas.Items[posicion]);
                    ListBoxCarpetasUsadas.Items.RemoveAt(posicion);
                    ListBoxCarpetasUsadas.SelectedIndex = posicion + 1;
                }

                CargarRutaBase();
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en la exportacion hacía abajo" + ex.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// A null string leaves its list empty; guardar writes null for an empty list, so an
        /// emptied list reloads empty. Folder names containing commas would split into separate
        /// entries.
        /// </summary>
        private void cargarCarpetas()
        {
            string arregloNo = configuracion.Monitor.CarpetasNoUsadas;

            string arregloUsadas = configuracion.Monitor.CarpetasUsadas;
            ListBoxCarpetasNoUsadas.Items.Clear();
            ListBoxCarpetasUsadas.Items.Clear();
            if (arregloNo != null)
            {
                string[] arreglo = arregloNo.Split(',');
                foreach (string item in arreglo)
                {
                    ListBoxCarpetasNoUsadas.Items.Add(item);
                }
            }

            if (arregloUsadas != null)
            {
                string[] arreglo = arregloUsadas.Split(',');
                foreach (string item in arreglo)
                {
                    ListBoxCarpetasUsadas.Items.Add(item);
                }
            }
            // pathBase is taken from ExportacionMasiva only when its PathFull is set. txtPath ends
            // up as pathBase when PathBase is non-null, otherwise rutaPath.
            if (configuracion.ExportacionMasiva.PathFull != null)
            {
                pathBase = configuracion.ExportacionMasiva.PathBase;
                txtPath.Text = rutaPath;
            }
            if (configuracion.ExportacionMasiva.PathBase != null)
            {
                txtPath.Text = pathBase;
            }
        }

        /// <summary>
        /// Toggles the four export-related groups together, matching the branches in
        /// loadConfiguracion.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            if (cbActivarExportar.Checked)
            {
                gbExportar.Enabled = true;
                gbOrganizar.Enabled = true;
                gbPDF.Enabled = true;
                groupBox2.Enabled= true;
            }
            else
            {
                gbExportar.Enabled = false;
                gbOrganizar.Enabled = false;
                gbPDF.Enabled = false;
                groupBox2.Enabled = false;
            }
        }

        /// <summary>
        /// rutaPath and pathBase both get the chosen folder, and PathBase is written to the
        /// configuration. CargarRutaBase runs even when the dialog is cancelled, so the text set
        /// just below is replaced by the base plus the used folders.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                rutaPath = dialog.SelectedPath.ToString();
                pathBase = dialog.SelectedPath.ToString();
                textPathExportar.Text = rutaPath;
                DirectoryHasPermission(rutaPath, System.Security.AccessControl.FileSystemRights.FullControl);
                configuracion.ExportacionMasiva.PathBase = pathBase;
            }

            CargarRutaBase();
        }

        /// <summary>
        /// Joins each list with commas, using the counters to skip the separator before the first
        /// item: [A,B] gives "A,B", and an empty list gives null. The text boxes and pathBase are
        /// copied as they stand.
        /// </summary>
        public void guardar(Common.src.Model.Configuraciones.Monitor monitor)
        {
            string carpetasNoUsadas = null;
            string carpetasUsadas = null;
            int i = 1;
            int j = 1;
            foreach (var item in ListBoxCarpetasNoUsadas.Items)
            {

                if (i == 1)
                {
                    carpetasNoUsadas = item.ToString();
                }
                else
                {
                    carpetasNoUsadas = carpetasNoUsadas + "," + item.ToString();
                }
                i++;
            }

            foreach (var item in ListBoxCarpetasUsadas.Items)
            {

                if (j == 1)
                {
                    carpetasUsadas = item.ToString();
                }
                else
                {
                    carpetasUsadas = carpetasUsadas + "," + item.ToString();
                }
                j++;
            }
            monitor.CarpetasNoUsadas = carpetasNoUsadas;
            monitor.CarpetasUsadas = carpetasUsadas;
            monitor.rutaCarpeta = txtPath.Text;
            monitor.PathFull = textPathExportar.Text;
            monitor.PathBase = pathBase;
        }
    }
}
