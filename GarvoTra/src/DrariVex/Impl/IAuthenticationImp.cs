/*
 * Declares the operations an authentication implementation offers, most as sync and Task-returning
 * pairs. contratacion calls take a token and return IContratacionImpl, consumo takes an action,
 * count and key, login takes Credenciales, and registroContrataciones submits registration data.
 */
using GarvoTra.Enum;
using GarvoTra.Impl;
using System.Threading.Tasks; 

namespace DrariVex.Impl
{
	public interface IAuthenticationImp
	{
		IContratacionImpl contratacion(string token);
		IContratacionImpl contratacionAuto(string token);
		Task<IContratacionImpl> contratacionAsync(string token);
        bool consumo(string token, AccionConsumo accion, int cantidad, ClaveConsumo claveConsumo);
        Task<bool> consumoAsync(string token, AccionConsumo accion, int cantidad, ClaveConsumo claveConsumo);
        ILoginImpl login(Credenciales credencial);
		Task<ILoginImpl> loginAsync(Credenciales credencial);
		bool registroContrataciones(GarvoTra.RegistroContrataciones contrataciones);
		bool registroContratacionesCSRAU(string token);
		Task<bool> registroContratacionesAsync(GarvoTra.RegistroContrataciones contrataciones);
	}
}
