/*
 * Declares an empty class in the FenroRel namespace with no members.
 */
using MediatR;

namespace FenroRel
{
	public class LicenseCheckPlaceholder
	{
	}        
}
