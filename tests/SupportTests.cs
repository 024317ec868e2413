using Teddy;
using Xunit;

namespace Teddy.Tests;

public class SupportTests
{
    // Every diagram's axis and colour scale rest on this rounding.
    [Theory]
    [InlineData(370, 400)]      // between two steps
    [InlineData(250, 250)]      // on a step
    [InlineData(0.012, 0.015)]  // a small fraction
    public void Round_up_goes_to_the_next_step(double x, double expected)
    {
        Assert.Equal(expected, Suport.round_up(x), 9);
    }

    // The inception and extinction voltages of an old recording come from its header text.
    [Theory]
    [InlineData("Pruefling 7 Einsetzspannung: 12.5 kV Aussetzspannung: 10.2 kV", 2, 12.5, 10.2)]
    [InlineData("Pruefling 7 Einsetzspannung: 12.5 kV", 1, 12.5, 0.0)]
    [InlineData("Pruefling 7 ohne Angaben", 0, 0.0, 0.0)]
    public void Find_Daten_TE_Einsatz_reads_the_header(string header, int found, double einsatz, double aussatz)
    {
        Assert.Equal(found, Read_old_PD_data.Find_Daten_TE_Einsatz(header, out double teEinsatz, out double teAussatz));
        Assert.Equal(einsatz, teEinsatz);
        Assert.Equal(aussatz, teAussatz);
    }
}
