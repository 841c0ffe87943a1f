/*
 * Copies the fields of an ArrendamientoEnFideicomiso complement into a new
 * ArrendamientoEnFideicomisoModel for the PDF layer, with Procedencia and UUID set to empty
 * strings. A failure while copying is logged to the console and not rethrown, so callers always
 * get a model, possibly only partly filled.
 */
using AutoMapper;
using Common.src.Model.Retencion;
using VersionImpresaPDF.IO.PDF.Completo.V32.Vigente;
using VersionImpresaPDF.src.Qr;
using System;
using CFDI.src.Complementos.ArrendamientoEnFideicomiso;
using Common.Loggin;
using Common.src.Enum;

namespace VersionImpresaPDF.src.Mappers.Retenciones
{
    public class ArrendamientoEnFideicomisoExtension
    {
        public static ArrendamientoEnFideicomisoModel MapingCFDIToModel(ArrendamientoEnFideicomiso arrendamientoEnFideicomiso)
        {
            ArrendamientoEnFideicomisoModel out_arrendamientoEnFideicomisoModel = new ArrendamientoEnFideicomisoModel();
            try
            {
                // If the complement is null, Version becomes null and the next line throws. The
                // exception is caught, and the returned model has every field unset.
                out_arrendamientoEnFideicomisoModel.Version = arrendamientoEnFideicomiso?.getVersion();
                out_arrendamientoEnFideicomisoModel.PagProvEfecPorFiduc = arrendamientoEnFideicomiso.getPagProvEfecPorFiduc();
                out_arrendamientoEnFideicomisoModel.RendimFideicom = arrendamientoEnFideicomiso.getRendimFideicom();
                out_arrendamientoEnFideicomisoModel.DeduccCorresp = arrendamientoEnFideicomiso.getDeduccCorresp();
                out_arrendamientoEnFideicomisoModel.MontTotRet = arrendamientoEnFideicomiso.getMontTotRet();
                out_arrendamientoEnFideicomisoModel.MontResFiscDistFibras = arrendamientoEnFideicomiso.getMontResFiscDistFibras();
                out_arrendamientoEnFideicomisoModel.MontOtrosConceptDistr = arrendamientoEnFideicomiso.getMontOtrosConceptDistr();
                out_arrendamientoEnFideicomisoModel.DescrMontOtrosConceptDistr = arrendamientoEnFideicomiso?.getDescrMontOtrosConceptDistr();
                out_arrendamientoEnFideicomisoModel.Procedencia = "";
                out_arrendamientoEnFideicomisoModel.UUID = "";
            }
            catch (Exception e)
            {
                // Only the message is logged. The exception is swallowed, so callers cannot tell a
                // failed mapping from a complete one.
                LoggerService.LogError("Error en mapear el ArrendamientoEnFideicomiso | " + e.Message, TipoLog.LOG_CONSOLE);
            }
            return out_arrendamientoEnFideicomisoModel;
        }
    }
}
