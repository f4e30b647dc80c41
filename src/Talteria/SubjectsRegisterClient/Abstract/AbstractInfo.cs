/*
 * Empty common base class for the Company and Address data holders.
 */
namespace Talteria.SubjectsRegisterClient.Abstract
{
	public class AbstractInfo
	{
		public AbstractInfo()
		{
		}
	}
}
