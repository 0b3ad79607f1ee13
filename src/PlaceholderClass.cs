/*
 * Declares an empty public class whose parameterless constructor does nothing and holds no state.
 */
namespace install
{
	public class PlaceholderClass
	{
		public PlaceholderClass()
		{
		}
	}
}
