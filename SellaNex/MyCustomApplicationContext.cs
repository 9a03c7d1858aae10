using System;
using System.Drawing;
using System.Windows.Forms;

namespace SellaNex
{
    /// <summary>
    /// The tray program: an icon whose menu has Exit, and the product pop-ups at start and then
    /// every minute, on the UI thread.
    /// </summary>
    public class MyCustomApplicationContext : ApplicationContext
    {
        private NotifyIcon trayIcon;
        private Timer adsTimer;

        public MyCustomApplicationContext()
        {
            trayIcon = new NotifyIcon
            {
                Icon = SystemIcons.Application,
                ContextMenuStrip = new ContextMenuStrip(),
                Visible = true
            };
            trayIcon.ContextMenuStrip.Items.Add("Exit", null, Exit);
            Program.ShowAds1();
            adsTimer = new Timer { Interval = 60000 };
            adsTimer.Tick += (sender, e) => Program.ShowAds1();
            adsTimer.Start();
        }

        private void Exit(object sender, EventArgs e)
        {
            trayIcon.Visible = false;
            ExitThread();
        }
    }
}
