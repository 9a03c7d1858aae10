using System;
using Microsoft.Win32;
using System.Diagnostics;
using System.IO;
namespace ActiveCLM
{
	internal static class LicensedAppRestarter
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			try
			{
				string name = "AlviLin License Manager";
				string products = @"SOFTWARE\ALVILIN\" + ((name.Length > 0) ? name : "");
				RegistryKey product = Registry.CurrentUser.OpenSubKey(products);

				if (product != null)
				{
					try
					{
						if (product.GetValue("EXEPATH").ToString() != "")
						{
							string exePath = product.GetValue("EXEPATH").ToString();
							
							Process[] runningProcesses = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(exePath));

							if (runningProcesses.Length > 0)
							{
								runningProcesses[0].Kill();

								Process proc = Process.Start(exePath);
								proc.WaitForInputIdle();
							}
							else
							{
								Process proc = Process.Start(exePath);
								proc.WaitForInputIdle();
							}
						}
					}
					catch (Exception)
					{ return; }
				}
			}
			catch (Exception)
			{
			}
		}
	}
}
