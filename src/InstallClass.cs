using System;
using System.ComponentModel;
using System.Configuration.Install;
using Microsoft.Win32;

namespace install
{
	[RunInstaller(true)] 
	public class InstallClass:Installer 
	{ 
		private System.ComponentModel.Container components = null;

		public InstallClass() 
		{ 
			InitializeComponent();

			// Registry edits run when the installer object is constructed, not in an Install
			// override.
			CheckOracleClient();
		} 

		/// <summary> 
		/// Clean up any resources being used. 
		/// </summary> 
		protected override void Dispose( bool disposing ) 
		{ 
			if( disposing ) 
			{ 
				if(components != null) 
				{ 
					components.Dispose(); 
				} 
			} 
			base.Dispose( disposing ); 
		}				

		
		private void CheckOracleClient()
		{
			
			// Writes under ControlSet001, not CurrentControlSet.
			string[] arrReg = {"SYSTEM","ControlSet001","Control","Session Manager","Environment"};
			
			//Add Oracle install path to the Path Variable
			SetRegistryKey(Registry.LocalMachine, arrReg, "Path", @"c:\oracle\ora90\bin", true);

			arrReg = new string[]{"Software","ORACLE"};

			//Set ORACLE_HOME if it is not set yet
			SetRegistryKey(Registry.LocalMachine, arrReg, "ORACLE_HOME", @"C:\oracle\ora90", false);
		}


		private void SetRegistryKey(RegistryKey startKey, string[] registryKeys, string valueName, string value, bool append)
		{
			RegistryKey regKey = startKey;
			RegistryKey activeKey = null;
			
			for (int i=0; i < registryKeys.GetLength(0); i++)
			{
				// Opens each level writable, creating it when missing; the previous level is never
				// closed.
				activeKey = regKey.OpenSubKey(registryKeys[i], true);
				if (activeKey == null)
					activeKey = regKey.CreateSubKey(registryKeys[i]);
				
				regKey = activeKey;
			}
			
			
			if (append)
				if (regKey.GetValue(valueName) == null)
					regKey.SetValue(valueName, value);
				else
				{
					string sNewValue = regKey.GetValue(valueName).ToString();
					// Substring match, so a path already present anywhere in Path, even inside a
					// longer entry, is not added again.
					if (sNewValue.IndexOf(value) < 0)
						regKey.SetValue(valueName, value + ";" + sNewValue);

				}
			else
				if (regKey.GetValue(valueName) == null)
				{
					regKey.SetValue(valueName, value);
					regKey.Flush();
				}
			
			// regKey and activeKey are the same key after the loop, so it is closed twice.
			if (activeKey != null)
				activeKey.Close();
			
			regKey.Flush();
			regKey.Close();
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor. 
		/// </summary> 
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

	} 
}
