/*
 * Declares an abstract, memberless base class that only subclasses can instantiate.
 */
namespace Dorledex.Components
{
    public abstract class BaseControlState
    {
    }
}
