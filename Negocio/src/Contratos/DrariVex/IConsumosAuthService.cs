/*
 * Contract for recording consumption against a token. Every member takes a token, a
 * TipoAccionConsumo and a TipoLicenciamiento, and every member returns a bool or a Task of bool.
 * transacciones, empresas, instalaciones and DescargaFiel also take a cantidad and come in sync
 * and async pairs, so the method picks what is consumed and the enum picks the action.
 */
using Common.src.Enum;
using System.Threading.Tasks;

namespace Negocio.src.Contratos.DrariVex
{
    public interface IConsumosAuthService
    {
        /// <summary>
        /// cantidad is the amount applied to the consumption, passed as an int.
        /// </summary>
        bool transacciones(string token,TipoAccionConsumo accionConsumo,int cantidad, TipoLicenciamiento tipoLicenciamiento);

        Task<bool> transaccionesAsync(string token, TipoAccionConsumo accionConsumo, int cantidad, TipoLicenciamiento tipoLicenciamiento);

        bool empresas(string token, TipoAccionConsumo accionConsumo, int cantidad, TipoLicenciamiento tipoLicenciamiento);

        Task<bool> empresasAsync(string token, TipoAccionConsumo accionConsumo, int cantidad, TipoLicenciamiento tipoLicenciamiento);

        bool instalaciones(string token, TipoAccionConsumo accionConsumo, int cantidad, TipoLicenciamiento tipoLicenciamiento);

        Task<bool> instalacionesAsync(string token, TipoAccionConsumo accionConsumo, int cantidad, TipoLicenciamiento tipoLicenciamiento);

        bool DescargaFiel(string token, TipoAccionConsumo accionConsumo, int cantidad, TipoLicenciamiento tipoLicenciamiento);

        Task<bool> DescargaFielAsync(string token, TipoAccionConsumo accionConsumo, int cantidad, TipoLicenciamiento tipoLicenciamiento);

        /// <summary>
        /// Has no cantidad argument and no async form, unlike the other members.
        /// </summary>
        bool liberarUnainstalacion(string token, TipoAccionConsumo accionConsumo, TipoLicenciamiento tipoLicenciamiento);
    }
}
