using Xunit;
namespace Tests
{
	public class SmokeTest
	{
		[Fact]
		public void StatusEnumsBuild() { Assert.Equal(1, (int)Jalrono.Net.EStatusSource.API); }
	}
}
