/*
 * Registers and removes a set of resource code generator types as Visual Studio generators under
 * HKLM. Install and Uninstall call the same static routines that COM registration invokes, so both
 * paths write the same keys. For each version string, generator type and language GUID,
 * registration creates one key named after the type. That key holds the generator's description,
 * CLSID and design-time flag, and unregistration deletes those same keys.
 */
namespace Internationalization.Resources
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Configuration.Install;
	using System.Runtime.InteropServices;
	using System.Security.Permissions;
	using Microsoft.Win32;

	[RunInstaller(true)]
	public class ResourceCodeGeneratorsInstaller : System.Configuration.Install.Installer
	{
		private const string visualStudioRegistryKey = @"SOFTWARE\Microsoft\VisualStudio\";
		private static string[] visualStudioVersions = new string[] { "8.0", "9.0", "10.0" };
		private static string[] languageGuids = new string[] { "{FAE04EC1-301F-11D3-BF4B-00C04F79EFBC}", "{164B10B9-B200-11D0-8C61-00A0C91E29D5}", "{E6FDF8B0-F3D1-11D4-8576-0002A516ECE8}" };
		private static Type[] resourceCodeGeneratorTypes = { typeof(VisualStudio.Design.Serialization.ResourceCodeGenerator), typeof(VisualStudio.Design.Serialization.PublicResourceCodeGenerator), typeof(VisualStudio.Design.Serialization.ResourceProviderCodeGenerator), typeof(VisualStudio.Design.Serialization.PublicResourceProviderCodeGenerator), typeof(VisualStudio.Design.Serialization.GlobalResourceProviderProxyGenerator) };
		/// <summary>
		/// Parallel to resourceCodeGeneratorTypes, so entry i describes type i. Both arrays must
		/// keep the same order, and this one must be at least as long, or registration throws
		/// IndexOutOfRangeException.
		/// </summary>
		private static string[] resourceCodeGeneratorDescriptions = new string[] { "Resource Code Generator", "Public Resource Code Generator", "Resource Provider Code Generator", "Public Resource Provider Code Generator", "Global Resource Provider Proxy Generator" };
		private System.ComponentModel.IContainer components = null;

		public ResourceCodeGeneratorsInstaller()
		{
			InitializeComponent();
		}

		[SecurityPermission(SecurityAction.Demand)]
		public override void Install(IDictionary stateSaver)
		{
			base.Install(stateSaver);

			// The type argument is never read, so null is enough here.
			ComRegisterFunction(null);
		}

		[SecurityPermission(SecurityAction.Demand)]
		public override void Uninstall(IDictionary savedState)
		{
			base.Uninstall(savedState);

			ComUnregisterFunction(null);
		}

		[ComRegisterFunction()]
		public static void ComRegisterFunction(Type type)
		{
			foreach (string visualStudioVersion in visualStudioVersions)
			{
				for (int generatorIndex = 0; generatorIndex < resourceCodeGeneratorTypes.GetLength(0); ++generatorIndex)
				{
					Type resourceCodeGeneratorType = resourceCodeGeneratorTypes[generatorIndex];
					string resourceCodeGeneratorDescription = resourceCodeGeneratorDescriptions[generatorIndex];

					// The version key is reopened with write access for each generator. A version
					// whose key is missing is skipped, not created.
					using (RegistryKey vsKey = Registry.LocalMachine.OpenSubKey(visualStudioRegistryKey + visualStudioVersion, RegistryKeyPermissionCheck.ReadWriteSubTree))
					{
						if (vsKey == null)
						{
							continue;
						}

						foreach (string languageGuid in languageGuids)
						{
							// For example, ResourceCodeGenerator with the first GUID gives
							// Generators\{FAE04EC1-301F-11D3-BF4B-00C04F79EFBC}\ResourceCodeGenerator
							// below the version key. With 5 types and 3 GUIDs, that makes 15 keys
							// per present version.
							string registryKeyName = string.Format(@"Generators\{0}\{1}", languageGuid, resourceCodeGeneratorType.Name);

							using (RegistryKey key = vsKey.CreateSubKey(registryKeyName, RegistryKeyPermissionCheck.ReadWriteSubTree))
							{
								key.SetValue("", resourceCodeGeneratorDescription);
								// The "B" format writes the GUID in braces with hyphens.
								key.SetValue("CLSID", resourceCodeGeneratorType.GUID.ToString("B"));
								key.SetValue("GeneratesDesignTimeSource", 1);
							}
						}
					}
				}
			}
		}

		[ComUnregisterFunction()]
		public static void ComUnregisterFunction(Type type)
		{
			foreach (string visualStudioVersion in visualStudioVersions)
			{
				foreach (Type resourceCodeGeneratorType in resourceCodeGeneratorTypes)
				{
					foreach (string languageGuid in languageGuids)
					{
						// Builds the full path from the HKLM root, matching the leaf keys that
						// registration writes. The Generators and language-GUID keys above them
						// are left in place.
						string registryKeyName = string.Format(@"{0}{1}\Generators\{2}\{3}", visualStudioRegistryKey, visualStudioVersion, languageGuid, resourceCodeGeneratorType.Name);

						// Passing false means a key that was never created, such as one under an
						// absent version, is ignored instead of throwing.
						Registry.LocalMachine.DeleteSubKey(registryKeyName, false);
					}
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			// components is created in InitializeComponent. It is disposed only on an explicit
			// Dispose call, not when disposing is false.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
