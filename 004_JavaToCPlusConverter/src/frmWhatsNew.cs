/// <summary>
/// Free Edition: points to the web site, which tells what is new in the newest version.
/// </summary>
internal class frmWhatsNew : WebPageNotice
{
	public frmWhatsNew() : base("What's New", "This is the Free Edition of " + App.ProductName + ", version " + App.Version + ". What is new in the newest version is on our web site.", "&Web Site")
	{
	}
}
