using System.Threading;

/// <summary>
/// Reports an exception that no handler caught on the UI thread, and lets the program go on.
/// </summary>
internal class UnhandledExceptionHandler
{
	public void OnThreadException(object sender, ThreadExceptionEventArgs e)
	{
		UI.ShowError(e.Exception.ToString());
	}
}
