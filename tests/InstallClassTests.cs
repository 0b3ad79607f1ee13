using System;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace install.tests
{
	public class InstallClassTests
	{
		private const string EnvironmentKey = @"SYSTEM\ControlSet001\Control\Session Manager\Environment";
		private const string OracleKey = @"Software\ORACLE";

		static InstallClassTests()
		{
			// Mono reads MONO_REGISTRY_PATH once, so it is set before the first registry call.
			string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(folder);
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", folder);
		}

		public InstallClassTests()
		{
			Registry.LocalMachine.DeleteSubKeyTree(EnvironmentKey, false);
			Registry.LocalMachine.DeleteSubKeyTree(OracleKey, false);
		}

		private static object GetValue(string key, string valueName)
		{
			using (RegistryKey regKey = Registry.LocalMachine.OpenSubKey(key))
				return regKey.GetValue(valueName);
		}

		private static void SetValue(string key, string valueName, string value)
		{
			using (RegistryKey regKey = Registry.LocalMachine.CreateSubKey(key))
				regKey.SetValue(valueName, value);
		}

		[Fact]
		public void InstallOnEmptyRegistrySetsPathAndOracleHome()
		{
			// InstallUtil constructs the installer; the constructor makes the edits.
			new InstallClass().Dispose();

			Assert.Equal(@"c:\oracle\ora90\bin", GetValue(EnvironmentKey, "Path"));
			Assert.Equal(@"C:\oracle\ora90", GetValue(OracleKey, "ORACLE_HOME"));
		}

		[Fact]
		public void InstallPrependsToPathOnceAndKeepsOracleHome()
		{
			SetValue(EnvironmentKey, "Path", @"c:\windows");
			SetValue(OracleKey, "ORACLE_HOME", @"d:\oracle");

			new InstallClass().Dispose();
			Assert.Equal(@"c:\oracle\ora90\bin;c:\windows", GetValue(EnvironmentKey, "Path"));

			new InstallClass().Dispose();
			Assert.Equal(@"c:\oracle\ora90\bin;c:\windows", GetValue(EnvironmentKey, "Path"));
			Assert.Equal(@"d:\oracle", GetValue(OracleKey, "ORACLE_HOME"));
		}
	}
}
