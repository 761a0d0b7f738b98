// Stand-in for the UI animation package: only its namespace, which src/BuyChipsScroll.cs imports.
namespace DoozyUI
{
	internal static class DoozyUINamespace
	{
	}
}
