using System.Drawing;
using System.Windows.Forms;

namespace Talribex.T_Controls
{
    /// <summary>
    /// Menu renderer painting the bar with one colour and the selected item with a brush.
    /// </summary>
    public class MyTalribexRenderer : ToolStripProfessionalRenderer
    {
        private readonly Color backColor;
        private readonly Brush selectedBrush;
        private readonly Color textColor;

        public MyTalribexRenderer(Color back, Brush selected, Color text)
        {
            backColor = back;
            selectedBrush = selected;
            textColor = text;
        }

        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            // Only a MenuStrip gets the flat colour; drop-downs and other tool strips keep the
            // professional look.
            if (e.ToolStrip is MenuStrip)
                using (var brush = new SolidBrush(backColor))
                    e.Graphics.FillRectangle(brush, e.AffectedBounds);
            else
                base.OnRenderToolStripBackground(e);
        }

        protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
        {
            // The caller owns selectedBrush, and it is never disposed here. The fill starts at the
            // item's own origin.
            if (e.Item.Selected || e.Item.Pressed)
                e.Graphics.FillRectangle(selectedBrush, new Rectangle(Point.Empty, e.Item.Size));
            else
                base.OnRenderMenuItemBackground(e);
        }

        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
        {
            // Drop-down items keep the renderer's default text colour.
            if (e.ToolStrip is MenuStrip)
                e.TextColor = textColor;
            base.OnRenderItemText(e);
        }
    }
}
