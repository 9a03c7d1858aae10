using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using SellaNex;
using Xunit;

// One class, so that no two tests run xlogo at once.
public class JobTests
{
    const string Products = @"SOFTWARE\ALVILIN\LicenseManager";
    const string Restarter = @"SOFTWARE\ALVILIN\AlviLin License Manager";

    static Process[] Xlogos() => Process.GetProcessesByName("xlogo");

    static void KillXlogos()
    {
        foreach (Process p in Xlogos()) { p.Kill(); p.WaitForExit(); }
    }

    // Encrypts as `openssl enc` does for the fields that ShowAds1 reads.
    static string Encrypt(string text)
    {
        string key = BitConverter.ToString(Encoding.UTF8.GetBytes("YOUR_32_CHARACTER_AES_KEY_HERE__")).Replace("-", "");
        var info = new ProcessStartInfo("openssl", "enc -aes-256-cbc -base64 -A -iv " + new string('0', 32) + " -K " + key)
        { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
        using (Process openssl = Process.Start(info))
        {
            openssl.StandardInput.Write(text);
            openssl.StandardInput.Close();
            return openssl.StandardOutput.ReadToEnd();
        }
    }

    static string Product(string path) =>
        string.Join("| | |", new[] { "server", "user", "password", "db", "product", path }.Select(Encrypt));

    // Starts the tray context as Main does; returns the title and text of each pop-up it shows,
    // then chooses Exit and checks that the context ended with its icon hidden.
    static string[] StartAndExit()
    {
        var context = new MyCustomApplicationContext();
        bool ended = false;
        context.ThreadExit += (sender, e) => ended = true;
        var icon = (NotifyIcon)typeof(MyCustomApplicationContext)
            .GetField("trayIcon", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(context);
        Assert.True(icon.Visible);
        Form[] popups = Application.OpenForms.Cast<Form>().ToArray();
        string[] shown = popups.Select(p => p.Controls[1].Text + "/" + p.Controls[0].Text).ToArray();
        foreach (Form popup in popups) popup.Close();
        icon.ContextMenuStrip.Items[0].PerformClick();
        Assert.True(ended && !icon.Visible);
        return shown;
    }

    [Fact]
    public void TrayStartsAndExits()
    {
        Registry.CurrentUser.DeleteSubKeyTree(Products, false);
        Assert.Empty(StartAndExit());
    }

    [Fact]
    public void PopsUpForEachRegisteredProductThatRuns()
    {
        RegistryKey key = Registry.CurrentUser.CreateSubKey(Products);
        Process xlogo = Process.Start("/usr/bin/xlogo");
        try
        {
            key.SetValue("running", Product("/usr/bin/xlogo"));
            key.SetValue("stopped", Product("/usr/bin/absent"));
            Assert.Equal(new[] { "Test/Describe" }, StartAndExit());
            key.DeleteValue("running");
            Assert.Empty(StartAndExit());
        }
        finally
        {
            KillXlogos();
            Registry.CurrentUser.DeleteSubKeyTree(Products);
        }
    }

    [Fact]
    public void RestarterRestartsOrStartsTheProgram()
    {
        MethodInfo main = Assembly.Load("ActiveCLM").EntryPoint;
        RegistryKey key = Registry.CurrentUser.CreateSubKey(Restarter);
        try
        {
            key.SetValue("EXEPATH", "/usr/bin/xlogo");
            Process old = Process.Start("/usr/bin/xlogo");
            main.Invoke(null, null);
            Assert.True(old.WaitForExit(5000));
            Assert.NotEqual(old.Id, Assert.Single(Xlogos()).Id);

            KillXlogos();
            main.Invoke(null, null);
            Assert.Single(Xlogos());

            KillXlogos();
            key.SetValue("EXEPATH", "");
            main.Invoke(null, null);
            Assert.Empty(Xlogos());
        }
        finally
        {
            KillXlogos();
            Registry.CurrentUser.DeleteSubKeyTree(Restarter);
        }
    }
}
