/*
 * Contract for querying what a contracting token grants. Every member takes the token and a
 * TipoLicenciamiento. It holds a contracting action, bool feature checks, string product details
 * and dates, and int counts per TipoConsumible. Most members have an async twin; contratacionAuto,
 * getClaveProducto, getFechaInicial and getEstatusPago do not.
 */
using Common.src.Enum;
using Common.src.Model.DrariVex;
using System.Threading.Tasks;

namespace Negocio.src.Contratos.DrariVex
{
    public interface IContratacionLoginService
    {
        /// <summary>
        /// contratacion returns void, contratacionAuto returns a bool, and contratacionAsync yields
        /// a Task with no result.
        /// </summary>
        void contratacion(string token, TipoLicenciamiento tipoLicenciamiento);

        bool contratacionAuto(string token, TipoLicenciamiento tipoLicenciamiento);

        Task contratacionAsync(string token, TipoLicenciamiento tipoLicenciamiento);

        bool isVariasBD(string token, TipoLicenciamiento tipoLicenciamiento);

        Task<bool> isVariasBDAsync(string token, TipoLicenciamiento tipoLicenciamiento);

        /// <summary>
        /// Feature checks from isVariasBD through isFNAME each return a bool for the given token,
        /// and each has an async form.
        /// </summary>
        bool isWSSAT(string token, TipoLicenciamiento tipoLicenciamiento);

        Task<bool> isWSSATAsync(string token, TipoLicenciamiento tipoLicenciamiento);

        bool isDCIEC(string token, TipoLicenciamiento tipoLicenciamiento);

        Task<bool> isDCIECAsync(string token, TipoLicenciamiento tipoLicenciamiento);

        bool isDFIEL(string token, TipoLicenciamiento tipoLicenciamiento);

        Task<bool> isDFIELAsync(string token, TipoLicenciamiento tipoLicenciamiento);

        bool isLFIEL(string token, TipoLicenciamiento tipoLicenciamiento);

        bool isRPERS(string token,TipoLicenciamiento tipoLicenciamiento);
        bool isFNAME(string token, TipoLicenciamiento tipoLicenciamiento);

        Task<bool> isRPERSAsync(string token, TipoLicenciamiento tipoLicenciamiento);
        Task<bool> isFNAMEAsync(string token, TipoLicenciamiento tipoLicenciamiento);

        Task<bool> isLFIELAsync(string token, TipoLicenciamiento tipoLicenciamiento);

        /// <summary>
        /// Product detail comes back as a string; getClaveProducto beside it has no async
        /// counterpart.
        /// </summary>
        string getDetalleProducto(string token, TipoLicenciamiento tipoLicenciamiento);

        string getClaveProducto(string token, TipoLicenciamiento tipoLicenciamiento);

        Task<string> getDetalleProductoAsync(string token, TipoLicenciamiento tipoLicenciamiento);

        /// <summary>
        /// Dates are returned as strings, not DateTime values; of these three only getFechaVigencia
        /// has an async form.
        /// </summary>
        string getFechaVigencia(string token, TipoLicenciamiento tipoLicenciamiento);

        string getFechaInicial(string token, TipoLicenciamiento tipoLicenciamiento);

        string getEstatusPago(string token, TipoLicenciamiento tipoLicenciamiento);

        Task<string> getFechaVigenciaAsync(string token, TipoLicenciamiento tipoLicenciamiento);

        /// <summary>
        /// Returns an int with an async twin and takes no TipoConsumible.
        /// </summary>
        int getTransaccionesDisponibles(string token, TipoLicenciamiento tipoLicenciamiento);

        Task<int> getTransaccionesDisponiblesAsync(string token, TipoLicenciamiento tipoLicenciamiento);

        /// <summary>
        /// Consumable queries put TipoConsumible first, before the token; getConsumibles,
        /// getDisponibles and getConsumiblesAdicionales each have an async twin.
        /// </summary>
        int getConsumibles(TipoConsumible tipoConsumible, string token, TipoLicenciamiento tipoLicenciamiento);

        Task<int> getConsumiblesAsync(TipoConsumible tipoConsumible, string token, TipoLicenciamiento tipoLicenciamiento);

        int getDisponibles(TipoConsumible tipoConsumible, string token, TipoLicenciamiento tipoLicenciamiento);

        Task<int> getDisponiblesAsync(TipoConsumible tipoConsumible, string token, TipoLicenciamiento tipoLicenciamiento );

        int getConsumiblesAdicionales(TipoConsumible tipoConsumible, string token, TipoLicenciamiento tipoLicenciamiento);

        Task<int> getConsumiblesAdicionalesAsync(TipoConsumible tipoConsumible, string token, TipoLicenciamiento tipoLicenciamiento);
        /// <summary>
        /// Header values for the plan and the contracting date, both strings with async forms.
        /// </summary>
        string getPlanEncabezado(string token,TipoLicenciamiento tipoLicenciamiento);

         Task<string> getPlanEncabezadoAsync(string token, TipoLicenciamiento tipoLicenciamiento);

        string getFechaContracionEncabezado(string token, TipoLicenciamiento tipoLicenciamiento);

         Task<string> getFechaContracionEncabezadoAsync(string token, TipoLicenciamiento tipoLicenciamiento);
    }
}
