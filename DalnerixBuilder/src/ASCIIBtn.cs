using System.Windows.Forms;
using System.Drawing;

namespace Dalnerix.Builder
{
    public class ASCIIBtn : System.Windows.Forms.Button
    {
        public int Code;
        public string Result;

        /// <summary>
        /// Places the button on a grid: column x and row y step by dx and dy from origin, e.g.
        /// x=2, dx=30 puts it 60 to the right.
        /// </summary>
        public ASCIIBtn(System.Drawing.Point origin, int x, int y, int dx, int dy, string label, int code)
        {
            this.Name = "ASCII" + x.ToString() + "_" + y.ToString();
            this.Top = origin.Y + y * dy;
            this.Left = origin.X + x * dx;
            this.Width = dx;
            this.Height = dy;
            this.Text = label;
            // Two hex digits from code, e.g. 0x4A gives HexCode[4] + HexCode[10]; assumes code is
            // between 0 and 255.
            this.Result = TableControl.HexCode[code / 0x10] + TableControl.HexCode[code % 0x10];
            this.Code = code;
        }
    }
}
