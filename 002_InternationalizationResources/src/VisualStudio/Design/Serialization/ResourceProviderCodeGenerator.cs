namespace Internationalization.Resources.VisualStudio.Design.Serialization
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// A resource code generator that the installer registers; its Guid is the CLSID written for it.
	/// </summary>
	[Guid("0A9652FD-D6FF-4626-8B03-988E4E01F964")]
	public class ResourceProviderCodeGenerator
	{
	}
}
