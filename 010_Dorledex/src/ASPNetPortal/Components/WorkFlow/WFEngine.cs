namespace ASPNetPortal.Components.WorkFlow
{
	/// <summary>
	/// The workflow engine. Run is called when the application object is made; the engine has no
	/// background work of its own to start yet (the workflow area adds the process members).
	/// </summary>
	public partial class WFEngine
	{
		public static void Run()
		{
		}
	}
}
