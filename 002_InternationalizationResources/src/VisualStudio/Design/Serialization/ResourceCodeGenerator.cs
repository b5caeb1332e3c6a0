namespace Internationalization.Resources.VisualStudio.Design.Serialization
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// A resource code generator that the installer registers; its Guid is the CLSID written for it.
	/// </summary>
	[Guid("EFF50462-3C62-4695-81DA-4E285DD955BA")]
	public class ResourceCodeGenerator
	{
	}
}
