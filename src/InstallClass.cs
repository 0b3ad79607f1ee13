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
		} 

		public override void Install(System.Collections.IDictionary stateSaver)
		{
			base.Install(stateSaver);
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
			
			string[] arrReg = {"SYSTEM","CurrentControlSet","Control","Session Manager","Environment"};
			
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
				// Opens each level writable, creating it when missing; the previous level is
				// closed.
				activeKey = regKey.OpenSubKey(registryKeys[i], true);
				if (activeKey == null)
					activeKey = regKey.CreateSubKey(registryKeys[i]);
				
				if (regKey != startKey)
					regKey.Close();
				regKey = activeKey;
			}
			
			
			if (append)
				if (regKey.GetValue(valueName) == null)
					regKey.SetValue(valueName, value);
				else
				{
					string sCurrentValue = regKey.GetValue(valueName, null, RegistryValueOptions.DoNotExpandEnvironmentNames).ToString();
					// Whole-entry match in any casing, so a path already in Path, but not one inside a
					// longer entry, is not added again.
					if (Array.IndexOf(sCurrentValue.ToLowerInvariant().Split(';'), value.ToLowerInvariant()) < 0)
						regKey.SetValue(valueName, value + ";" + sCurrentValue, regKey.GetValueKind(valueName));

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
