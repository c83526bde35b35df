/*
 * Tooltip that paints its own tips, white on black, shown even while the owning form is inactive.
 */
using System.Drawing;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// ToolTip whose tips are drawn in white on black.
    /// </summary>
    class BlackTooltip : ToolTip
    {
        public BlackTooltip()
        {
            OwnerDraw = true;
            ShowAlways = true;
            BackColor = Color.Black;
            ForeColor = Color.White;
            // Each tip is painted background first, then border, then text, so the text stays on
            // top.
            Draw += new DrawToolTipEventHandler(drawTooltip);
        }

        private void drawTooltip(object sender, DrawToolTipEventArgs e)
        {
            e.DrawBackground();
            e.DrawBorder();
            e.DrawText();
        }
    }
}
