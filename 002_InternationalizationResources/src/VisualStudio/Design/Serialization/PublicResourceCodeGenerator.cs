namespace Internationalization.Resources.VisualStudio.Design.Serialization
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// A resource code generator that the installer registers; its Guid is the CLSID written for it.
	/// </summary>
	[Guid("6EACF4AE-43C4-4A60-8DFA-C06A609F583B")]
	public class PublicResourceCodeGenerator
	{
	}
}
