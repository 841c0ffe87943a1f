/*
 * Lists the CFDI complement types, each with a Description attribute that gives its display text.
 * No member sets an explicit number, so values follow declaration order from 0, and inserting or
 * reordering members changes any stored numeric value.
 */
using System;
using System.ComponentModel;

namespace Common.src.Enum
{
    public enum ComplementoFIEL
    {
        /// <summary>
        /// SinComplemnto is value 0, the enum default, so an unset field of this type reads as "Sin
        /// complemento".
        /// </summary>
        [Description("Sin complemento")]
        SinComplemnto,
        [Description("Acreditamiento de IEPS")]
        acreditamientoieps10,
        [Description("Aerolíneas")]
        aerolineas,
        [Description("Certificado de Destrucción")]
        certificadodedestruccion,
        [Description("CFDI de Registro Fiscal")]
        cfdiregistrofiscal,
        [Description("Comercio Exterior Versíon 1.0")]
        comercioexterior10,
        [Description("Comercio Exterior Versíon 1.1")]
        comercioexterior11,
        [Description("Comprobante")]
        comprobante,
        [Description("Consumo de Combustibles")]
        consumodecombustibles,
        [Description("Consumo de Combustibles 1.1")]
        consumodecombustibles11,
        [Description("Detallista")]
        detallista,
        [Description("Divisas")]
        divisas,
        [Description("Donatarias 1.1")]
        donat11,
        [Description("Estado de cuenta de combustibles 1.1")]
        ecc11,
        [Description("Estado de cuenta de combustibles 1.2")]
        ecc12,
        [Description("Concepto IEDU")]
        iedu,
        [Description("Impuesto Local")]
        implocal,
        [Description("INE 11")]
        ine11,
        [Description("Ingresos Hidrocarburos")]
        ingresoshidrocarburos,
        [Description("Leyendas Fiscales")]
        leyendasfisc,
        [Description("Nómina11")]
        nomina11,
        [Description("Nómina12")]
        nomina12,
        [Description("Notarios publicos")]
        notariospublicos,
        [Description("Pagos 10")]
        pagos10,
        [Description("Pago en Especie")]
        pagoenespecie,
        [Description("Obras de artes plásticas y antigüedades")]
        obrasarteantiguedades,
        [Description("PFintegrante Coordinado")]
        pfic,
        /// <summary>
        /// This member and Sustitución_renovación_vehicular are separate members with separate
        /// numeric values, even though their descriptions are close.
        /// </summary>
        [Description("Renovación y sustitución vehiculos")]
        renovacionysustitucionvehiculos,
        [Description("Servicio Parcial Construcción")]
        servicioparcialconstruccion,
        [Description("SPEI de Tercero a Tercero")]
        spei,
        /// <summary>
        /// The member name holds accented letters and underscores, which C# allows in identifiers,
        /// so ToString and Enum.Parse work with exactly this text.
        /// </summary>
        [Description("Sustitución y renovación vehicular")]
        Sustitución_renovación_vehicular,
        [Description("Terceros 11")]
        terceros11,
        [Description("Turista o Pasajero Extranjero")]
        turistapasajeroextranjero,
        [Description("Vales de Despensa")]
        valesdedespensa,
        [Description("Vehí\u00ADculo Usado")]
        vehiculousado,
        [Description("Venta Vehí\u00ADculos 11")]
        ventavehiculos11
    }
}
