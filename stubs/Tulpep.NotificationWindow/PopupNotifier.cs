// Stand-in for the Tulpep.NotificationWindow package, which NuGet does not serve here: the
// properties that SellaNex sets, and Popup(), which shows a plain window at the lower right.
using System.Drawing;
using System.Windows.Forms;

namespace Tulpep.NotificationWindow
{
    public class PopupNotifier
    {
        public Color BodyColor { get; set; }
        public Font ContentFont { get; set; }
        public string ContentText { get; set; }
        public int GradientPower { get; set; }
        public int HeaderHeight { get; set; }
        public Image Image { get; set; }
        public bool IsRightToLeft { get; set; }
        public Size Size { get; set; }
        public Font TitleFont { get; set; }
        public string TitleText { get; set; }
        public bool ShowCloseButton { get; set; }
        public bool ShowOptionsButton { get; set; }
        public bool ShowGrip { get; set; }
        public int Delay { get; set; }
        public int AnimationInterval { get; set; }
        public int AnimationDuration { get; set; }
        public Padding TitlePadding { get; set; }
        public Padding ContentPadding { get; set; }
        public Padding ImagePadding { get; set; }
        public bool Scroll { get; set; }

        /// <summary>
        /// Shows a borderless, top-most window with the title over the content, closed after Delay ms.
        /// </summary>
        public void Popup()
        {
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            Form window = new Form
            {
                FormBorderStyle = FormBorderStyle.None,
                TopMost = true,
                StartPosition = FormStartPosition.Manual,
                Size = Size,
                Location = new Point(area.Right - Size.Width, area.Bottom - Size.Height),
                BackColor = BodyColor
            };
            window.Controls.Add(new Label { Text = ContentText, Font = ContentFont, Dock = DockStyle.Fill });
            window.Controls.Add(new Label { Text = TitleText, Font = TitleFont, Dock = DockStyle.Top });
            Timer timer = new Timer { Interval = Delay };
            timer.Tick += (sender, e) => { timer.Dispose(); window.Close(); };
            timer.Start();
            window.Show();
        }
    }
}
