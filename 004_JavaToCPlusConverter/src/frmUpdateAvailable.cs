/// <summary>
/// Premium Edition: points to the download page for the newest version.
/// </summary>
internal class frmUpdateAvailable : WebPageNotice
{
	public frmUpdateAvailable() : base("Install the Newest Version", "Version " + App.Version + " of " + App.ProductName + " is installed. The newest version can be downloaded from our web site.", "&Download")
	{
	}
}
