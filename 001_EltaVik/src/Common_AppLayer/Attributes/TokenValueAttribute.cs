/*
 * Marker attribute with no members, put on the property that holds a token's value.
 */
using System;

namespace Common_AppLayer.Attributes
{
	public class TokenValueAttribute : Attribute
	{
	}
}
