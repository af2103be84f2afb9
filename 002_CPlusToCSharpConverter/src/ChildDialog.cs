/// <summary>
/// Form base class that gives each direct child control a Segoe UI 9 font on load and paints the
/// client area with a vertical gradient between two system colors.
/// </summary>
internal class ChildDialog : System.Windows.Forms.Form
{
    protected override void OnLoad(System.EventArgs e)
    {
        base.OnLoad(e);
        // Only direct children are visited here; controls nested in containers are not set one by
        // one.
        foreach (object control in this.Controls)
        {
            ((System.Windows.Forms.Control)control).Font = new System.Drawing.Font("Segoe UI", 9);
        }
    }

    protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
    {
        // Both sizes are checked because a LinearGradientBrush cannot be built from an empty
        // rectangle, as when the form is minimized.
        if (this.ClientRectangle.Width > 0)
        {
        if (this.ClientRectangle.Height > 0)
        {
            // Draw a gradient background.
            using (System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(this.ClientRectangle, gradientStartColor, gradientEndColor, 90))
            {
                e.Graphics.FillRectangle(brush, this.ClientRectangle);
            }
        }
        }
    }

    /// <summary>
    /// The angle of 90 runs this color at the top to the end color at the bottom.
    /// </summary>
    private readonly System.Drawing.Color gradientStartColor = System.Drawing.SystemColors.Control;
    private readonly System.Drawing.Color gradientEndColor = System.Drawing.SystemColors.InactiveBorder;
}
