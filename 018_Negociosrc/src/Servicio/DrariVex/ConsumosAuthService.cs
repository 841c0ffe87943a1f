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
        private readonly IAuthenticationImp _authenticationImp;
        private readonly IContratacionLoginService _contratacionLoginService;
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
            bool ok = false;
            GarvoTra.Enum.AccionConsumo accion = GarvoTra.Enum.AccionConsumo.Repuesto;
            int consumo = 0;
            int disponible = 0;
            if (tipoLicenciamiento == TipoLicenciamiento.Pro)
            {
                if (token == null) throw new ArgumentNullException("Token no declarado");
                consumo = _contratacionLoginService.getConsumibles(TipoConsumible.CFDI, token, tipoLicenciamiento);
                disponible = _contratacionLoginService.getDisponibles(TipoConsumible.CFDI, token, tipoLicenciamiento);
                // A return is refused once consumed equals available; a charge is refused when
                // none remain.
                if (accionConsumo == TipoAccionConsumo.Repuesto)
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
                ok = _authenticationImp.consumo(token, accion, cantidad, GarvoTra.Enum.ClaveConsumo.CFDI);
            }
            return ok;
        }
        public async Task<bool> transaccionesAsync(string token, TipoAccionConsumo accionConsumo, int cantidad, TipoLicenciamiento tipoLicenciamiento)
        {
            bool isCorrect = false;
            GarvoTra.Enum.AccionConsumo accion = GarvoTra.Enum.AccionConsumo.Repuesto;
            int consumo = 0;
            int disponible = 0;
            if (tipoLicenciamiento == TipoLicenciamiento.Pro)
            {
                if (token == null) throw new ArgumentNullException("Token no declarado");
                consumo = await _contratacionLoginService.getConsumiblesAsync(TipoConsumible.CFDI, token, tipoLicenciamiento);
                disponible = await _contratacionLoginService.getDisponiblesAsync(TipoConsumible.CFDI, token, tipoLicenciamiento);
                if (accionConsumo == TipoAccionConsumo.Repuesto)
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
                isCorrect = await _authenticationImp.consumoAsync(token, accion, cantidad, GarvoTra.Enum.ClaveConsumo.CFDI);
            }
            return isCorrect;
        }

        /// <summary>
        /// Unlike transacciones, the limit checks here return false instead of throwing.
        /// </summary>
        public bool empresas(string token, TipoAccionConsumo accionConsumo, int cantidad, TipoLicenciamiento tipoLicenciamiento)
        {
            bool ok = false;
            GarvoTra.Enum.AccionConsumo accion = GarvoTra.Enum.AccionConsumo.Repuesto;
            int consumo = 0;
            int disponible = 0;
            try
            {
                if (tipoLicenciamiento == TipoLicenciamiento.Pro)
                {
                    if (token == null) throw new ArgumentNullException("Token no declarado");
                    consumo = _contratacionLoginService.getConsumibles(TipoConsumible.Emisores, token, tipoLicenciamiento);
                    disponible = _contratacionLoginService.getDisponibles(TipoConsumible.Emisores, token, tipoLicenciamiento);
                    if (accionConsumo == TipoAccionConsumo.Repuesto)
                    {
                        if (consumo == disponible)
                        {
                            return ok;
                        }
                    }
                    else
                    {
                        if (disponible == 0)
                        {
                            return ok;
                        }
                    }
                    (accion, cantidad) = parseAccionConsumo(accionConsumo, cantidad);
                    ok = _authenticationImp.consumo(token, accion, cantidad, GarvoTra.Enum.ClaveConsumo.Emisores);
                }
            }
            catch (Exception)
            {

                throw;
            }
            return ok;
        }
        public async Task<bool> empresasAsync(string token, TipoAccionConsumo accionConsumo, int cantidad,TipoLicenciamiento tipoLicenciamiento)
        {
            bool isCorrect = false;
            GarvoTra.Enum.AccionConsumo accion = GarvoTra.Enum.AccionConsumo.Repuesto;
            int consumo = 0;
            int disponible = 0;
            try
            {
                if (tipoLicenciamiento == TipoLicenciamiento.Pro)
                {
                    if (token == null) throw new ArgumentNullException("Token no declarado");
                    consumo = await _contratacionLoginService.getConsumiblesAsync(TipoConsumible.Emisores, token, tipoLicenciamiento);
                    disponible = await _contratacionLoginService.getDisponiblesAsync(TipoConsumible.Emisores, token, tipoLicenciamiento);
                    if (accionConsumo == TipoAccionConsumo.Repuesto)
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
                    isCorrect = await _authenticationImp.consumoAsync(token, accion, cantidad, GarvoTra.Enum.ClaveConsumo.Emisores);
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
            GarvoTra.Enum.AccionConsumo accion = GarvoTra.Enum.AccionConsumo.Repuesto;
            int consumo = 0;
            int disponible = 0;
            if (tipoLicenciamiento == TipoLicenciamiento.Pro)
            {
                if (token == null) throw new ArgumentNullException("Token no declarado");
                consumo = _contratacionLoginService.getConsumibles(TipoConsumible.Instalacion, token, tipoLicenciamiento);
                disponible = _contratacionLoginService.getDisponibles(TipoConsumible.Instalacion, token, tipoLicenciamiento);
                if (accionConsumo == TipoAccionConsumo.Repuesto)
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
                        throw new Exception("Estimado usuario ya no cuenta con instalaciones");
                    }
                }
                (accion, cantidad) = parseAccionConsumo(accionConsumo, cantidad);
                ok = _authenticationImp.consumo(token, accion, cantidad, GarvoTra.Enum.ClaveConsumo.Instalacion);
            }
            else
            {
                ok = true;
            }
            return ok;
        }

        /// <summary>
        /// Always moves exactly one installation; the quantity is fixed at 1 before parsing.
        /// </summary>
        public bool liberarUnainstalacion(string token, TipoAccionConsumo accionConsumo, TipoLicenciamiento tipoLicenciamiento)
        {
            bool ok = false;
            GarvoTra.Enum.AccionConsumo accion = GarvoTra.Enum.AccionConsumo.Repuesto;
            int consumo = 0;
            int disponible = 0;
            // disponible is never read from the server here, so it stays 0 and the Consumir path
            // always throws.
            int cantidad = 0;
            if (tipoLicenciamiento == TipoLicenciamiento.Pro)
            {
                if (token == null) throw new ArgumentNullException("Token no declarado");
                consumo = _contratacionLoginService.getConsumibles(TipoConsumible.Instalacion, token, tipoLicenciamiento);
                if (accionConsumo == TipoAccionConsumo.Repuesto)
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
                ok = _authenticationImp.consumo(token, accion, cantidad, GarvoTra.Enum.ClaveConsumo.Instalacion);
            }
            else
            {
                ok = true;
            }
            return ok;
        }

        public async Task<bool> instalacionesAsync(string token, TipoAccionConsumo accionConsumo, int cantidad,TipoLicenciamiento tipoLicenciamiento)
        {
            bool isCorrect = false;
            GarvoTra.Enum.AccionConsumo accion = GarvoTra.Enum.AccionConsumo.Repuesto;
            int consumo = 0;
            int disponible = 0;
            if (tipoLicenciamiento == TipoLicenciamiento.Pro)
            {
                if (token == null) throw new ArgumentNullException("Token no declarado");
                // Both values here come from getDisponiblesAsync, so the two always match.
                consumo = await _contratacionLoginService.getDisponiblesAsync(TipoConsumible.Instalacion,token,tipoLicenciamiento);
                disponible = await _contratacionLoginService.getDisponiblesAsync(TipoConsumible.Instalacion, token, tipoLicenciamiento);
                if (accionConsumo == TipoAccionConsumo.Repuesto)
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
                (accion, cantidad) = parseAccionConsumo(accionConsumo, cantidad);
                isCorrect = await _authenticationImp.consumoAsync(token, accion, cantidad, GarvoTra.Enum.ClaveConsumo.Instalacion);
            }else
            {
                isCorrect = true;
            }

            return isCorrect;
        }






        /// <summary>
        /// Non-Pro licences return false, as with invoices.
        /// </summary>
        public bool DescargaFiel(string token, TipoAccionConsumo accionConsumo, int cantidad,TipoLicenciamiento tipoLicenciamiento)
        {
            bool ok = false;
            GarvoTra.Enum.AccionConsumo accion = GarvoTra.Enum.AccionConsumo.Repuesto;
            int consumo = 0;
            int disponible = 0;
            if (tipoLicenciamiento == TipoLicenciamiento.Pro)
            {
                if (token == null) throw new ArgumentNullException("Token no declarado");
                consumo = _contratacionLoginService.getConsumibles(TipoConsumible.DescargaFIEL, token,tipoLicenciamiento);
                disponible = _contratacionLoginService.getDisponibles(TipoConsumible.DescargaFIEL, token, tipoLicenciamiento);
                if (accionConsumo == TipoAccionConsumo.Repuesto)
                {
                    if (consumo == disponible)
                    {
                    }
                }
                else
                {
                    if (disponible == 0)
                    {
                        throw new Exception("Estimado usuario ya no cuenta con consultas por la FIEL (e.firma)");
                    }
                }
                (accion, cantidad) = parseAccionConsumo(accionConsumo, cantidad);
                ok = _authenticationImp.consumo(token, accion, cantidad, GarvoTra.Enum.ClaveConsumo.DescargaFIEL);
            }
            return ok;
        }
        public async Task<bool> DescargaFielAsync(string token, TipoAccionConsumo accionConsumo, int cantidad,TipoLicenciamiento tipoLicenciamiento)
        {
            bool isCorrect = false;
            GarvoTra.Enum.AccionConsumo accion = GarvoTra.Enum.AccionConsumo.Repuesto;
            int consumo = 0;
            int disponible = 0;
            if (tipoLicenciamiento == TipoLicenciamiento.Pro)
            {
                if (token == null) throw new ArgumentNullException("Token no declarado");
                consumo = await _contratacionLoginService.getConsumiblesAsync(TipoConsumible.DescargaFIEL, token,tipoLicenciamiento);
                disponible = await _contratacionLoginService.getDisponiblesAsync(TipoConsumible.DescargaFIEL,token,tipoLicenciamiento);
                if (accionConsumo == TipoAccionConsumo.Repuesto)
                {
                    if (consumo == disponible)
                    {
                    }
                }
                else
                {
                    if (disponible == 0)
                    {
                        throw new Exception("Estimado usuario ya no cuenta con consultas por la FIEL (e.firma)");
                    }
                }
                (accion, cantidad) = parseAccionConsumo(accionConsumo, cantidad);
                isCorrect = await _authenticationImp.consumoAsync(token, accion, cantidad, GarvoTra.Enum.ClaveConsumo.DescargaFIEL);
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
            GarvoTra.Enum.AccionConsumo accion = GarvoTra.Enum.AccionConsumo.Repuesto;
            switch (accionConsumo)
            {
                case TipoAccionConsumo.Repuesto:
                    accion = GarvoTra.Enum.AccionConsumo.Repuesto;
                    cantidad *= -1;
                    break;
                case TipoAccionConsumo.Consumir:
                    accion = GarvoTra.Enum.AccionConsumo.Consumir;
                    break;
                default:
                    break;
            }
            return (accion, cantidad);
        }

        #endregion Método de Parseo
    }
}
