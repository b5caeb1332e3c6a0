/*
 * View model with marked Name and Total and an unmarked Note.
 */
namespace Example
{
	using GalaSoft.MvvmLight;

	public class ExampleViewModel : ViewModelBase
	{
		[PropertyChanged]
		public string Name { get; set; }

		[PropertyChanged]
		public int Total { get; set; }

		public string Note { get; set; }
	}
}
