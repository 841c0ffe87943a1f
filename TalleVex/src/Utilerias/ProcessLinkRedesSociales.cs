/*
 * Opens fixed web pages and a mail-composition link with whatever program the system associates
 * with them, by passing the string to Process.Start. Each static method stands alone and needs no
 * instance or prior call, and none returns a result. A launch failure does not propagate: it is
 * caught and shown in a message box that uses the same generic query-error prefix as
 * ConsultarImpl, followed by the exception text.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace TalleVex.src.Utilerias
{
    public class ProcessLinkRedesSociales
    {
        public static void processStartFacebookCS()
        {
            try
            {
                Process.Start("https://www.facebook.com/ExampleVendor/");
            }
            catch (Exception ex)
            {
                // Only the exception message is shown; unlike ProcessXML and ProcessPDF, nothing
                // is logged here.
                MessageBox.Show("Error en generar la consulta | Mensaje: " + ex.Message);
            }
        }
        public static void proccessStartHomeCS()
        {
            try
            {
                Process.Start("https://vendor.example/");
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error en generar la consulta | Mensaje: " + ex.Message);
            }
        }
        public static void proccessStartYoutubeCS()
        {
            try
            {
                Process.Start("https://www.youtube.com/watch?v=EXAMPLEVIDEO&feature=emb_logo");
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error en generar la consulta | Mensaje: " + ex.Message);
            }
        }
        public static void proccessStartSoporteCS()
        {
            try
            {
                Process.Start("https://vendor.example/soporte");
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error en generar la consulta | Mensaje: " + ex.Message);
            }
        }
        public static void proccessStartWhatsappCS()
        {
            try
            {
                Process.Start("https://vendor.example/whatsapp");
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error en generar la consulta | Mensaje: " + ex.Message);
            }
        }
        /// <summary>
        /// Opens the same target as proccessStartWhatsappCS; the two differ only in name.
        /// </summary>
        public static void proccessStartWhatsappRenovacionCS()
        {
            try
            {
                Process.Start("https://vendor.example/whatsapp");
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error en generar la consulta | Mensaje: " + ex.Message);
            }
        }
        public static void proccessStartVentasEmailCS()
        {
            try
            {
                // The subject in the mailto link is percent-encoded, so %20 becomes a space in the
                // mail client.
                Process.Start("mailto:ventas@vendor.example?Subject=Soporte%20BraviTix");
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error en generar la consulta | Mensaje: " + ex.Message);
            }
        }
    }
}
