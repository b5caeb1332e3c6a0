/*
 * Runs PropertyChangedTask on a temporary copy of this test assembly, loads the copy, and uses
 * reflection to check that only the marked setter raises PropertyChanged, with its own name.
 */
namespace SugarTank.Build.Tests
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.IO;
	using System.Reflection;
	using Xunit;

	public class PropertyChangedTaskTests
	{
		[Fact]
		public void ExecuteMakesOnlyTheMarkedSetterRaiseItsOwnName()
		{
			// The task rewrites a copy under a fresh Guid name, so runs do not collide and the
			// loaded test assembly is left alone.
			string copy = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dll");
			File.Copy(typeof(MarkedViewModel).Assembly.Location, copy);

			Assert.True(new PropertyChangedTask { AssemblyPath = copy }.Execute());

			// LoadFile loads the rewritten copy apart from the original, so the type is found
			// there by full name.
			Type type = Assembly.LoadFile(copy).GetType(typeof(MarkedViewModel).FullName);
			var model = (INotifyPropertyChanged)Activator.CreateInstance(type);
			var raised = new List<string>();
			model.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);
			type.GetProperty("Unmarked").SetValue(model, "b");
			Assert.Empty(raised);
			type.GetProperty("Marked").SetValue(model, "a");
			Assert.Equal(new[] { "Marked" }, raised);
			File.Delete(copy);
		}
	}
}
