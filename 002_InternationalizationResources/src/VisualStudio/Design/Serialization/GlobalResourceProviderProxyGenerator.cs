namespace Internationalization.Resources.VisualStudio.Design.Serialization
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// A resource code generator that the installer registers; its Guid is the CLSID written for it.
	/// </summary>
	[Guid("BD0E02B9-AA41-4325-BB3F-DF34FBA42961")]
	public class GlobalResourceProviderProxyGenerator
	{
	}
}
