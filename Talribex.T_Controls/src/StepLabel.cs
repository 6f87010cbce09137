using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Talribex.T_Controls
{
    /// <summary>
    /// Label that shows one of a list of steps, each with its own text and colour.
    /// </summary>
    public class StepLabel : Label
    {
        private string[] steps = new string[0];
        private readonly Dictionary<int, Color> colors = new Dictionary<int, Color>();

        public void LoadStrings(string[] strings)
        {
            steps = strings ?? new string[0];
        }

        public void SetColor(int index, Color color)
        {
            colors[index] = color;
        }

        /// <summary>
        /// Shows the text and colour of a step; a step without a colour keeps the current one,
        /// a missing text shows as empty.
        /// </summary>
        public void Show(int index)
        {
            Color color;
            if (colors.TryGetValue(index, out color))
                ForeColor = color;
            Text = (index >= 0 && index < steps.Length) ? steps[index] ?? string.Empty : string.Empty;
        }
    }
}
