/*
 * Declares an empty class in the Common.src.Enum namespace.
 */
using System;

namespace Common.src.Enum
{
	public class TipoClaveNominaParse
	{
	}
}
