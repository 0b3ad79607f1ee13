/*
 * Tests InstallClass against the LocalMachine registry. The static constructor gives the registry
 * a fresh temporary folder, and the instance constructor clears both keys so each test starts from
 * nothing. Each test runs Install and then reads the raw stored values. The tests expect the
 * Oracle bin directory to be put at the front of Path only once, and ORACLE_HOME to get a default
 * only when it is missing.
 */
using System;
using System.Collections;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace install.tests
{
	public class InstallClassTests
	{
		private const string EnvironmentKey = @"SYSTEM\CurrentControlSet\Control\Session Manager\Environment";
		private const string OracleKey = @"Software\ORACLE";

		static InstallClassTests()
		{
			// Mono reads MONO_REGISTRY_PATH once, so it is set before the first registry call.
			string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(folder);
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", folder);
			Environment.SetEnvironmentVariable("SystemRoot", @"c:\windows");
		}

		public InstallClassTests()
		{
			// xUnit creates a new instance for each test, so this runs before every test; passing
			// false means a missing key throws no exception.
			Registry.LocalMachine.DeleteSubKeyTree(EnvironmentKey, false);
			Registry.LocalMachine.DeleteSubKeyTree(OracleKey, false);
		}

		private static object GetValue(string key, string valueName)
		{
			// DoNotExpandEnvironmentNames returns %SystemRoot% unexpanded, so the tests compare
			// the text exactly as stored.
			using (RegistryKey regKey = Registry.LocalMachine.OpenSubKey(key))
				return regKey.GetValue(valueName, null, RegistryValueOptions.DoNotExpandEnvironmentNames);
		}

		private static void SetValue(string key, string valueName, string value, RegistryValueKind kind)
		{
			using (RegistryKey regKey = Registry.LocalMachine.CreateSubKey(key))
				regKey.SetValue(valueName, value, kind);
		}

		private static void Install()
		{
			// InstallUtil constructs the installer and calls Install.
			using (InstallClass installer = new InstallClass())
				installer.Install(new Hashtable());
		}

		[Fact]
		public void InstallOnEmptyRegistrySetsPathAndOracleHome()
		{
			Install();

			Assert.Equal(@"c:\oracle\ora90\bin", GetValue(EnvironmentKey, "Path"));
			Assert.Equal(@"C:\oracle\ora90", GetValue(OracleKey, "ORACLE_HOME"));
		}

		[Fact]
		public void InstallPrependsToPathOnceAndKeepsOracleHome()
		{
			// Path is an ExpandString here so the test can check that Install keeps that kind.
			SetValue(EnvironmentKey, "Path", @"%SystemRoot%", RegistryValueKind.ExpandString);
			SetValue(OracleKey, "ORACLE_HOME", @"d:\oracle", RegistryValueKind.String);

			Install();
			Assert.Equal(@"c:\oracle\ora90\bin;%SystemRoot%", GetValue(EnvironmentKey, "Path"));

			// A second Install must leave Path unchanged, so the bin entry is not added twice.
			Install();
			Assert.Equal(@"c:\oracle\ora90\bin;%SystemRoot%", GetValue(EnvironmentKey, "Path"));
			using (RegistryKey regKey = Registry.LocalMachine.OpenSubKey(EnvironmentKey))
				Assert.Equal(RegistryValueKind.ExpandString, regKey.GetValueKind("Path"));
			Assert.Equal(@"d:\oracle", GetValue(OracleKey, "ORACLE_HOME"));
		}
	}
}
