/*
 * Checks that the notification window's icon and the images named in the designer resources load
 * from the embedded resources of the window's assembly.
 */
using System.Resources;
using TalleVex.src.Formularios.Notificacion;
using Xunit;

namespace Tests.TalleVex
{
    /// <summary>Desktop windows under Xvfb: the art they read is embedded under the names they ask for.</summary>
    [Collection("Pantalla")]
    public class FormulariosTests
    {
        [Fact]
        public void FormReadsItsIconThroughItsResourceManager()
        {
            using (var form = new FormNotificacionConsulta("mensaje"))
            {
                Assert.NotNull(form.Icon);
            }
        }

        [Fact]
        public void DesignerResourcesHoldTheImagesTheCodeNames()
        {
            // The resource set is looked up by its full name inside the assembly that holds
            // FormNotificacionConsulta.
            var manager = new ResourceManager("CSReporter.Properties.Resources", typeof(FormNotificacionConsulta).Assembly);
            // A name missing from the resource set makes GetObject return null, which fails these
            // asserts.
            Assert.NotNull(manager.GetObject("TalleVex"));
            Assert.NotNull(manager.GetObject("iconfinder_Edit_58666"));
        }
    }
}
