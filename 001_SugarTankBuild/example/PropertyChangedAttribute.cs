namespace Example
{
	using System;

	/// <summary>
	/// Marks a property for PropertyChangedTask, which finds it by this name.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class PropertyChangedAttribute : Attribute
	{
	}
}
