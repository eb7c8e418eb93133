/*
 * Declares a ConfigurationFile subclass that adds no members of its own.
 */
using PELRENIX.STB.Utilities;

namespace Ut2Interface
{
	public class ut2StandaloneConfig : ConfigurationFile
	{
	}
}
