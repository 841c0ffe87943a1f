/*
 * Licensing schemes numbered from 1, so the default value 0 is not a named member. Each EnumMember
 * value sets the text that DataContract serialization writes and reads for that member.
 */
using System;
using System.Runtime.Serialization;

namespace Common.src.Enum
{
    public enum TipoLicenciamiento
    {
        [EnumMember(Value = "ISO")]
        ISO = 1,
        [EnumMember(Value = "CSUATH")]
        CSUATH = 2,
        [EnumMember(Value = "BASIC")]
        BASIC = 3,
        [EnumMember(Value = "PREPAGO")]
        PREPAGO = 4,
        [EnumMember(Value = "POSTPAGO")]
        POSTPAGO = 5
    }
}
