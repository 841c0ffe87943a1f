/*
 * Checks and records how much of four counted resources is used against a licensing server:
 * transactions (NDESC), companies (NEMPR), installations (NINST) and FIEL downloads (NDESF). For
 * licence type CSUATH, each method reads the consumed and available counts from the contract
 * service, applies a limit check for the requested action, converts the action and quantity
 * through parseAccionConsumo, and sends the result to the authentication implementation under the
 * matching ClaveConsumo key. For any other licence type no service is called, and the method
 * returns a fixed value: false for transactions, companies and FIEL downloads, true for
 * installations. Each synchronous method has an async twin that awaits the same calls in the same
 * order. What happens at a limit differs by resource: transactions throw in both directions,
 * companies return false, and installations and FIEL downloads throw only when consuming.
 */
using Common.src.Enum;
using DrariVex.Impl;
using Negocio.src.Contratos.DrariVex;
using System;
using System.Threading.Tasks;

namespace Negocio.src.Servicio.DrariVex
{
    /// <summary>
    /// Implemetacion de los consumos en el auth
    /// </summary>
    public class ConsumosAuthService : IConsumosAuthService
    {
        /// <summary>
        /// Sends consume or release requests to the server; every public method ends with one call
        /// on it when the licence is CSUATH.
        /// </summary>
        private readonly IAuthenticationImp _authenticationImp;
        /// <summary>
        /// Supplies the consumed and available counts that the limit checks compare before anything
        /// is sent.
        /// </summary>
        private readonly IContratacionLoginService _contratacionLoginService;
        /// <summary>
        /// Either dependency may be left null, in which case a default concrete instance is built
        /// here, so callers only pass arguments to substitute them.
        /// </summary>
        public ConsumosAuthService(IAuthenticationImp authenticationImp = null,IContratacionLoginService contratacionLoginService=null)
        {
            _authenticationImp = authenticationImp ?? new AuthenticationImp();
            _contratacionLoginService = contratacionLoginService ?? new ContratacionLoginService();
        }


        /// <summary>
        /// Only Pro licences touch the server; any other licence returns false with no call made.
        /// </summary>
        public bool transacciones(string token, TipoAccionConsumo accionConsumo, int cantidad,TipoLicenciamiento tipoLicenciamiento)
        {
            // Stays false unless the CSUATH branch runs and the server call reports success.
            bool ok = false;
            // This starting value is always overwritten by parseAccionConsumo before it is sent.
            GarvoTra.Enum.AccionConsumo accion = GarvoTra.Enum.AccionConsumo.LIBERAR;
            int consumo = 0;
            int disponible = 0;
            if (tipoLicenciamiento == TipoLicenciamiento.CSUATH)
            {
                if (token == null) throw new ArgumentNullException("Token no declarado");
                // The consumed and available counts are read in two separate calls, so they
                // reflect the server state at slightly different moments.
                consumo = _contratacionLoginService.getConsumibles(TipoConsumible.NDESC, token, tipoLicenciamiento);
                disponible = _contratacionLoginService.getDisponibles(TipoConsumible.NDESC, token, tipoLicenciamiento);
                // A return is refused once consumed equals available; a charge is refused when
                // none remain.
                if (accionConsumo == TipoAccionConsumo.LIBERAR)
                {
                    // Example: with 5 consumed and 5 available, a release throws, while 4 consumed
                    // and 5 available lets it through.
                    if (consumo == disponible)
                    {
                        throw new Exception("Ya no se puede liberar mas transacciones");
                    }
                }
                else
                {
                    // Any action other than LIBERAR, including REGISTRAR, is checked only against
                    // available being zero; the requested quantity is not compared with what
                    // remains.
                    if (disponible == 0)
                    {
                        throw new Exception("Se agotaron las transacciones");
                    }
                }
                (accion, cantidad) = parseAccionConsumo(accionConsumo, cantidad);
                // For a release, cantidad has already been negated, so releasing 2 sends -2 with
                // action LIBERAR.
                ok = _authenticationImp.consumo(token, accion, cantidad, GarvoTra.Enum.ClaveConsumo.NDESC);
            }
            return ok;
        }
        /// <summary>
        /// Async twin of transacciones: the consumed count is awaited before the available count,
        /// and the same exceptions are raised at the same limits.
        /// </summary>
        public async Task<bool> transaccionesAsync(string token, TipoAccionConsumo accionConsumo, int cantidad, TipoLicenciamiento tipoLicenciamiento)
        {
            bool isCorrect = false;
            GarvoTra.Enum.AccionConsumo accion = GarvoTra.Enum.AccionConsumo.LIBERAR;
            int consumo = 0;
            int disponible = 0;
            if (tipoLicenciamiento == TipoLicenciamiento.CSUATH)
            {
                if (token == null) throw new ArgumentNullException("Token no declarado");
                consumo = await _contratacionLoginService.getConsumiblesAsync(TipoConsumible.NDESC, token, tipoLicenciamiento);
                disponible = await _contratacionLoginService.getDisponiblesAsync(TipoConsumible.NDESC, token, tipoLicenciamiento);
                if (accionConsumo == TipoAccionConsumo.LIBERAR)
                {
                    if (consumo == disponible)
                    {
                        throw new Exception("Ya no se puede liberar mas transacciones");
                    }
                }
                else
                {
                    if (disponible == 0)
                    {
                        throw new Exception("Se agotaron las transacciones");
                    }
                }
                (accion, cantidad) = parseAccionConsumo(accionConsumo, cantidad);
                isCorrect = await _authenticationImp.consumoAsync(token, accion, cantidad, GarvoTra.Enum.ClaveConsumo.NDESC);
            }
            return isCorrect;
        }

