/*
 * Checks the pay table through Data.FindSymbol and GetWinValue: the best matching pattern pays, S2
 * counts as S4 to S9, and a broken run or all S1 pays nothing.
 */
using slots;
using Xunit;

public class PayTableTests
{
	static int Pay(string symbol, params string[] line) { return Data.FindSymbol(symbol).GetWinValue(new Line(line)); }

	[Fact]
	public void TheBestMatchingPatternPaysAndS2StandsInForS4ToS9()
	{
		Assert.Equal(20, Pay("S4", "S4", "S4", "S4", "S4", "S4"));
		Assert.Equal(100, Pay("S7", "S2", "S7", "S2", "S7", "S1"));
		Assert.Equal(50, Pay("S9", "S1", "S9", "S9", "S2", "S9"));
		Assert.Equal(10, Pay("S8", "S3", "S1", "S8", "S2", "S8"));
		Assert.Equal(0, Pay("S4", "S4", "S4", "S1", "S4", "S4"));
		Assert.Equal(0, Pay("S3", "S3", "S3", "S2", "S1", "S1"));
		Assert.Equal(2500, Pay("S2", "S2", "S2", "S2", "S2", "S2"));
		Assert.Equal(0, Pay("S1", "S1", "S1", "S1", "S1", "S1"));
	}
}
