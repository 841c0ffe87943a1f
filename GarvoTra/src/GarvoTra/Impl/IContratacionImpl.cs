/*
 * Exposes three models about consumables and detail, then boolean checks in two groups: four for
 * contracted services and account state, and six for active implementations.
 */
using GarvoTra.Model;

namespace GarvoTra.Impl
{
    public interface IContratacionImpl
    {
        #region Obtén información de la contratación

        ConsumiblesDisponibles getConsumiblesDisponibles();

        ConsumiblesAdicionales getConsumiblesAdicionales();

        DetalleContratacion getDetalleContratacion();

        #endregion

        #region Revisa que servicios se contrataron

        bool isContratacion();

        bool isContratacionAuto();

        bool isCuentaActiva();

        bool isVariasBD();

        #endregion

        #region Revisa que implementación está activa
        /// <summary>
        /// Each of these six checks is named by a five-letter code.
        /// </summary>
        bool isWSSAT();

        bool isLFIEL();

        bool isDCIEC();

        bool isDFIEL();

        bool isRPERS();

        bool isFNAME();

        #endregion
    }
}
