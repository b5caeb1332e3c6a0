/*
 * Marker attribute, limited to properties, for the test view models.
 */
namespace SugarTank.Build.Tests
{
	using System;

	[AttributeUsage(AttributeTargets.Property)]
	public class PropertyChangedAttribute : Attribute
	{
	}
}
