/*
 * Reads the CSV training files from a Data folder beside the test assembly and compares their
 * header rows with the ColumnName arguments of InputModel and InputModel_Voltage, in the order
 * reflection lists the properties. The classification file's labels and each voltage file's row
 * widths are checked as well.
 */
using Microsoft.ML.Data;
using Teddy;
using Xunit;

namespace Teddy.Tests;

// The shipped training files must fit the schema that the models are trained and used with.
public class TrainingDataTests
{
    static readonly string DataFolder = Path.Combine(AppContext.BaseDirectory, "Data");

    // ColumnNameAttribute keeps its name internal, so it is read from the attribute's argument.
    static string[] ColumnNames(Type model) =>
        model.GetProperties().Select(p => (string)p.CustomAttributes
            .Single(a => a.AttributeType == typeof(ColumnNameAttribute)).ConstructorArguments[0].Value!).ToArray();

    /// <summary>
    /// Each line becomes one row, split on every semicolon with no quote handling; an empty file
    /// gives no rows, so rows[0] would throw.
    /// </summary>
    static string[][] Rows(string file) =>
        File.ReadLines(Path.Combine(DataFolder, file)).Select(line => line.Split(';')).ToArray();

    [Fact]
    public void Classification_file_fits_InputModel_and_holds_the_eight_classes()
    {
        string[][] rows = Rows("Alle Merkmale 8 Klassen Normalized.csv");

        Assert.Equal(ColumnNames(typeof(InputModel)), rows[0]);
        string[] classes = { "Noise", "Protrusion at High Voltage", "Protrusion at Earth", "Moving Particle on Paint",
            "Floating Electrode", "Void in Insulation", "Moving Particle on Aluminium", "Particle on Insulator" };
        // Sorted distinct labels from the first column must match exactly, so each class must
        // appear at least once and no other label may appear, while repeats and row order do not
        // matter.
        Assert.Equal(classes.Order(), rows.Skip(1).Select(row => row[0]).Distinct().Order());
    }

    [Theory]
    [InlineData("Protrusion high voltage.csv")]
    [InlineData("Protrusion Earth.csv")]
    [InlineData("Particle on Paint.csv")]
    [InlineData("Floating Electrode.csv")]
    [InlineData("Void in Insulation.csv")]
    [InlineData("Particle on Aluminium.csv")]
    [InlineData("Particle on Insulator.csv")]
    public void Voltage_file_fits_InputModel_Voltage(string file)
    {
        string[][] rows = Rows(file);

        Assert.Equal(ColumnNames(typeof(InputModel_Voltage)), rows[0]);
        // Each data row must have as many fields as the header; a 12-column header rejects an
        // 11-field row.
        Assert.All(rows.Skip(1), row => Assert.Equal(rows[0].Length, row.Length));
    }
}
