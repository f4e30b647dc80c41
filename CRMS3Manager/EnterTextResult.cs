/*
 * Carries a text prompt's outcome: whether cancelled, and entered text.
 */
namespace CRMS3Manager
{
	public class EnterTextResult
	{
		public bool Cancel;
		public string Text;

		public EnterTextResult(bool cancel, string text)
		{
			this.Cancel = cancel;
			this.Text = text;
		}
	}
}
