/*
 * Re-encrypts stored secrets in four stores, read and saved through four services, moving them
 * from either legacy AES format to the current EncryptAESHelp format. Each cambiar* method loads
 * all records, converts the secret through cambiarEncriptamiento, and saves a record only when
 * conversion produced non-blank text. cambiar runs the four stores in a fixed order. The
 * parameterless constructor leaves all four services null, so only cambiarEncriptamiento works on
 * an instance built that way.
 */
using Common.DataBases;
using Common.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias.Security;
using Common.src.Utilerias.Security.Legacy;
using Negocio.src.Contratos.Certificados;
using Negocio.src.Contratos.DrariVex;
using Negocio.src.Contratos.Empresas;
using Negocio.src.Servicio.Certificados;
using Negocio.src.Servicio.DrariVex;
using src.Negocio.Servicio;
using System.Data;

namespace Negocio.src.Servicio.Security
{
	public class AutoCambiarEncritamiento
	{
        private readonly IEmpresaDalrozoService _empresaDalrozoService;
        private readonly IFirmaService _firmaService;
        private readonly IConsultasWSSATService _consultasWSSATService;
        private readonly IAutenticacionService _autenticacionService;

        /// <summary>
        /// Each service is either the injected one or a new instance built from the same connection
        /// and configuration.
        /// </summary>
        public AutoCambiarEncritamiento(IDbConnection connection, Configuracion configuracion , IEmpresaDalrozoService empresaDalrozoService = null, IFirmaService firmaService = null, IConsultasWSSATService consultasWSSATService = null, IAutenticacionService autenticacionService = null)
        {
           _empresaDalrozoService = empresaDalrozoService ?? new EmpresaDalrozoService(connection, configuracion);
            _firmaService = firmaService ?? new FirmaService(connection, configuracion);
            _consultasWSSATService = consultasWSSATService ?? new ConsultasWSSATService(connection, configuracion);
            _autenticacionService = autenticacionService ?? new AutenticacionService(connection, configuracion);
        }

        public AutoCambiarEncritamiento()
        {
        }

        public bool cambiar()
        {
            cambiarCIEC();
            cambiarFiel();
            cambiarConsultaWSSAT();
            cambiarAutenticacion();

            // Returns true regardless of how many records changed. An exception from any step
            // propagates and stops the steps after it.
            return true;
        }

        public bool cambiarCIEC()
        {
            var empresas =  _empresaDalrozoService.getAll();
            foreach (var empresa in empresas)
            {
                string password = empresa.Password;
                var newPassword = cambiarEncriptamiento(password);

                if (!string.IsNullOrWhiteSpace(newPassword))
                {
                    empresa.Password = newPassword;
                    // Company records are saved through updateSinEncriptar, while the other three
                    // stores use update.
                    _empresaDalrozoService.updateSinEncriptar(empresa);
                }
            }

            return true;

        }

        public bool cambiarFiel()
        {
            var empresas = _firmaService.getAll();
            foreach (var empresa in empresas)
            {
                string password = empresa.Password;
                var newPassword = cambiarEncriptamiento(password);

                // A blank result means neither legacy decryption yielded text, so the record is
                // left as it is.
                if (!string.IsNullOrWhiteSpace(newPassword))
                {
                    empresa.Password = newPassword;
                    _firmaService.update(empresa);
                }
            }

            return true;

        }

        public bool cambiarConsultaWSSAT()
        {
            var empresas = _consultasWSSATService.getAll();
            foreach (var empresa in empresas)
            {
                string password = empresa.Password;
                var newPassword = cambiarEncriptamiento(password);

                if (!string.IsNullOrWhiteSpace(newPassword))
                {
                    empresa.Password = newPassword;
                    _consultasWSSATService.update(empresa);
                }
            }

            return true;

        }

        public bool cambiarAutenticacion()
        {
            var autenticaciones = _autenticacionService.getAll();
            foreach (var auth in autenticaciones)
            {
                string password = auth.Password;
                string token = auth.Token;

                var newPassword = cambiarEncriptamiento(password);
                var newToken = cambiarEncriptamiento(token);

                // Both the password and the token must convert. If either comes back blank,
                // neither field is changed and the record is not saved.
                if(!string.IsNullOrWhiteSpace(newPassword) && !string.IsNullOrWhiteSpace(newToken))
                {
                    auth.Password = newPassword;
                    auth.Token = newToken;
                    _autenticacionService.update(auth);
                }
            }

            return true;

        }



        /// <summary>
        /// Converts one stored value from a legacy format to the current one, returning "" for null
        /// or when neither legacy decryptor yields non-blank text.
        /// </summary>
        public string cambiarEncriptamiento(string cadena)
        {
            string resul = "";
            if (cadena is null)
            {
                return resul;
            }

            // Both legacy decryptors run on every value because the method does not know which
            // format the value is in.
            string eco = EncryptAESLegacyHelp.DecryptKey(cadena);
            string saleco = EncryptAESLegacySALTHelp.DecryptKey(cadena);

            if (!string.IsNullOrWhiteSpace(eco))
            {
                resul = EncryptAESHelp.EncryptKey(eco);
               
            }

            // This check runs second, so the salted result wins when both decryptions produce
            // text. For example, eco "a" with saleco "b" gives EncryptKey("b"), and eco "a" with
            // saleco "" gives EncryptKey("a").
            if (!string.IsNullOrWhiteSpace(saleco))
            {
                resul = EncryptAESHelp.EncryptKey(saleco);
            }

            return resul;
        }
    }
}
