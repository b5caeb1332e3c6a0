namespace Internationalization.Resources.VisualStudio.Design.Serialization
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// A resource code generator that the installer registers; its Guid is the CLSID written for it.
	/// </summary>
	[Guid("660C015B-62A6-4202-990A-33127BE72122")]
	public class PublicResourceProviderCodeGenerator
	{
	}
}
