/*
 * Supplies two SQL batches that delete rows from Comprobantes and from every listed related table.
 * One batch is scoped to a single UUID within a Procedencia, the other to a whole Procedencia.
 * Neither method touches a database: each only returns text, and the caller must bind
 * @Procedencia, plus @UUID for the first, and execute it. Both batches list the same tables in
 * nearly the same order, ending with Comprobantes. A table added to one list therefore normally
 * belongs in the other at the matching position, or one kind of deletion would leave its rows
 * behind.
 */
namespace Common.src.Utilerias
{
    /// <summary>
    /// Holds no state. Both members are static and only build strings, so calls do not affect each
    /// other and need no setup or order.
    /// </summary>
    public class EliminarCascadaComprobante
    {
        /// <summary>
        /// Every statement filters on both UUID and Procedencia, so rows with the same UUID under
        /// another Procedencia are left in place. A UUID with no rows makes each statement affect
        /// zero rows rather than fail. The text has no transaction statements, so whether an error
        /// part-way leaves the earlier deletes applied depends on how the caller runs the batch.
        /// </summary>
        public static string eliminaraCascadaComprobanteUUIDAndProcedencia()
        {
            // The list runs from detail tables to the tables their names group them under. For
            // example, ConceptoImpuestosRetenidos and ConceptoImpuestosTrasladados come before
            // Conceptos, PagoImpuesto before Pago and then Pagos, V12Percepcion before
            // V12Percepciones, and comercioMercanciaDescripcionesEspecificas before
            // comercioMercancia. Comprobantes comes last. A new table should be inserted ahead of
            // the table it belongs under, keeping Comprobantes at the end. Some pieces end in ";"
            // with no following space, which still separates the statements because the semicolon
            // is the delimiter.
            string queryDelete = "DELETE FROM CFDIRelacionado WHERE UUID = @UUID AND Procedencia = @Procedencia; " +
                "DELETE FROM CFDIRelacionados WHERE UUID = @UUID AND Procedencia = @Procedencia; " +
                "DELETE FROM InformacionGlobal WHERE UUID = @UUID AND Procedencia = @Procedencia; " +
                "DELETE FROM parcialConstruccionInmueble WHERE UUID = @UUID AND Procedencia = @Procedencia; " +
                "DELETE FROM parcialConstruccion WHERE UUID = @UUID AND Procedencia = @Procedencia; " +
                "DELETE FROM AerolineaCargos WHERE UUID = @UUID AND   Procedencia = @Procedencia; " +
                "DELETE FROM AerolineaOtrosCargos WHERE UUID = @UUID AND  Procedencia = @Procedencia; " +
                "DELETE FROM Aerolineas WHERE UUID = @UUID AND  Procedencia = @Procedencia; " +
                "DELETE FROM InstitucionesEducativasPrivadas WHERE UUID = @UUID AND Procedencia = @Procedencia; " +
                "DELETE FROM ACuentaTerceros WHERE UUID = @UUID AND Procedencia = @Procedencia; " +
                "DELETE FROM PorCuentaTercerosRetenidos WHERE UUID = @UUID AND Procedencia = @Procedencia; " +
                "DELETE FROM PorCuentaTercerosTrasladados WHERE UUID = @UUID AND Procedencia = @Procedencia; " +
                "DELETE FROM PorCuentaTerceros WHERE UUID = @UUID AND Procedencia = @Procedencia; " +
                "DELETE FROM ConceptoImpuestosRetenidos WHERE UUID = @UUID AND Procedencia = @Procedencia; " +
                "DELETE FROM ConceptoImpuestosTrasladados WHERE UUID = @UUID AND Procedencia = @Procedencia; " +
                "DELETE FROM Conceptos WHERE UUID = @UUID AND Procedencia = @Procedencia; " +
                "DELETE FROM ImpuestosRetenidos WHERE UUID = @UUID AND Procedencia = @Procedencia; " +
                "DELETE FROM ImpuestosTrasladados WHERE UUID = @UUID AND Procedencia = @Procedencia; " +
                "DELETE FROM Impuestos WHERE UUID = @UUID AND Procedencia = @Procedencia; " +
                "DELETE FROM TimbreFiscal WHERE UUID = @UUID AND  Procedencia = @Procedencia; " +
                "DELETE FROM PagoImpuestosRetenidos WHERE UUID = @UUID AND Procedencia = @Procedencia; " +
                "DELETE FROM PagoImpuestosTrasladados WHERE UUID = @UUID AND Procedencia = @Procedencia; " +
                "DELETE FROM PagoImpuesto WHERE UUID = @UUID AND Procedencia = @Procedencia; " +
                "DELETE FROM PagoTrasladosDR WHERE UUID = @UUID AND Procedencia = @Procedencia; " +
                "DELETE FROM PagoRetencionesDR WHERE UUID = @UUID AND Procedencia = @Procedencia; " +
                "DELETE FROM PagoDocumentosRelacionados WHERE UUID = @UUID AND Procedencia = @Procedencia; " +
                "DELETE FROM PagosTotales WHERE UUID = @UUID AND Procedencia = @Procedencia; " +
                "DELETE FROM Pago WHERE UUID = @UUID AND Procedencia = @Procedencia; " +
                "DELETE FROM Pagos WHERE UUID = @UUID AND Procedencia = @Procedencia; " +
                "DELETE FROM V12AccionesTitulos WHERE UUID = @UUID AND Procedencia = @Procedencia; " +
                "DELETE FROM V12CompensacionSaldosFavor WHERE UUID = @UUID AND Procedencia = @Procedencia; " +
                "DELETE FROM V12JubilacionPensionRetiros WHERE UUID = @UUID AND Procedencia = @Procedencia; " +
                "DELETE FROM V12SeparacionIndemnizacion WHERE UUID = @UUID AND Procedencia = @Procedencia; " +
                "DELETE FROM V12HorasExtra WHERE UUID = @UUID AND Procedencia = @Procedencia; " +
                "DELETE FROM V12SubsidioEmpleo WHERE UUID = @UUID AND Procedencia = @Procedencia; " +
                "DELETE FROM V12Percepcion WHERE UUID = @UUID AND Procedencia = @Procedencia; " +
                "DELETE FROM V12Deduccion WHERE UUID = @UUID AND Procedencia = @Procedencia; " +
                "DELETE FROM V12EntidadSNCF WHERE UUID = @UUID AND Procedencia = @Procedencia; " +
                "DELETE FROM V12Empleados WHERE UUID = @UUID AND Procedencia = @Procedencia; " +
                "DELETE FROM V12Patron WHERE UUID = @UUID AND Procedencia = @Procedencia; " +
                "DELETE FROM V12SubContrataciones WHERE UUID = @UUID AND Procedencia = @Procedencia; " +
                "DELETE FROM V12Incapacidades WHERE UUID = @UUID AND Procedencia = @Procedencia; " +
                "DELETE FROM V12Deducciones WHERE UUID = @UUID AND Procedencia = @Procedencia; " +
                "DELETE FROM V12Percepciones WHERE UUID = @UUID AND Procedencia = @Procedencia; " +
                "DELETE FROM V12OtrosPagos WHERE UUID = @UUID AND Procedencia = @Procedencia; " +
                "DELETE FROM Receptores WHERE UUID = @UUID AND Procedencia = @Procedencia; " +
                "DELETE FROM Emisores WHERE UUID = @UUID AND Procedencia = @Procedencia;" +
                "DELETE FROM V12Nominas WHERE UUID = @UUID AND Procedencia = @Procedencia; " +
                "DELETE FROM V11Deduccion WHERE UUID = @UUID AND Procedencia = @Procedencia; " +
                "DELETE FROM V11Percepcion WHERE UUID = @UUID AND Procedencia = @Procedencia; " +
                "DELETE FROM V11Percepciones WHERE UUID = @UUID AND Procedencia = @Procedencia; " +
                "DELETE FROM V11HorasExtra WHERE UUID = @UUID AND Procedencia = @Procedencia; " +
                "DELETE FROM V11Incapacidades WHERE UUID = @UUID AND Procedencia = @Procedencia; " +
                "DELETE FROM V11Deducciones WHERE UUID = @UUID AND Procedencia = @Procedencia; " +
                "DELETE FROM V11Nominas WHERE UUID = @UUID AND Procedencia = @Procedencia; " +
                "DELETE FROM impuestosRetenidosLocales WHERE UUID = @UUID AND Procedencia = @Procedencia; " +
                "DELETE FROM impuestosTrasladadosLocales WHERE UUID = @UUID AND Procedencia = @Procedencia; " +
                "DELETE FROM impuestosLocales WHERE UUID = @UUID AND Procedencia = @Procedencia; " +
                "DELETE FROM leyenda WHERE UUID = @UUID AND Procedencia = @Procedencia;" +
                "DELETE FROM leyendasFiscales WHERE UUID = @UUID AND Procedencia = @Procedencia; " +
                "DELETE FROM comercioMercanciaDescripcionesEspecificas WHERE UUID = @UUID AND Procedencia = @Procedencia;" +
                "DELETE FROM comercioMercancia WHERE UUID = @UUID AND Procedencia = @Procedencia;" +
                "DELETE FROM comercioReceptores WHERE UUID = @UUID AND Procedencia = @Procedencia;" +
                "DELETE FROM comercioEmisores WHERE UUID = @UUID AND Procedencia = @Procedencia;" +
                "DELETE FROM comercioDestinatarioDomicilio WHERE UUID = @UUID AND Procedencia = @Procedencia;" +
                "DELETE FROM comercioPropietarios WHERE UUID = @UUID AND Procedencia = @Procedencia;" +
                "DELETE FROM comercioDestinatarios WHERE UUID = @UUID AND Procedencia = @Procedencia;" +
                "DELETE FROM comercioExterior WHERE UUID = @UUID AND Procedencia = @Procedencia;" +
                "DELETE FROM Comprobantes WHERE UUID = @UUID AND Procedencia = @Procedencia; ";

            // The whole batch goes back as one string. Every statement references both parameters,
            // so they must be bound on whatever command runs it.
            return queryDelete;
        }