        /// <summary>
        /// Unlike transacciones, the limit checks here return false instead of throwing.
        /// </summary>
        public bool empresas(string token, TipoAccionConsumo accionConsumo, int cantidad, TipoLicenciamiento tipoLicenciamiento)
        {
            bool ok = false;
            GarvoTra.Enum.AccionConsumo accion = GarvoTra.Enum.AccionConsumo.LIBERAR;
            int consumo = 0;
            int disponible = 0;
            // The catch below only rethrows, so a null token, a failed count lookup or a server
            // error reaches the caller unchanged.
            try
            {
                if (tipoLicenciamiento == TipoLicenciamiento.CSUATH)
                {
                    if (token == null) throw new ArgumentNullException("Token no declarado");
                    consumo = _contratacionLoginService.getConsumibles(TipoConsumible.NEMPR, token, tipoLicenciamiento);
                    disponible = _contratacionLoginService.getDisponibles(TipoConsumible.NEMPR, token, tipoLicenciamiento);
                    if (accionConsumo == TipoAccionConsumo.LIBERAR)
                    {
                        if (consumo == disponible)
                        {
                            // At the release limit the method returns false without calling the
                            // server, instead of throwing as transacciones does.
                            return ok;
                        }
                    }
                    else
                    {
                        if (disponible == 0)
                        {
                            // With nothing available, a consume request returns false and the
                            // server is not called.
                            return ok;
                        }
                    }
                    (accion, cantidad) = parseAccionConsumo(accionConsumo, cantidad);
                    // Only this call can turn the result true.
                    ok = _authenticationImp.consumo(token, accion, cantidad, GarvoTra.Enum.ClaveConsumo.NEMPR);
                }
            }
            catch (Exception)
            {

                // A bare throw keeps the original stack trace.
                throw;
            }
            return ok;
        }
        /// <summary>
        /// Async twin of empresas: limits yield false, while exceptions propagate through the
        /// rethrowing catch.
        /// </summary>
        public async Task<bool> empresasAsync(string token, TipoAccionConsumo accionConsumo, int cantidad,TipoLicenciamiento tipoLicenciamiento)
        {
            bool isCorrect = false;
            GarvoTra.Enum.AccionConsumo accion = GarvoTra.Enum.AccionConsumo.LIBERAR;
            int consumo = 0;
            int disponible = 0;
            try
            {
                if (tipoLicenciamiento == TipoLicenciamiento.CSUATH)
                {
                    if (token == null) throw new ArgumentNullException("Token no declarado");
                    consumo = await _contratacionLoginService.getConsumiblesAsync(TipoConsumible.NEMPR, token, tipoLicenciamiento);
                    disponible = await _contratacionLoginService.getDisponiblesAsync(TipoConsumible.NEMPR, token, tipoLicenciamiento);
                    if (accionConsumo == TipoAccionConsumo.LIBERAR)
                    {
                        if (consumo == disponible)
                        {
                            return isCorrect;
                        }
                    }
                    else
                    {
                        if (disponible == 0)
                        {
                            return isCorrect;
                        }
                    }
                    (accion, cantidad) = parseAccionConsumo(accionConsumo, cantidad);
                    isCorrect = await _authenticationImp.consumoAsync(token, accion, cantidad, GarvoTra.Enum.ClaveConsumo.NEMPR);
                }
            }
            catch (Exception)
            {

                throw;
            }
            return isCorrect;
        }


