/// <summary>
/// Dialogs derive from this to share the gradient background.
/// </summary>
internal class GradientBackgroundForm : System.Windows.Forms.Form
{
    // Gradient colors.
    private readonly System.Drawing.Color _gradientStartColor = System.Drawing.SystemColors.Control, _gradientEndColor = System.Drawing.SystemColors.InactiveBorder;
    // This code gets the Segoe UI font which is the font Windows uses and sets the font for all controls.
    protected override void OnLoad(System.EventArgs e)
    {
        base.OnLoad(e);
        // Only direct children get the font; controls nested in panels or group boxes keep
        // whatever they inherit.
        foreach (System.Windows.Forms.Control ctl in this.Controls)
            ctl.Font = new System.Drawing.Font("Segoe UI", 9F);
    }

    // This code paints a vertical gradient background from the control color to the inactive border color.
    protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
    {
        // LinearGradientBrush throws on a zero-width or zero-height rectangle, which happens when
        // the form is minimized, so painting is skipped then.
        if (ClientRectangle.Width > 0 && ClientRectangle.Height > 0)
            using (System.Drawing.Drawing2D.LinearGradientBrush gBr = new System.Drawing.Drawing2D.LinearGradientBrush(ClientRectangle, _gradientStartColor, _gradientEndColor, 90F))
                e.Graphics.FillRectangle(gBr, ClientRectangle);
    }
}
