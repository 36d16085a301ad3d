namespace Jalrono.ApiLF
{
	// The native engine's status enums (a C++ struct holding an enum ID each): the same numbers as
	// Jalrono.Net.EStatusSource and Jalrono.Net.EStatusMessage, which the managed side casts them to.
	public static class EStatusSource
	{
		public enum ID : int
		{
		}
	}

	public static class EStatusMessage
	{
		public enum ID : int
		{
		}
	}
}
