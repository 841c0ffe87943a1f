/*
 * Checks the block rule for incoming invoices when blocking is on: a company found in the
 * encrypted list is blocked, and one absent from it is not.
 */
using Common.src.Clave;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias.Bloqueo;
using Common.src.Utilerias.Security;
using Xunit;

namespace Tests.Common
{
    public class BloqueoUtilTests
    {
        [Fact]
        public void IngresoOfAListedCompanyIsBlockedAndOthersAreNot()
        {
            var configuracion = new Configuracion();
            configuracion.Bloqueo.IsActivar = SeguridadComprobante.ISTRUE;
            configuracion.Bloqueo.Ingreso = SeguridadComprobante.INGRESO_TRUE;
            // The list of companies is kept encrypted in the settings file.
            configuracion.Bloqueo.EmpresasUsadas = EncryptAESHelp.EncryptKey("AAA010101AAA,BBB020202BBB");

            // The listed RFC is given in lower case and is still blocked, so the match against the
            // list ignores case.
            var listada = new BloqueoUtil(configuracion, "aaa010101aaa", "XAXX010101000", "I", "4.0", false, "EMITIDAS");
            var otra = new BloqueoUtil(configuracion, "CCC030303CCC", "XAXX010101000", "I", "4.0", false, "EMITIDAS");

            Assert.True(listada.bloquear());
            Assert.False(otra.bloquear());
        }
    }
}