        /// <summary>
        /// Non-Pro licences return true here, unlike the other consumables, so installation checks
        /// pass without a server call.
        /// </summary>
        public bool instalaciones(string token, TipoAccionConsumo accionConsumo, int cantidad, TipoLicenciamiento tipoLicenciamiento)
        {
            bool ok = false;
            GarvoTra.Enum.AccionConsumo accion = GarvoTra.Enum.AccionConsumo.LIBERAR;
            int consumo = 0;
            int disponible = 0;
            if (tipoLicenciamiento == TipoLicenciamiento.CSUATH)
            {
                if (token == null) throw new ArgumentNullException("Token no declarado");
                // These counts use the NINST key, which is also the key sent to the server below.
                consumo = _contratacionLoginService.getConsumibles(TipoConsumible.NINST, token, tipoLicenciamiento);
                disponible = _contratacionLoginService.getDisponibles(TipoConsumible.NINST, token, tipoLicenciamiento);
                if (accionConsumo == TipoAccionConsumo.LIBERAR)
                {
                    // This branch does nothing, so a return is sent even when consumed equals
                    // available.
                    if (consumo == disponible)
                    {
                    }
                }
                else
                {
                    if (disponible == 0)
                    {
                        // Only a consume request can fail here; the message is shown when no
                        // installations remain available.
                        throw new Exception("Estimado usuario ya no cuenta con instalaciones");
                    }
                }
                (accion, cantidad) = parseAccionConsumo(accionConsumo, cantidad);
                // The quantity is sent as given for REGISTRAR and negated for LIBERAR.
                ok = _authenticationImp.consumo(token, accion, cantidad, GarvoTra.Enum.ClaveConsumo.NINST);
            }
            else
            {
                // For a licence other than CSUATH, installation checks count as passed without
                // contacting any service.
                ok = true;
            }
            return ok;
        }