        public static string eliminaraCascadaComprobanteProcedencia()
        {
            // Under standard SQL null comparison, a null @Procedencia matches no rows, so nothing
            // is deleted. A value that matches no rows likewise makes every statement affect zero
            // rows.
            string queryDelete = "DELETE FROM CFDIRelacionado WHERE Procedencia = @Procedencia; " +
                "DELETE FROM CFDIRelacionados WHERE Procedencia = @Procedencia; " +
                "DELETE FROM InformacionGlobal WHERE  Procedencia = @Procedencia; " +
                "DELETE FROM parcialConstruccionInmueble WHERE Procedencia = @Procedencia; " +
                "DELETE FROM parcialConstruccion WHERE  Procedencia = @Procedencia; " +
                "DELETE FROM AerolineaCargos WHERE  Procedencia = @Procedencia; " +
                "DELETE FROM AerolineaOtrosCargos WHERE  Procedencia = @Procedencia; " +
                "DELETE FROM Aerolineas WHERE  Procedencia = @Procedencia; " +
                "DELETE FROM InstitucionesEducativasPrivadas WHERE Procedencia = @Procedencia; " +
                "DELETE FROM ACuentaTerceros WHERE Procedencia = @Procedencia; " +
                "DELETE FROM PorCuentaTercerosRetenidos WHERE Procedencia = @Procedencia; " +
                "DELETE FROM PorCuentaTercerosTrasladados WHERE Procedencia = @Procedencia; " +
                "DELETE FROM PorCuentaTerceros WHERE Procedencia = @Procedencia; " +
                "DELETE FROM ConceptoImpuestosRetenidos WHERE Procedencia = @Procedencia; " +
                "DELETE FROM ConceptoImpuestosTrasladados WHERE Procedencia = @Procedencia; " +
                "DELETE FROM Conceptos WHERE Procedencia = @Procedencia; " +
                "DELETE FROM ImpuestosRetenidos WHERE Procedencia = @Procedencia; " +
                "DELETE FROM ImpuestosTrasladados WHERE Procedencia = @Procedencia; " +
                "DELETE FROM Impuestos WHERE Procedencia = @Procedencia; " +
                "DELETE FROM TimbreFiscal WHERE  Procedencia = @Procedencia; " +
                "DELETE FROM PagoImpuestosRetenidos WHERE Procedencia = @Procedencia; " +
                "DELETE FROM PagoImpuestosTrasladados WHERE Procedencia = @Procedencia; " +
                "DELETE FROM PagoImpuesto WHERE Procedencia = @Procedencia; " +
                "DELETE FROM PagoRetencionesDR WHERE Procedencia = @Procedencia; " +
                "DELETE FROM PagoTrasladosDR WHERE Procedencia = @Procedencia; " +
                "DELETE FROM PagoDocumentosRelacionados WHERE Procedencia = @Procedencia; " +
                "DELETE FROM PagosTotales WHERE Procedencia = @Procedencia; " +
                "DELETE FROM Pago WHERE Procedencia = @Procedencia; " +
                "DELETE FROM Pagos WHERE Procedencia = @Procedencia; " +
                "DELETE FROM V12AccionesTitulos WHERE Procedencia = @Procedencia; " +
                "DELETE FROM V12CompensacionSaldosFavor WHERE Procedencia = @Procedencia; " +
                "DELETE FROM V12JubilacionPensionRetiros WHERE Procedencia = @Procedencia; " +
                "DELETE FROM V12SeparacionIndemnizacion WHERE Procedencia = @Procedencia; " +
                "DELETE FROM V12HorasExtra WHERE Procedencia = @Procedencia; " +
                "DELETE FROM V12SubsidioEmpleo WHERE Procedencia = @Procedencia; " +
                "DELETE FROM V12Percepcion WHERE Procedencia = @Procedencia; " +
                "DELETE FROM V12Deduccion WHERE Procedencia = @Procedencia; " +
                "DELETE FROM V12EntidadSNCF WHERE Procedencia = @Procedencia; " +
                "DELETE FROM V12Empleados WHERE Procedencia = @Procedencia; " +
                "DELETE FROM V12Patron WHERE Procedencia = @Procedencia; " +
                "DELETE FROM V12SubContrataciones WHERE Procedencia = @Procedencia; " +
                "DELETE FROM V12Incapacidades WHERE Procedencia = @Procedencia; " +
                "DELETE FROM V12Deducciones WHERE Procedencia = @Procedencia; " +
                "DELETE FROM V12Percepciones WHERE Procedencia = @Procedencia; " +
                "DELETE FROM V12OtrosPagos WHERE Procedencia = @Procedencia; " +
                "DELETE FROM Receptores WHERE Procedencia = @Procedencia; " +
                "DELETE FROM Emisores WHERE Procedencia = @Procedencia;" +
                "DELETE FROM V12Nominas WHERE Procedencia = @Procedencia; " +
                "DELETE FROM V11Deduccion WHERE Procedencia = @Procedencia; " +
                "DELETE FROM V11Percepcion WHERE Procedencia = @Procedencia; " +
                "DELETE FROM V11Percepciones WHERE Procedencia = @Procedencia; " +
                "DELETE FROM V11HorasExtra WHERE Procedencia = @Procedencia; " +
                "DELETE FROM V11Incapacidades WHERE Procedencia = @Procedencia; " +
                "DELETE FROM V11Deducciones WHERE Procedencia = @Procedencia; " +
                "DELETE FROM V11Nominas WHERE Procedencia = @Procedencia; " +
                "DELETE FROM impuestosRetenidosLocales WHERE Procedencia = @Procedencia; " +
                "DELETE FROM impuestosTrasladadosLocales WHERE Procedencia = @Procedencia; " +
                "DELETE FROM impuestosLocales WHERE Procedencia = @Procedencia; " +
                "DELETE FROM leyenda WHERE Procedencia = @Procedencia;" +
                "DELETE FROM leyendasFiscales WHERE Procedencia = @Procedencia; " +
                "DELETE FROM comercioMercanciaDescripcionesEspecificas WHERE  Procedencia = @Procedencia;" +
                "DELETE FROM comercioMercancia WHERE  Procedencia = @Procedencia;" +
                "DELETE FROM comercioReceptores WHERE  Procedencia = @Procedencia;" +
                "DELETE FROM comercioEmisores WHERE Procedencia = @Procedencia;" +
                "DELETE FROM comercioDestinatarioDomicilio WHERE  Procedencia = @Procedencia;" +
                "DELETE FROM comercioPropietarios WHERE  Procedencia = @Procedencia;" +
                "DELETE FROM comercioDestinatarios WHERE  Procedencia = @Procedencia;" +
                "DELETE FROM comercioExterior WHERE  Procedencia = @Procedencia;" +
                "DELETE FROM Comprobantes WHERE Procedencia = @Procedencia; ";

            // Like the first method, this returns text only; the deletions happen when a caller
            // executes it.
            return queryDelete;
        }
    }
}
