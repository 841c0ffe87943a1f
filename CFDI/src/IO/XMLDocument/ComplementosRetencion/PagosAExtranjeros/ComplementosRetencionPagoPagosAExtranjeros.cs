/*
 * Turns foreign-payment retention complement XML into Beneficiario and NoBeneficiario objects and
 * attaches them to a PagosAExtranjeros instance. Each class pairs a node-list walker with a
 * per-node deserializar method. The walker hands every node to deserializar and passes the result
 * to the matching setter on the shared PagosAExtranjeros object. deserializar reads the optional
 * attributes first and only then builds and fills the object, so an exception while reading leaves
 * the result null. The error is logged, and that null is still passed to the setter.
 */
using CFDI.src.Utils;
using Common.Loggin;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.ComplementosRetencion.PagosAExtranjeros
{
    public class DeserializadorBeneficiario
    {
        public void nodeBeneficiario(XmlNodeList nodePagosAExtranjeros, CFDI.src.Complementos.PagosAExtranjeros.PagosAExtranjeros pagosAExtranjeros)
        {
            foreach (XmlNode node in nodePagosAExtranjeros)
            {
                // A node whose parsing failed yields null here, and the setter is still called
                // with it. With several nodes, the setter runs once per node in document order.
                CFDI.src.Complementos.PagosAExtranjeros.Beneficiario beneficiario = deserializar(node);
                pagosAExtranjeros.setBeneficiario(beneficiario);
            }
        }

        public CFDI.src.Complementos.PagosAExtranjeros.Beneficiario deserializar(XmlNode xBeneficiario)
        {
            CFDI.src.Complementos.PagosAExtranjeros.Beneficiario beneficiario = null;
            try
            {
                // All attributes are read before the object is created. A failure on any of them,
                // including the MontRetExtDivExt read, therefore returns null rather than a
                // partial Beneficiario.
                string rfc = XMLDocumentUtil.isAttributeOptional(xBeneficiario, "RFC");
                string curp = XMLDocumentUtil.isAttributeOptional(xBeneficiario, "CURP");
                string nomDenRazSocB = XMLDocumentUtil.isAttributeOptional(xBeneficiario, "NomDenRazSocB");
                double montRetExtDivExt = XMLDocumentUtil.isAttributeOptionalDouble(xBeneficiario, "MontRetExtDivExt");
                string conceptoPago = XMLDocumentUtil.isAttributeOptional(xBeneficiario, "ConceptoPago");
                string descripcionConcepto = XMLDocumentUtil.isAttributeOptional(xBeneficiario, "DescripcionConcepto");

                beneficiario = new CFDI.src.Complementos.PagosAExtranjeros.Beneficiario();
                beneficiario.setRFC(rfc);
                beneficiario.setConceptoPago(conceptoPago);
                beneficiario.setDescripcionConcepto(descripcionConcepto);
                beneficiario.setCURP(curp);
                beneficiario.setNomDenRazSocB(nomDenRazSocB);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en Deserializar Complemento PagosAExtranjeros | Beneficiario" + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return beneficiario;
        }
    }

    public class DeserializadorNoBeneficiario
    {
        public void nodeNoBeneficiario(XmlNodeList nodePagosAExtranjeros, CFDI.src.Complementos.PagosAExtranjeros.PagosAExtranjeros pagosAExtranjeros)
        {
            foreach (XmlNode node in nodePagosAExtranjeros)
            {
                // Same pattern as nodeBeneficiario: one setNoBeneficiario call per node, possibly
                // with null.
                CFDI.src.Complementos.PagosAExtranjeros.NoBeneficiario noBeneficiario = deserializar(node);
                pagosAExtranjeros.setNoBeneficiario(noBeneficiario);
            }
        }

        public CFDI.src.Complementos.PagosAExtranjeros.NoBeneficiario deserializar(XmlNode xNoBeneficiario)
        {
            // Remains null when reading PaisDeResidParaEfecFisc, ConceptoPago or
            // DescripcionConcepto throws, because construction comes after the reads.
            CFDI.src.Complementos.PagosAExtranjeros.NoBeneficiario noBeneficiario = null;
            try
            {
                string paisDeResidParaEfecFisc = XMLDocumentUtil.isAttributeOptional(xNoBeneficiario, "PaisDeResidParaEfecFisc");
                string conceptoPago = XMLDocumentUtil.isAttributeOptional(xNoBeneficiario, "ConceptoPago");
                string descripcionConcepto = XMLDocumentUtil.isAttributeOptional(xNoBeneficiario, "DescripcionConcepto");

                noBeneficiario = new CFDI.src.Complementos.PagosAExtranjeros.NoBeneficiario();
                noBeneficiario.setPaisDeResidParaEfecFisc(paisDeResidParaEfecFisc);
                noBeneficiario.setConceptoPago(conceptoPago);
                noBeneficiario.setDescripcionConcepto(descripcionConcepto);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en Deserializar Complemento PagosAExtranjeros | NoBeneficiario" + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return noBeneficiario;
        }
    }
}
