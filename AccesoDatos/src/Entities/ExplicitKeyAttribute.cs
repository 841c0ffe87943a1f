/*
 * A marker attribute with no members, so applying it adds no data or behavior.
 */
using System;

namespace AccesoDatos.Entities
{
    class ExplicitKeyAttribute : Attribute
    {
    }
}
