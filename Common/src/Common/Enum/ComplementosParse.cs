/*
 * Converts complement values between three forms: an enum member to its numeric key as text, a
 * member name to the enum member, and a member name to a Spanish display description. The three
 * methods are static switch tables with no shared state, so they can be called in any order. A
 * common chain is name → parseNombreToEnum → parseToEnumToClave, with parseNombreToDescripcion
 * giving the label for the same name. Each method throws a plain System.Exception for input
 * outside its table. The name tables and the key table do not cover the same set:
 * Acreditamiento_IEPS passes both name lookups but has no key.
 */
using System;

namespace Common.Enum
{
    /// <summary>
    /// Maps complements to their numeric keys, from display names to enum values, and from names to
    /// descriptions.
    /// </summary>
    public class ComplementosParse
    {

        /// <summary>
        /// Each key except Sin_Complemento is a power of two, so keys can be combined as bit flags;
        /// the larger ones need more than 32 bits (17179869184 = 2^34). Keys are returned as text.
        /// </summary>
        public static string parseToEnumToClave(Complemento complemento)
        {
            // The starting value is overwritten by every case, and the default case throws, so no
            // path returns it.
            string clave = "";
            // The switch matches on the enum value, so an integer cast to Complemento that equals
            // no listed member also reaches default and throws.
            switch (complemento)
            {
                // -1 marks "no complement" and is not a flag bit.
                case Complemento.Sin_Complemento:
                    clave = "-1";
                    break;
                case Complemento.Estandar:
                    // Estandar is 2^3 = 8. Combined with Terceros (32768 = 2^15), the flag sum is
                    // 8 + 32768 = 32776. Each bit can be tested separately because no two keys in
                    // this switch share a bit.
                    clave = "8";
                    break;
                case Complemento.Aerolineas:
                    clave = "8388608";
                    break;
                case Complemento.Certificado_Destrucción:
                    clave = "1073741824";
                    break;
                case Complemento.Comercio_Exterior:
                    clave = "17179869184";
                    break;
                case Complemento.Compra_Venta_Divisas:
                    // Cases are not in numeric key order. Order has no effect on the result,
                    // because each member matches exactly one case.
                    clave = "4";
                    break;
                case Complemento.Consumo_Combustibles:
                    clave = "16777216";
                    break;
                case Complemento.Donatarias:
                    clave = "64";
                    break;
                case Complemento.Estado_Cuenta_Bancario:
                    clave = "256";
                    break;
                case Complemento.Estado_cuenta_combustibles_monederos_electrónicos:
                    // Estado_cuenta_combustibles_monederos_electrónicos (2^33) and
                    // Estado_cuenta_combustibles12 (2^42) are separate bits, so a mask can hold
                    // either or both.
                    clave = "8589934592";
                    break;
                case Complemento.INE11:
                    clave = "68719476736";
                    break;
                case Complemento.Educativas_Privadas:
                    clave = "1024";
                    break;
                case Complemento.Leyendas_Fiscales:
                    clave = "4096";
                    break;
                case Complemento.Mis_Cuentas:
                    clave = "524288";
                    break;
                case Complemento.Notarios_Publicos:
                    clave = "67108864";
                    break;
                case Complemento.Obras_artes_antigüedades:
                    clave = "536870912";
                    break;
                case Complemento.Otros_Derechos_Impuestos:
                    clave = "2048";
                    break;
                case Complemento.Pago_Especie:
                    clave = "4194304";
                    break;
                case Complemento.Persona_Física_Integrante_Coordinado:
                    clave = "8192";
                    break;
                case Complemento.Recibo_donativo:
                    clave = "128";
                    break;
                case Complemento.Venta_Vehiculos:
                    clave = "2097152";
                    break;
                case Complemento.Sector_Ventas_Detalle:
                    clave = "32";
                    break;
                case Complemento.Servicios_construccón:
                    clave = "268435456";
                    break;
                case Complemento.SPEI_Tercero_Tercero:
                    clave = "16384";
                    break;
                case Complemento.Sustitución_renovación_vehicular:
                    // 2147483648 is 2^31, one more than int.MaxValue. This key and every larger
                    // one must be parsed into a long, because parsing into an int overflows.
                    clave = "2147483648";
                    break;
                case Complemento.Terceros:
                    clave = "32768";
                    break;
                case Complemento.Turista_Pasajero_Extranjero:
                    clave = "16";
                    break;
                case Complemento.Vales_Despensa:
                    clave = "33554432";
                    break;
                case Complemento.Vehiculo_Usado:
                    clave = "134217728";
                    break;
                case Complemento.Recibo_Pago_Salarios:
                    clave = "1048576";
                    break;
                case Complemento.Recibo_pago_salarios12:
                    // Versioned members get bits of their own instead of sharing the base bit:
                    // Recibo_Pago_Salarios is 2^20 while Recibo_pago_salarios12 is 2^37.
                    clave = "137438953472";
                    break;
                case Complemento.Recepcion_Pagos:
                    clave = "549755813888";
                    break;
                case Complemento.Recepcion_Pagos20:
                    // 1125899906842624 is 2^50, and Carta_Porte30 below is 2^51 =
                    // 2251799813685248, the largest key in the table. Both fit in a signed 64-bit
                    // value, whose highest usable bit is 2^62.
                    clave = "1125899906842624";
                    break;
                // Terceros_ is a separate member from Terceros and has its own bit, 65536 = 2^16.
                case Complemento.Terceros_:
                    clave = "65536";
                    break;
                case Complemento.Carta_Porte:
                    // The Carta_Porte members take three separate bits (2^46, 2^47 and 2^51), so a
                    // mask can select one version or any mix of them.
                    clave = "70368744177664";
                    break;
                case Complemento.Carta_Porte20:
                    clave = "140737488355328";
                    break;
                case Complemento.Carta_Porte30:
                    clave = "2251799813685248";
                    break;
                case Complemento.Estado_cuenta_combustibles12:
                    clave = "4398046511104";
                    break;
                case Complemento.Gastos_de_Hidrocarburos:
                    clave = "17592186044416";
                    break;
                case Complemento.Ingresos_de_Hidrocarburos:
                    clave = "35184372088832";
                    break;
                case Complemento.Timbre_Fiscal_Digital:
                    clave = "2199023255552";
                    break;
                case Complemento.Comercio_Exterior11:
                    clave = "274877906944";
                    break;
                case Complemento.Consumo_Combustibles11:
                    clave = "8796093022208";
                    break;
                // Acreditamiento_IEPS has no key, so it lands here and throws.
                default:
                    // A member given a new key needs a power of two not already listed above.
                    // Every listed key is distinct, so reusing one would make two complements
                    // indistinguishable inside a combined mask.
                    throw new Exception("Complemento no permitido");
            }
            // The key is returned as text, so callers that combine flags must parse it first. They
            // must also handle -1 separately: as a signed 64-bit value it has every bit set and
            // would match any mask test.
            return clave;


        }

