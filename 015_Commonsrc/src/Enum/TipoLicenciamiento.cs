using System;
using System.Runtime.Serialization;

namespace Common.src.Enum
{
    /// <summary>
    /// Serializers that honor EnumMember write the text value; zero has no member.
    /// </summary>
    public enum TipoLicenciamiento
    {
        [EnumMember(Value = "ISO")]
        ISO = 1,
        [EnumMember(Value = "CSUATH")]
        CSUATH = 2
    }
}
