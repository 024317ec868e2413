/*
 * Holds a labelled result pair, a constant and round_up, which raises a value to the next step of
 * a 1.5, 2, 2.5, 3, 4, 5, 6, 8, 10 scale inside its decade.
 */
using System;

public struct Class_Result
{
    public string? LabelName;
    public double Value;
}

namespace Teddy
{
    internal static class Constants
    {
        public const double LOGARITHMIC_DECADES = 4.0; // Festlegen des Wertes als Konstante
    }

    public static class Suport
    {
        public static double round_up(double x)
        {
            double wert;
            wert = Math.Log10(x);
            wert = Math.Floor(wert);
            wert = Math.Pow(10, wert);
            // Scales into [1, 10): 370 gives wert 100 and x 3.7, which returns 400; exactly 300
            // stays 300.
            x /= wert;
            if (x > 8)
                return (10 * wert);
            if (x > 6)
                return (8 * wert);
            if (x > 5)
                return (6 * wert);
            if (x > 4)
                return (5 * wert);
            if (x > 3)
                return (4 * wert);
            if (x > 2.5)
                return (3 * wert);
            if (x > 2)
                return (2.5 * wert);
            if (x > 1.5)
                return (2 * wert);
            return (1.5 * wert);
        }
    }


}
