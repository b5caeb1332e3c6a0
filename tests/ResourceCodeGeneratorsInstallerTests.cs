/*
 * Runs ResourceCodeGeneratorsInstaller against a throwaway Mono registry and checks the keys it
 * writes under Visual Studio's Generators key. The static constructor points MONO_REGISTRY_PATH at
 * a fresh temporary folder that holds only the 9.0 key. Install should add a subkey for each
 * generator class under each of three language Guids. Each subkey holds a description, a braced
 * CLSID and GeneratesDesignTimeSource set to 1. Uninstall should remove those subkeys, keep the
 * language keys, and survive a second call.
 */
namespace Internationalization.Resources.Tests
{
	using System;
	using System.Collections;
	using System.IO;
	using System.Linq;
	using Internationalization.Resources.VisualStudio.Design.Serialization;
	using Microsoft.Win32;
	using Xunit;

	public class ResourceCodeGeneratorsInstallerTests
	{
		/// <summary>
		/// The generator and description arrays pair up by index, so generatorTypes[i] must be
		/// described by descriptions[i].
		/// </summary>
		private static string[] languageGuids = new string[] { "{FAE04EC1-301F-11D3-BF4B-00C04F79EFBC}", "{164B10B9-B200-11D0-8C61-00A0C91E29D5}", "{E6FDF8B0-F3D1-11D4-8576-0002A516ECE8}" };
		private static Type[] generatorTypes = { typeof(ResourceCodeGenerator), typeof(PublicResourceCodeGenerator), typeof(ResourceProviderCodeGenerator), typeof(PublicResourceProviderCodeGenerator), typeof(GlobalResourceProviderProxyGenerator) };
		private static string[] descriptions = new string[] { "Resource Code Generator", "Public Resource Code Generator", "Resource Provider Code Generator", "Public Resource Provider Code Generator", "Global Resource Provider Proxy Generator" };

		/// <summary>
		/// Mono keeps HKLM in files under MONO_REGISTRY_PATH, read when the registry is first touched;
		/// a temporary one holds only the key of an installed Visual Studio 9.0.
		/// </summary>
		static ResourceCodeGeneratorsInstallerTests()
		{
			string registryPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			Directory.CreateDirectory(Path.Combine(registryPath, "LocalMachine/software/microsoft/visualstudio/9.0"));
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registryPath);
		}

		[Fact]
		public void InstallRegistersEachGeneratorForEachLanguageOfInstalledVersionsOnly()
		{
			new ResourceCodeGeneratorsInstaller().Install(new Hashtable());

			foreach (string languageGuid in languageGuids)
			{
				// This key is only present if Install created it under the 9.0 key, which the
				// static constructor made.
				using (RegistryKey generators = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\VisualStudio\9.0\Generators\" + languageGuid))
				{
					// The exact subkey count rules out extra generators in a language key.
					Assert.Equal(generatorTypes.Length, generators.SubKeyCount);
					for (int index = 0; index < generatorTypes.Length; ++index)
					{
						using (RegistryKey key = generators.OpenSubKey(generatorTypes[index].Name))
						{
							Assert.Equal(descriptions[index], key.GetValue(""));
							// The "B" format gives the braced Guid form that the CLSID value is
							// compared against.
							Assert.Equal(generatorTypes[index].GUID.ToString("B"), key.GetValue("CLSID"));
							Assert.Equal(1, key.GetValue("GeneratesDesignTimeSource"));
						}
					}
				}
			}
			// Five types give a distinct count of five only when no Guid is empty or repeated.
			Assert.Equal(generatorTypes.Length, generatorTypes.Select(type => type.GUID).Where(guid => guid != Guid.Empty).Distinct().Count());
			// Neither 8.0 nor 10.0 exists in the temporary registry, so Install must not create
			// them.
			Assert.Null(Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\VisualStudio\8.0"));
			Assert.Null(Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\VisualStudio\10.0"));
		}

		[Fact]
		public void UninstallRemovesTheGeneratorsLeavesTheirParentsAndCanRunAgain()
		{
			var installer = new ResourceCodeGeneratorsInstaller();
			installer.Install(new Hashtable());

			installer.Uninstall(new Hashtable());
			// A second Uninstall checks that removing keys that are already gone does not throw.
			installer.Uninstall(new Hashtable());

			foreach (string languageGuid in languageGuids)
			{
				using (RegistryKey generators = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\VisualStudio\9.0\Generators\" + languageGuid))
				{
					// The language keys stay open, and only their generator subkeys are removed.
					Assert.Empty(generators.GetSubKeyNames());
				}
			}
		}
	}
}