        /// <summary>
        /// Exact, case-sensitive match on the enum member name; an unknown name throws instead of
        /// returning the Sin_Complemento default.
        /// </summary>
        public static Complemento parseNombreToEnum(string nombreComplemento)
        {
            // Every case overwrites this value and the default case throws, so Sin_Complemento
            // comes back only for the literal name "Sin_Complemento".
            Complemento retorno = Complemento.Sin_Complemento;
            // C# compares string case labels by ordinal equality, so "estandar" in lower case
            // falls to default and throws. A null name matches no label either and also throws.
            switch (nombreComplemento)
            {
                case "Sin_Complemento":
                    retorno = Complemento.Sin_Complemento;
                    break;
                case "Estandar":
                    retorno = Complemento.Estandar;
                    break;
                // Accepted here even though parseToEnumToClave has no case for this member. The
                // name → enum step succeeds, but a following key lookup for it throws.
                case "Acreditamiento_IEPS":
                    retorno = Complemento.Acreditamiento_IEPS;
                    break;
                case "Aerolineas":
                    retorno = Complemento.Aerolineas;
                    break;
                // Accented characters must match character for character, so
                // "Certificado_Destruccion" without the accent is rejected.
                case "Certificado_Destrucción":
                    retorno = Complemento.Certificado_Destrucción;
                    break;
                case "Comercio_Exterior":
                    retorno = Complemento.Comercio_Exterior;
                    break;
                case "Consumo_Combustibles":
                    retorno = Complemento.Consumo_Combustibles;
                    break;
                case "Donatarias":
                    retorno = Complemento.Donatarias;
                    break;
                case "Estado_Cuenta_Bancario":
                    retorno = Complemento.Estado_Cuenta_Bancario;
                    break;
                case "Estado_cuenta_combustibles_monederos_electrónicos":
                    retorno = Complemento.Estado_cuenta_combustibles_monederos_electrónicos;
                    break;
                case "INE11":
                    retorno = Complemento.INE11;
                    break;
                case "Educativas_Privadas":
                    retorno = Complemento.Educativas_Privadas;
                    break;
                case "Leyendas_Fiscales":
                    retorno = Complemento.Leyendas_Fiscales;
                    break;
                case "Mis_Cuentas":
                    retorno = Complemento.Mis_Cuentas;
                    break;
                case "Notarios_Publicos":
                    retorno = Complemento.Notarios_Publicos;
                    break;
                case "Obras_artes_antigüedades":
                    retorno = Complemento.Obras_artes_antigüedades;
                    break;
                case "Otros_Derechos_Impuestos":
                    retorno = Complemento.Otros_Derechos_Impuestos;
                    break;
                case "Pago_Especie":
                    retorno = Complemento.Pago_Especie;
                    break;
                case "Persona_Física_Integrante_Coordinado":
                    retorno = Complemento.Persona_Física_Integrante_Coordinado;
                    break;
                case "Recibo_donativo":
                    retorno = Complemento.Recibo_donativo;
                    break;
                case "Venta_Vehiculos":
                    retorno = Complemento.Venta_Vehiculos;
                    break;
                case "Sector_Ventas_Detalle":
                    retorno = Complemento.Sector_Ventas_Detalle;
                    break;
                // This label must stay spelled exactly like the enum member and like the matching
                // label in parseNombreToDescripcion; changing only one of them makes that name
                // valid in one table and invalid in the other.
                case "Servicios_construccón":
                    retorno = Complemento.Servicios_construccón;
                    break;
                case "SPEI_Tercero_Tercero":
                    retorno = Complemento.SPEI_Tercero_Tercero;
                    break;
                case "Sustitución_renovación_vehicular":
                    retorno = Complemento.Sustitución_renovación_vehicular;
                    break;
                // Terceros and Terceros_ further down are different names. They resolve to
                // different members and, in parseToEnumToClave, to different bits (2^15 and 2^16).
                case "Terceros":
                    retorno = Complemento.Terceros;
                    break;
                case "Turista_Pasajero_Extranjero":
                    retorno = Complemento.Turista_Pasajero_Extranjero;
                    break;
                case "Vales_Despensa":
                    retorno = Complemento.Vales_Despensa;
                    break;
                // This label has a soft hyphen (U+00AD) after "Vehi"; plain "Vehiculo_Usado"
                // is matched by the label below it.
                case "Vehi\u00ADculo_Usado":
                case "Vehiculo_Usado":
                    retorno = Complemento.Vehiculo_Usado;
                    break;
                case "Recibo_Pago_Salarios":
                    retorno = Complemento.Recibo_Pago_Salarios;
                    break;
                case "Recibo_pago_salarios12":
                    retorno = Complemento.Recibo_pago_salarios12;
                    break;
                case "Recepcion_Pagos":
                    retorno = Complemento.Recepcion_Pagos;
                    break;
                case "Recepcion_Pagos20":
                    retorno = Complemento.Recepcion_Pagos20;
                    break;
                case "Carta_Porte":
                    retorno = Complemento.Carta_Porte;
                    break;
                case "Carta_Porte20":
                    retorno = Complemento.Carta_Porte20;
                    break;
                case "Carta_Porte30":
                    retorno = Complemento.Carta_Porte30;
                    break;
                case "Timbre_Fiscal_Digital":
                    retorno = Complemento.Timbre_Fiscal_Digital;
                    break;
                case "Terceros_":
                    retorno = Complemento.Terceros_;
                    break;
                case "Estado_cuenta_combustibles12":
                    retorno = Complemento.Estado_cuenta_combustibles12;
                    break;
                case "Gastos_de_Hidrocarburos":
                    retorno = Complemento.Gastos_de_Hidrocarburos;
                    break;
                case "Ingresos_de_Hidrocarburos":
                    retorno = Complemento.Ingresos_de_Hidrocarburos;
                    break;
                case "Comercio_Exterior11":
                    retorno = Complemento.Comercio_Exterior11;
                    break;
                case "Consumo_Combustibles11":
                    retorno = Complemento.Consumo_Combustibles11;
                    break;
                default:
                    // Same exception type and message as parseToEnumToClave, so a caller catching
                    // it cannot tell from the exception which lookup rejected the input.
                    throw new Exception("Complemento no permitido");
            }
            return retorno;
        }


