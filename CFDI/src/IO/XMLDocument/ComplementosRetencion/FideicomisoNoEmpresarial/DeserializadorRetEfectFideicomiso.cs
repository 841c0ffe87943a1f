/*
 * Reads the MontRetRelPagFideic and DescRetRelPagFideic attributes from one node into a new
 * RetEfectFideicomiso. Both are read before the object is created, so if either read throws, the
 * error is logged and null is returned. Nothing here checks the node's name or namespace, so that
 * is left to the caller.
 */
using System;
using System.Xml;
using CFDI.src.Complementos.FideicomisoNoEmpresarial;
using Common.Loggin;
using static CFDI.src.Utils.XMLDocumentUtil;
using Common.src.Enum;

namespace CFDI.src.IO.XMLDocument.ComplementosRetencion.FideicomisoNoEmpresarial
{
    public class DeserializadorRetEfectFideicomiso
    {
        public RetEfectFideicomiso deserializar(XmlNode xDeduccOSalidas)
        {
            RetEfectFideicomiso retEfect = null;
            try
            {
                double montRet = isAttributeOptionalDouble(xDeduccOSalidas, "MontRetRelPagFideic");
                String descRet = xDeduccOSalidas.isAttributeOptional("DescRetRelPagFideic");
                retEfect = new RetEfectFideicomiso();
                retEfect.setMontRetRelPagFideic(montRet);
                retEfect.setDescRetRelPagFideic(descRet);
            }
            catch (Exception dr)
            {
                LoggerService.LogError("Error en Deserializar Complemento FideicomisoNoEmpresarial | RetEfectFideicomiso | " + dr.Message, TipoLog.LOG_INFO);
            }
            return retEfect;
        }
    }
}
