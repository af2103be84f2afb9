// Pending (lead): names owned by other areas that the settings store needs before those areas land.
internal static partial class OurSupport
{
    public static string PurchaseUrl { get { return ""; } }
}

partial class MaxFilesForm
{
    System.Windows.Forms.Label label1;

    void InitializeComponent()
    {
        label1 = new System.Windows.Forms.Label { Dock = System.Windows.Forms.DockStyle.Fill };
        Controls.Add(label1);
    }
}
