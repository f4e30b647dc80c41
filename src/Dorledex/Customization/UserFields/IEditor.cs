/*
 * Declares one read-write ControlValue, typed as object so any value fits.
 */
namespace Dorledex.Customization.UserFields
{
	public interface IEditor
	{
		object ControlValue
		{
			get;
			set;
		}
	}
}
