namespace CFDI.src.IO.XMLDocument.Constant
{
    /// <summary>
    /// Namespace of the version 3.0 documents, read by the nested 3.0 and 3.2 readers.
    /// </summary>
    public static class XmlConstants
    {
        public const string NAME_SPACE_CFD_3_0 = "http://www.sat.gob.mx/cfd/3";
    }
}
