/*
 * Empty abstract subclass exposing the portal Cultures control in this namespace.
 */
namespace Dorledex
{
	using ASPNetPortal;

	public abstract class Cultures : ASPNetPortal.Cultures
	{
	}
}