        /// <summary>
        /// Always moves exactly one installation; the quantity is fixed at 1 before parsing.
        /// </summary>
        public bool liberarUnainstalacion(string token, TipoAccionConsumo accionConsumo, TipoLicenciamiento tipoLicenciamiento)
        {
            // Follows the same flow as instalaciones but takes no quantity argument.
            bool ok = false;
            GarvoTra.Enum.AccionConsumo accion = GarvoTra.Enum.AccionConsumo.LIBERAR;
            int consumo = 0;
            int disponible = 0;
            // disponible is never read from the server here, so it stays 0 and the Consumir path
            // always throws.
            int cantidad = 0;
            if (tipoLicenciamiento == TipoLicenciamiento.CSUATH)
            {
                // The null check runs only on the CSUATH path; for other licences a null token
                // still yields true.
                if (token == null) throw new ArgumentNullException("Token no declarado");
                consumo = _contratacionLoginService.getConsumibles(TipoConsumible.NINST, token, tipoLicenciamiento);
                if (accionConsumo == TipoAccionConsumo.LIBERAR)
                {
                    if (consumo == disponible)
                    {
                    }
                }
                else
                {
                    if (disponible == 0)
                    {
                        throw new Exception("Estimado usuario ya no cuenta con instalaciones");
                    }
                }
                (accion, cantidad) = parseAccionConsumo(accionConsumo, 1);
                // A release sends -1 and a REGISTRAR sends 1 under the NINST key.
                ok = _authenticationImp.consumo(token, accion, cantidad, GarvoTra.Enum.ClaveConsumo.NINST);
            }
            else
            {
                // As in instalaciones, licences other than CSUATH return true without any service
                // call.
                ok = true;
            }
            return ok;
        }

        /// <summary>
        /// Async counterpart of instalaciones, likewise returning true for licences other than
        /// CSUATH.
        /// </summary>
        public async Task<bool> instalacionesAsync(string token, TipoAccionConsumo accionConsumo, int cantidad,TipoLicenciamiento tipoLicenciamiento)
        {
            bool isCorrect = false;
            GarvoTra.Enum.AccionConsumo accion = GarvoTra.Enum.AccionConsumo.LIBERAR;
            int consumo = 0;
            int disponible = 0;
            if (tipoLicenciamiento == TipoLicenciamiento.CSUATH)
            {
                if (token == null) throw new ArgumentNullException("Token no declarado");
                // Both values here come from getDisponiblesAsync, so the two always match.
                consumo = await _contratacionLoginService.getDisponiblesAsync(TipoConsumible.NINST,token,tipoLicenciamiento);
                disponible = await _contratacionLoginService.getDisponiblesAsync(TipoConsumible.NINST, token, tipoLicenciamiento);
                if (accionConsumo == TipoAccionConsumo.LIBERAR)
                {
                    if (consumo == disponible)
                    {
                    }
                }
                else
                {
                    if (disponible == 0)
                    {
                        // Thrown only for non-release actions when the available count is zero.
                        throw new Exception("Estimado usuario ya no cuenta con instalaciones");
                    }
                }
                (accion, cantidad) = parseAccionConsumo(accionConsumo, cantidad);
                // The awaited result is the method's return value on the CSUATH path.
                isCorrect = await _authenticationImp.consumoAsync(token, accion, cantidad, GarvoTra.Enum.ClaveConsumo.NINST);
            }else
            {
                // This mirrors the synchronous method so both variants agree for licences other
                // than CSUATH.
                isCorrect = true;
            }

            return isCorrect;
        }