        /// <summary>
        /// The initial "Sin Complemento" is never returned: each case overwrites it, and unknown
        /// names throw.
        /// </summary>
        public static string parseNombreToDescripcion(string nombreComplemento)
        {
            string retorno = "Sin Complemento";
            // Accepts the same set of names as parseNombreToEnum, including Acreditamiento_IEPS
            // and both Vehiculo_Usado spellings. A name added to one table must be added to the
            // other, or the two will disagree on what is valid.
            switch (nombreComplemento)
            {
                // No complement yields an empty description, not the default text.
                case "Sin_Complemento":
                    retorno = "";
                    break;
                case "Estandar":
                    // Descriptions add the accents and spaces the names leave out; for example,
                    // "Estandar" becomes "Estándar" and "Aerolineas" becomes "Aerolíneas".
                    retorno = "Estándar";
                    break;
                case "Acreditamiento_IEPS":
                    retorno = "Acreditamiento de IEPS";
                    break;
                case "Aerolineas":
                    retorno = "Aerolíneas";
                    break;
                case "Certificado_Destrucción":
                    retorno = "Certificado de Destrucción";
                    break;
                case "Comercio_Exterior":
                    retorno = "Comercio Exterior";
                    break;
                case "Consumo_Combustibles":
                    retorno = "Consumo de Combustibles";
                    break;
                case "Donatarias":
                    retorno = "Donatarias";
                    break;
                case "Estado_Cuenta_Bancario":
                    retorno = "Estado De Cuenta Bancario";
                    break;
                case "Estado_cuenta_combustibles_monederos_electrónicos":
                    retorno = "Estado de cuenta de combustibles de monederos electrónicos";
                    break;
                case "INE11":
                    // Version digits in names become dotted numbers here, as INE11 → "INE 1.1" and
                    // Recibo_pago_salarios12 → "Recibo de Pago de Salarios 1.2".
                    retorno = "INE 1.1";
                    break;
                case "Educativas_Privadas":
                    retorno = "Instituciones Educativas Privadas (Pago de colegiatura)";
                    break;
                case "Leyendas_Fiscales":
                    retorno = "Leyendas Fiscales";
                    break;
                case "Mis_Cuentas":
                    retorno = "Mis Cuentas";
                    break;
                case "Notarios_Publicos":
                    retorno = "Notarios Públicos";
                    break;
                case "Obras_artes_antigüedades":
                    retorno = "Obras de artes y antigüedades";
                    break;
                case "Otros_Derechos_Impuestos":
                    retorno = "Otros Derechos e Impuestos";
                    break;
                case "Pago_Especie":
                    retorno = "Pago en Especie";
                    break;
                case "Persona_Física_Integrante_Coordinado":
                    retorno = "Persona Física Integrante de Coordinado";
                    break;
                case "Recibo_donativo":
                    retorno = "Recibo de donativo";
                    break;
                case "Venta_Vehiculos":
                    retorno = "Venta de Vehiculos";
                    break;
                case "Sector_Ventas_Detalle":
                    retorno = "Sector de Ventas al Detalle (Detallista)";
                    break;
                case "Servicios_construccón":
                    retorno = "Servicios de construcción";
                    break;
                case "SPEI_Tercero_Tercero":
                    retorno = "SPEI de Tercero a Tercero";
                    break;
                case "Sustitución_renovación_vehicular":
                    retorno = "Sustitución y renovación vehicular";
                    break;
                case "Terceros":
                    retorno = "Terceros";
                    break;
                case "Turista_Pasajero_Extranjero":
                    retorno = "Turista o Pasajero Extranjero";
                    break;
                case "Vales_Despensa":
                    retorno = "Vales de Despensa";
                    break;
                // Same soft-hyphen spelling as in parseNombreToEnum; both lookups must keep
                // matching it.
                case "Vehi\u00ADculo_Usado":
                case "Vehiculo_Usado":
                    retorno = "Vehículo Usado";
                    break;
                case "Recibo_Pago_Salarios":
                    retorno = "Recibo de Pago de Salarios";
                    break;
                case "Recibo_pago_salarios12":
                    retorno = "Recibo de Pago de Salarios 1.2";
                    break;
                case "Recepcion_Pagos":
                    // The description for Recepcion_Pagos differs from the one for
                    // Recepcion_Pagos20 only by the accent in "Recepción". Unlike the Carta_Porte
                    // versions, neither text carries a version number.
                    retorno = "Recepcion de Pagos";
                    break;
                case "Recepcion_Pagos20":
                    retorno = "Recepción de Pagos";
                    break;
                case "Carta_Porte":
                    retorno = "Carta Porte";
                    break;
                case "Carta_Porte20":
                    retorno = "Carta Porte 2.0";
                    break;
                case "Carta_Porte30":
                    retorno = "Carta Porte 3.0";
                    break;
                case "Timbre_Fiscal_Digital":
                    retorno = "Timbre Fiscal Digital";
                    break;
                case "Terceros_":
                    // Same text as the Terceros case, so descriptions are not unique and cannot be
                    // mapped back to a single name.
                    retorno = "Terceros";
                    break;
                case "Estado_cuenta_combustibles12":
                    retorno = "Estado de Cuenta Combustibles 1.2";
                    break;
                case "Gastos_de_Hidrocarburos":
                    retorno = "Gastos de Hidrocarburos";
                    break;
                case "Ingresos_de_Hidrocarburos":
                    retorno = "Ingresos de Hidrocarburos";
                    break;
                case "Comercio_Exterior11":
                    retorno = "Comercio Exterior 1.1";
                    break;
                case "Consumo_Combustibles11":
                    retorno = "Consumo De Combustibles 1.1";
                    break;
                default:
                    // The message differs from the other two methods ("no definido" instead of "no
                    // permitido"), but the exception type is the same System.Exception, so only
                    // the message text tells the two apart.
                    throw new Exception("Complemento no definido");
            }
            return retorno;
        }

    }
}
