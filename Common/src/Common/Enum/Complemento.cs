/*
 * Lists 44 CFDI complement kinds with no explicit values, so each member's number is its position:
 * Sin_Complemento is 0, Estandar is 1 and Acreditamiento_IEPS is 43. ToString gives the name
 * exactly as spelled, with its accents, digits and trailing underscore.
 */
namespace Common.Enum
{
    /// <summary>
    /// CFDI complement found in a document (see ComplementosParse).
    /// </summary>
    public enum Complemento
    {
        /// <summary>
        /// Adding or reordering members shifts the number of every member after it, which changes
        /// any value kept as an integer.
        /// </summary>
        Sin_Complemento,
        Estandar,
        Aerolineas,
        Certificado_Destrucción,
        Comercio_Exterior,
        Compra_Venta_Divisas,
        Consumo_Combustibles,
        Donatarias,
        Estado_Cuenta_Bancario,
        Estado_cuenta_combustibles_monederos_electrónicos,
        INE11,
        Educativas_Privadas,
        Leyendas_Fiscales,
        Mis_Cuentas,
        Notarios_Publicos,
        Obras_artes_antigüedades,
        Otros_Derechos_Impuestos,
        Pago_Especie,
        Persona_Física_Integrante_Coordinado,
        Recibo_donativo,
        Venta_Vehiculos,
        Sector_Ventas_Detalle,
        Servicios_construccón,
        SPEI_Tercero_Tercero,
        Sustitución_renovación_vehicular,
        Terceros,
        Turista_Pasajero_Extranjero,
        Vales_Despensa,
        Vehiculo_Usado,
        Recibo_Pago_Salarios,
        Recibo_pago_salarios12,
        Recepcion_Pagos,
        Recepcion_Pagos20,
        Terceros_,
        Carta_Porte,
        Carta_Porte20,
        Carta_Porte30,
        Estado_cuenta_combustibles12,
        Gastos_de_Hidrocarburos,
        Ingresos_de_Hidrocarburos,
        Timbre_Fiscal_Digital,
        Comercio_Exterior11,
        Consumo_Combustibles11,
        Acreditamiento_IEPS
    }
}