        /// <summary>
        /// Non-Pro licences return false, as with invoices.
        /// </summary>
        public bool DescargaFiel(string token, TipoAccionConsumo accionConsumo, int cantidad,TipoLicenciamiento tipoLicenciamiento)
        {
            // Stays false for any licence other than CSUATH, since only the branch below assigns
            // it.
            bool ok = false;
            GarvoTra.Enum.AccionConsumo accion = GarvoTra.Enum.AccionConsumo.LIBERAR;
            int consumo = 0;
            int disponible = 0;
            if (tipoLicenciamiento == TipoLicenciamiento.CSUATH)
            {
                if (token == null) throw new ArgumentNullException("Token no declarado");
                // The NDESF key is used both for these counts and for the server call, keeping the
                // two consistent.
                consumo = _contratacionLoginService.getConsumibles(TipoConsumible.NDESF, token,tipoLicenciamiento);
                disponible = _contratacionLoginService.getDisponibles(TipoConsumible.NDESF, token, tipoLicenciamiento);
                if (accionConsumo == TipoAccionConsumo.LIBERAR)
                {
                    if (consumo == disponible)
                    {
                    }
                }
                else
                {
                    if (disponible == 0)
                    {
                        // The message names the FIEL (e.firma) lookups that have run out.
                        throw new Exception("Estimado usuario ya no cuenta con consultas por la FIEL (e.firma)");
                    }
                }
                (accion, cantidad) = parseAccionConsumo(accionConsumo, cantidad);
                // Example: REGISTRAR with cantidad 3 sends (REGISTRAR, 3), and LIBERAR with 3
                // sends (LIBERAR, -3).
                ok = _authenticationImp.consumo(token, accion, cantidad, GarvoTra.Enum.ClaveConsumo.NDESF);
            }
            return ok;
        }
        /// <summary>
        /// Async twin of DescargaFiel, awaiting the consumed count, then the available count, then
        /// the server call.
        /// </summary>
        public async Task<bool> DescargaFielAsync(string token, TipoAccionConsumo accionConsumo, int cantidad,TipoLicenciamiento tipoLicenciamiento)
        {
            bool isCorrect = false;
            GarvoTra.Enum.AccionConsumo accion = GarvoTra.Enum.AccionConsumo.LIBERAR;
            int consumo = 0;
            int disponible = 0;
            if (tipoLicenciamiento == TipoLicenciamiento.CSUATH)
            {
                if (token == null) throw new ArgumentNullException("Token no declarado");
                consumo = await _contratacionLoginService.getConsumiblesAsync(TipoConsumible.NDESF, token,tipoLicenciamiento);
                disponible = await _contratacionLoginService.getDisponiblesAsync(TipoConsumible.NDESF,token,tipoLicenciamiento);
                if (accionConsumo == TipoAccionConsumo.LIBERAR)
                {
                    if (consumo == disponible)
                    {
                    }
                }
                else
                {
                    if (disponible == 0)
                    {
                        // Same message as the synchronous variant, so callers see identical text
                        // in both paths.
                        throw new Exception("Estimado usuario ya no cuenta con consultas por la FIEL (e.firma)");
                    }
                }
                (accion, cantidad) = parseAccionConsumo(accionConsumo, cantidad);
                // Result is false if the server reports failure; exceptions from the await
                // propagate to the caller.
                isCorrect = await _authenticationImp.consumoAsync(token, accion, cantidad, GarvoTra.Enum.ClaveConsumo.NDESF);
            }
            return isCorrect;
        }




        

        #region Método de Parseo

        /// <summary>
        /// Maps the local action to the server enum; any unlisted action is sent as Repuesto with
        /// the quantity unchanged.
        /// </summary>
        private (GarvoTra.Enum.AccionConsumo, int) parseAccionConsumo(TipoAccionConsumo accionConsumo, int cantidad)
        {
            // This default is kept for any action other than the two listed cases, so such an
            // action is sent as LIBERAR.
            GarvoTra.Enum.AccionConsumo accion = GarvoTra.Enum.AccionConsumo.LIBERAR;
            // Only the local action chooses the branch; the quantity is changed only for a
            // release.
            switch (accionConsumo)
            {
                case TipoAccionConsumo.LIBERAR:
                    accion = GarvoTra.Enum.AccionConsumo.LIBERAR;
                    // The release is expressed as a negative quantity, for example 4 becomes -4;
                    // zero stays zero.
                    cantidad *= -1;
                    break;
                case TipoAccionConsumo.REGISTRAR:
                    // A REGISTRAR keeps its quantity positive, as passed in.
                    accion = GarvoTra.Enum.AccionConsumo.REGISTRAR;
                    break;
                // Here both the LIBERAR action from the initial value and the original sign of the
                // quantity are left in place.
                default:
                    break;
            }
            // The tuple is deconstructed by each caller into its own accion and cantidad locals.
            return (accion, cantidad);
        }

        #endregion Método de Parseo
    }
}
