/*
 * Read-only view of one validation result, exposing the RFC, the message, the status, the LCO flag
 * and the nomina data.
 */
using APIValidarRFCSAT.src.Models;
using APIValidarRFCSAT.src.Models.Parse;

namespace APIValidarRFCSAT.src.Impl
{
    public interface IValidarRFCEstatus
    {

        string getRFC();
        string getMensaje();
        Nomina getNomina();
        bool isEstatus();
        bool isLCO();
    }
}
