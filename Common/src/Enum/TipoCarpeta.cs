/*
 * Names the working folders, from DB and logs to downloads and SAT documents, with implicit values
 * following declaration order.
 */
using System;

namespace Common.src.Enum
{
    public enum TipoCarpeta
    {
        DB,
        log,
        PDF,
        REPORTES,
        temp,
        XMLs,
        ZIP,
        scripts,
        XSLT,
        Config,
        CertificadoPFX,
        ZIPWSSAT,
        Plantillas,
        IMG,
        Exportacion,
        Descargas,
        Respaldos,
        Logos,
        CSRV2,
        DocumentoSAT
    }
}
