/*
 * Holds a location as locality, municipality, state and country strings, with the country starting
 * as DEFAULT_PAIS. Each setter stores its value and returns it through the assignment expression.
 * Each getter returns its value through CFDIUtils.cleanInput, so null reads back as an empty
 * string.
 */
using CFDI.src.Utils;
using System;

namespace CFDI.src
{
    public class Ubicacion
    {
        public const String DEFAULT_PAIS = "México";
        String localidad;
        String municipio;
        String estado;
        String pais = DEFAULT_PAIS;

        /// <summary>
        /// The country is not a constructor parameter, so only setPais can change it from the
        /// default.
        /// </summary>
        public Ubicacion(String municipio = null, String localidad = null, String estado = null)
        {
            this.municipio = municipio;
            this.localidad = localidad;
            this.estado = estado;
        }

        public String setLocalidad(String localidad)
        {
            return this.localidad = localidad;
        }

        public String getLocalidad()
        {
            return CFDIUtils.cleanInput(localidad);
        }

        public String setMunicipio(String municipio)
        {
            return this.municipio = municipio;
        }

        public String getMunicipio()
        {
            return CFDIUtils.cleanInput(municipio);
        }

        public String setEstado(String estado)
        {
            return this.estado = estado;
        }

        public String getEstado()
        {
            return CFDIUtils.cleanInput(estado);
        }

        /// <summary>
        /// If null is passed here, getPais returns an empty string, not the default.
        /// </summary>
        public String setPais(String pais)
        {
            return this.pais = pais;
        }

        public String getPais()
        {
            return CFDIUtils.cleanInput(pais);
        }

    }
}
