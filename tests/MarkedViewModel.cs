/*
 * Test subject with one marked and one unmarked auto-property.
 */
namespace SugarTank.Build.Tests
{
	using GalaSoft.MvvmLight;

	public class MarkedViewModel : ViewModelBase
	{
		[PropertyChanged]
		public string Marked { get; set; }

		public string Unmarked { get; set; }
	}
}
