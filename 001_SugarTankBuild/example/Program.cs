/*
 * Subscribes a console printer to PropertyChanged, then sets two marked properties and one
 * unmarked property.
 */
namespace Example
{
	using System;

	public class Program
	{
		public static void Main()
		{
			var model = new ExampleViewModel();
			model.PropertyChanged += (sender, e) => Console.WriteLine(e.PropertyName);
			model.Name = "Ada";
			model.Total = 3;
			model.Note = "not marked";
		}
	}
}
