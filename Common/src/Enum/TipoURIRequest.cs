using System;

namespace Common.src.Enum
{
    /// <summary>
    /// Request URI kind: XML, Metadata, or Folio.
    /// </summary>
    public enum TipoURIRequest
    {
        XML,
        Metadata,
        Folio
    }
}
