/*
 * Turns a ConsultaParametrosCS request into the download library's Parametros through
 * ParametrosBuilder. There are two paths. The normal query carries a date range, status, RFC
 * search, document types and a complement. The folio query sends a list of folios as a
 * form-urlencoded request. Both paths use getProxy to turn the configured proxy into the library's
 * Proxy, and only the normal path uses parseComplementoApiCFDI to translate the complement enum.
 * Every method catches and logs exceptions: the two builders then return null, while getProxy
 * returns a Proxy that may be empty or partly set.
 */
using SolsaRen;
using SolsaRen.src;
using Complementos = SolsaRen.ComplementoCFDI;

namespace Negocio.src.Mappers
{
    using Models = Negocio.src.Models.Builders;
    public static class ConsultaParametrosCSMapToParametros
	{
        /// <summary>
        /// Builds Parametros for a normal query. FechaFinal feeds FechaFin and BusquedaRFC feeds
        /// Search. The proxy is read through Configuracion?.Proxy, so a missing Configuracion
        /// passes null to getProxy, which then returns a Proxy with none of its fields assigned.
        /// The complement is translated before it reaches the builder.
        /// </summary>
        public static Parametros MappingParametrosNormalWSCSMapToParametros(this Models.ConsultaParametrosCS consultaParametrosCS)
        {
            Parametros parametros = null;
            try
            {
                // If any step throws, the method logs the error and returns null.
                parametros = new ParametrosBuilder()
                        .FechaInicio(consultaParametrosCS.FechaInicio)
                        .FechaFin(consultaParametrosCS.FechaFinal)
                        .Status(consultaParametrosCS.Status)
                        .Search(consultaParametrosCS.BusquedaRFC)
                        .Tipo(consultaParametrosCS.Tipo)
                        .TipoDoc(consultaParametrosCS.TipoDoc)
                        .Complemento(parseComplementoApiCFDI(consultaParametrosCS.Complemento)).addTipoWS(consultaParametrosCS.TipoDescargaWS)
                        .addIsMetadata(consultaParametrosCS.IsMetadata).addProxy(getProxy(consultaParametrosCS.Configuracion?.Proxy))
                        .addDataKey(consultaParametrosCS.DataKey).addDataId(consultaParametrosCS.DataID)
                  .Build();
            }
            catch (System.Exception e)
            {
                Common.Loggin.LoggerService.LogError("Mapper | MappingParametrosCSMapToParametros | " + e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return parametros;
        }

		/// <summary>
		/// Converts the configured proxy into the library's Proxy. It returns the object as newly
		/// constructed when proxy is null or when IsProxy is anything other than "true". The result
		/// is never null.
		/// </summary>
		public static Proxy getProxy(this Common.src.Model.Configuraciones.Proxy proxy) 
		{
			Proxy proxyResulte = new Proxy();
			try
            {
                if (proxy != null)
                {
					// The comparison is with the exact text "true", so values such as "True" or
					// "1" leave the proxy off.
					if (proxy.IsProxy == "true") 
					{
						proxyResulte.IsProxy = true;
						proxyResulte.Host = proxy.Host;
						// Host and IsProxy are assigned before Port. If the conversion throws, the
						// exception is caught and the returned Proxy is switched on with its Port
						// left as constructed.
						proxyResulte.Port = System.Convert.ToInt32(proxy.Port);
					}
				}
            }
			catch (System.Exception e)
            {
				Common.Loggin.LoggerService.LogError("Mapper | Error en extrar la informacion del proxy | " + e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
			return proxyResulte;
		}


        /// <summary>
        /// Folio query: the search type is Folios and the request goes to the gateway's folio finder
        /// (FORM_URLENCODED); the list of folios takes the place of the date range and filters.
        /// </summary>
        public static Parametros MappingParametrosFolioWSCSMapToParametros(this Models.ConsultaParametrosCS consultaParametrosCS)
        {
            Parametros parametros = null;
            try
            {
                // Unlike the normal path, the request type is set first. Tipo, TipoDoc, Status,
                // IsMetadata and Complemento are never passed here.
                parametros = new ParametrosBuilder().TipoPeticion(TipoPeticion.FORM_URLENCODED).Folios(consultaParametrosCS.Folios)
                        .addTipoBusqueda(TipoBusqueda.Folios).addTipoWS(consultaParametrosCS.TipoDescargaWS).addProxy(getProxy(consultaParametrosCS.Configuracion?.Proxy))
                        .addDataKey(consultaParametrosCS.DataKey).addDataId(consultaParametrosCS.DataID)
                  .Build();
            }
            catch (System.Exception e)
            {
                Common.Loggin.LoggerService.LogError("Mapper | MappingParametrosFolioWSCSMapToParametros | " + e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return parametros;
        }

        /// <summary>
        /// Translates the common complement enum into the download library's enum, one case at a
        /// time. Several sources share a target; for example, Sin_Complemento and any complement
        /// without a case both give AEROLINEAS.
        /// </summary>
        public static Complementos.Complementos parseComplementoApiCFDI(this Common.Enum.Complemento complemento)
        {
            // The starting value equals the one the default branch returns, so an unmatched value
            // gives AEROLINEAS either way.
            Complementos.Complementos complementos = Complementos.Complementos.AEROLINEAS;

            // Each case assigns its target and breaks to the final return, while the default
            // branch returns directly. For example, Venta_Vehiculos gives RECEPCION_PAGOS and
            // Recepcion_Pagos gives API.
            switch (complemento)
            {
                case Common.Enum.Complemento.Sin_Complemento: complementos = Complementos.Complementos.AEROLINEAS; break;
                case Common.Enum.Complemento.Recibo_Pago_Salarios: complementos = Complementos.Complementos.AMORTIZACIONES; break;
                case Common.Enum.Complemento.Recepcion_Pagos: complementos = Complementos.Complementos.API; break;
                case Common.Enum.Complemento.Recepcion_Pagos20: complementos = Complementos.Complementos.APUESTAS_SORTEOS; break;
                case Common.Enum.Complemento.Carta_Porte: complementos = Complementos.Complementos.ARRENDAMIENTO_EN_FIDEICOMISO; break;
                case Common.Enum.Complemento.INE11: complementos = Complementos.Complementos.CFDI_ASISTENCIA_ALIMENTARIA; break;
                case Common.Enum.Complemento.Donatarias: complementos = Complementos.Complementos.COMERCIO_EXTERIOR_11; break;
                case Common.Enum.Complemento.Educativas_Privadas: complementos = Complementos.Complementos.COMERCIO_EXTERIOR; break;
                case Common.Enum.Complemento.Timbre_Fiscal_Digital: complementos = Complementos.Complementos.COBRO_INTERESES_PARTE_RELACIONADA; break;
                case Common.Enum.Complemento.Persona_Física_Integrante_Coordinado: complementos = Complementos.Complementos.SERVICIOS_PARCIALES_CONSTRUCCION; break;
                case Common.Enum.Complemento.Notarios_Publicos: complementos = Complementos.Complementos.RENTA; break;
                case Common.Enum.Complemento.Venta_Vehiculos: complementos = Complementos.Complementos.RECEPCION_PAGOS; break;
                case Common.Enum.Complemento.SPEI_Tercero_Tercero: complementos = Complementos.Complementos.RECEPCION_DONATIVOS; break;
                case Common.Enum.Complemento.Leyendas_Fiscales: complementos = Complementos.Complementos.PRESTAMO_OTORGADO_O_RECIBIDO_A_INTERESES_SINTASA; break;
                case Common.Enum.Complemento.Estado_cuenta_combustibles_monederos_electrónicos: complementos = Complementos.Complementos.ESTADO_CUENTA_COMBUSTIBLE; break;
                case Common.Enum.Complemento.Turista_Pasajero_Extranjero: complementos = Complementos.Complementos.PRESTACION_SERVICIO; break;
                case Common.Enum.Complemento.Ingresos_de_Hidrocarburos: complementos = Complementos.Complementos.INGRESOS_HIDROCARBUROS; break;
                case Common.Enum.Complemento.Obras_artes_antigüedades: complementos = Complementos.Complementos.OBRAS_ARTE; break;
                case Common.Enum.Complemento.Consumo_Combustibles: complementos = Complementos.Complementos.CONSUMO_COMBUSTIBLES; break;
                case Common.Enum.Complemento.Vales_Despensa: complementos = Complementos.Complementos.VALES_DESPENSA; break;
                case Common.Enum.Complemento.Sector_Ventas_Detalle: complementos = Complementos.Complementos.DETALLISTA; break;
                // Any value without its own case returns AEROLINEAS here, including a number cast
                // to the enum that matches no named member, such as (Complemento)999.
                default:
                    return complementos = Complementos.Complementos.AEROLINEAS;
            }
            return complementos;
        }

        
    }
}
