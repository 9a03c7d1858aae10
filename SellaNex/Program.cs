/*
 * Starts a Windows Forms app under a custom application context, and ShowAds1 shows a popup when a
 * product recorded in the current user's registry is running. Each registry value under one fixed
 * key holds six encrypted fields joined by a separator. ShowAds1 splits these fields, decrypts
 * each one with AesOperation, and looks for running processes named after the executable in the
 * sixth field.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.ComponentModel;
using Tulpep.NotificationWindow;
using System.Drawing;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;

namespace SellaNex
{
    /// <summary>
    /// Inside this namespace, Task means this class and hides System.Threading.Tasks.Task, so any
    /// use of the async type needs its full name.
    /// </summary>
    public class Task
    {
        public string ProductIcon;
        public string Product;
        public string Description;
        public string StatusIcon;
        public string Status;
        public string ValidDate;

        public Task(string ProductIcon, string Product, string Description, string StatusIcon, string Status, string ValidDate)
        {
            this.ProductIcon = ProductIcon;
            this.Product = Product;
            this.Description = Description;
            this.StatusIcon = StatusIcon;
            this.Status = Status;
            this.ValidDate = ValidDate;
        }
    }
    static class Program
    {
        private static BackgroundWorker backgroundWorker1;
        private static PopupNotifier popupNotifier1;
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // SetCompatibleTextRenderingDefault throws if a window has already been created, so
            // both calls come before anything else.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            ServerConnection Connection = new ServerConnection();
            MyCustomApplicationContext AppContext = new MyCustomApplicationContext();
            // Blocks until the application context exits.
            Application.Run(AppContext);
        }
        /// <summary>
        /// Builds a new notifier on each call and stores it in the static field. It then calls
        /// Popup once for every registry value whose product process is running.
        /// </summary>
        internal static void ShowAds1()
        {
            popupNotifier1 = new PopupNotifier();
            string aesKey = "YOUR_32_CHARACTER_AES_KEY_HERE__";
            popupNotifier1.BodyColor = Color.FromArgb(128, 128, 255);
            popupNotifier1.ContentFont = new Font("Tahoma", 8F);
            popupNotifier1.ContentText = null;
            popupNotifier1.GradientPower = 300;
            popupNotifier1.HeaderHeight = 20;
            popupNotifier1.Image = null;
            popupNotifier1.IsRightToLeft = false;
            popupNotifier1.Size = new System.Drawing.Size(400, 100);
            popupNotifier1.TitleFont = new Font("Segoe UI", 9F);
            popupNotifier1.TitleText = null;
            popupNotifier1.TitleText = "Test";
            popupNotifier1.ContentText = "Describe";
            popupNotifier1.ShowCloseButton = true;
            popupNotifier1.ShowOptionsButton = true;
            popupNotifier1.ShowGrip = true;
            // Times are in milliseconds.
            popupNotifier1.Delay = 3000;
            popupNotifier1.AnimationInterval = 10;
            popupNotifier1.AnimationDuration = 5000;
            popupNotifier1.TitlePadding = new Padding(0);
            popupNotifier1.ContentPadding = new Padding(0);
            popupNotifier1.ImagePadding = new Padding(0);
            popupNotifier1.Scroll = false;
            popupNotifier1.IsRightToLeft = false;

            string dbName = "LicenseManager";
            string baseRegistryKey = "SOFTWARE\\ALVILIN\\";
            // dbName is never empty, so the ternary always appends it and subKey is the base path
            // followed by LicenseManager.
            string subKey = baseRegistryKey + (dbName.Length > 0 ? dbName : "");

            // OpenSubKey returns null when the key is absent, and then nothing is shown.
            using (RegistryKey rk = Registry.CurrentUser.OpenSubKey(subKey))
            if (rk != null)
            {
                foreach (string name in rk.GetValueNames())
                {
                    string value = rk.GetValue(name).ToString();
                    // StringSplitOptions.None keeps empty pieces, so every field stays at its
                    // fixed index from 0 to 5.
                    string[] Data = value.Split(new[] { "| | |" }, StringSplitOptions.None);
                    string ServerAddress_Check = Data[0];
                    string ID_Check = Data[1];
                    string Pass_Check = Data[2];
                    string DBName_Check = Data[3];
                    string ProductName_Check = Data[4];
                    string ProductDesktopFile_Check = Data[5];

                    ServerAddress_Check = AesOperation.DecryptString(aesKey, ServerAddress_Check);
                    ID_Check = AesOperation.DecryptString(aesKey, ID_Check);
                    Pass_Check = AesOperation.DecryptString(aesKey, Pass_Check);
                    DBName_Check = AesOperation.DecryptString(aesKey, DBName_Check);
                    ProductName_Check = AesOperation.DecryptString(aesKey, ProductName_Check);
                    ProductDesktopFile_Check = AesOperation.DecryptString(aesKey, ProductDesktopFile_Check);
                    // show alert software here
                    Process[] pname = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(ProductDesktopFile_Check));
                    // With two matching values, Popup runs twice on the same notifier.
                    if (pname.Length > 0)
                    {
                        popupNotifier1.Image = null;
                        popupNotifier1.Popup();

                    }

                }

            }



        }
    }
}
