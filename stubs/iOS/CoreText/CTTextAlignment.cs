// Stand-in for the CoreText namespace of Xamarin.iOS (the app imports it; only the alignment values are kept).
namespace CoreText
{
	public enum CTTextAlignment : byte { Left = 0, Right = 1, Center = 2, Justified = 3, Natural = 4 }
}
