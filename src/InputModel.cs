/*
 * Describes one row of input data for ML.NET: a nullable string column named Klasse and 133 float
 * columns. ColumnName binds each public property to a column, so data sources and pipeline steps
 * use the attribute strings and not the C# property names. The floats come in indexed runs: eight
 * each for ImpPhase, deltaT and ImpPeri, twenty-four each for Furier, _dU_dPhi and _dU, and
 * sixteen each for HT and WHT, with a few single values between them.
 */
using Microsoft.ML.Data;

namespace Teddy;

/// <summary>
/// A mutable class with only auto-properties and the implicit parameterless constructor, so
/// instances can be created empty and filled one property at a time. Until set, every float holds 0
/// and Klasse holds null.
/// </summary>
public class InputModel
{
    /// <summary>
    /// The only column that is not a float. It is declared string? so an instance built in code may
    /// leave it unset. Any numeric or key conversion it needs has to happen in the pipeline,
    /// because this class stores only the raw text.
    /// </summary>
    [ColumnName("Klasse")]
    public string? Klasse { get; set; }

    /// <summary>
    /// A single scalar placed ahead of the indexed runs. Its property name and column name are
    /// identical, as they are for most entries below.
    /// </summary>
    [ColumnName("AnzPuls")]
    public float AnzPuls { get; set; }

    /// <summary>
    /// First of eight ImpPhase columns, numbered 0 to 7. The property and column names match here,
    /// so the attribute keeps the column name fixed even if the property is renamed later.
    /// </summary>
    [ColumnName("ImpPhase0")]
    public float ImpPhase0 { get; set; }

    [ColumnName("ImpPhase1")]
    public float ImpPhase1 { get; set; }

    [ColumnName("ImpPhase2")]
    public float ImpPhase2 { get; set; }

    [ColumnName("ImpPhase3")]
    public float ImpPhase3 { get; set; }

    [ColumnName("ImpPhase4")]
    public float ImpPhase4 { get; set; }

    [ColumnName("ImpPhase5")]
    public float ImpPhase5 { get; set; }

    [ColumnName("ImpPhase6")]
    public float ImpPhase6 { get; set; }

    [ColumnName("ImpPhase7")]
    public float ImpPhase7 { get; set; }

    /// <summary>
    /// The properties start with a capital D, while the columns are spelled deltaT0 to deltaT7 with
    /// a lower-case d. Code that selects these columns by string must use the attribute's spelling.
    /// </summary>
    [ColumnName("deltaT0")]
    public float DeltaT0 { get; set; }

    [ColumnName("deltaT1")]
    public float DeltaT1 { get; set; }

    [ColumnName("deltaT2")]
    public float DeltaT2 { get; set; }

    [ColumnName("deltaT3")]
    public float DeltaT3 { get; set; }

    [ColumnName("deltaT4")]
    public float DeltaT4 { get; set; }

    [ColumnName("deltaT5")]
    public float DeltaT5 { get; set; }

    [ColumnName("deltaT6")]
    public float DeltaT6 { get; set; }

    [ColumnName("deltaT7")]
    public float DeltaT7 { get; set; }

    /// <summary>
    /// Third eight-wide run, ImpPeri0 to ImpPeri7, which has the same length as the ImpPhase and
    /// deltaT runs above.
    /// </summary>
    [ColumnName("ImpPeri0")]
    public float ImpPeri0 { get; set; }

    [ColumnName("ImpPeri1")]
    public float ImpPeri1 { get; set; }

    [ColumnName("ImpPeri2")]
    public float ImpPeri2 { get; set; }

    [ColumnName("ImpPeri3")]
    public float ImpPeri3 { get; set; }

    [ColumnName("ImpPeri4")]
    public float ImpPeri4 { get; set; }

    [ColumnName("ImpPeri5")]
    public float ImpPeri5 { get; set; }

    [ColumnName("ImpPeri6")]
    public float ImpPeri6 { get; set; }

    [ColumnName("ImpPeri7")]
    public float ImpPeri7 { get; set; }

    /// <summary>
    /// Mittelwert and Streuung are single values between the eight-wide runs and the
    /// twenty-four-wide runs.
    /// </summary>
    [ColumnName("Mittelwert")]
    public float Mittelwert { get; set; }

    [ColumnName("Streuung")]
    public float Streuung { get; set; }

    /// <summary>
    /// The property names keep the same underscores as the column names, so Anz_Pos_Half and
    /// Anz_Neg_Half are spelled identically in C# and in the data.
    /// </summary>
    [ColumnName("Anz_Pos_Half")]
    public float Anz_Pos_Half { get; set; }

    [ColumnName("Anz_Neg_Half")]
    public float Anz_Neg_Half { get; set; }

    /// <summary>
    /// Furier0 to Furier23 form a run of twenty-four columns, three times as long as the runs
    /// above. A step that lists features by name must name all twenty-four.
    /// </summary>
    [ColumnName("Furier0")]
    public float Furier0 { get; set; }

    [ColumnName("Furier1")]
    public float Furier1 { get; set; }

    [ColumnName("Furier2")]
    public float Furier2 { get; set; }

    [ColumnName("Furier3")]
    public float Furier3 { get; set; }

    [ColumnName("Furier4")]
    public float Furier4 { get; set; }

    [ColumnName("Furier5")]
    public float Furier5 { get; set; }

    [ColumnName("Furier6")]
    public float Furier6 { get; set; }

    [ColumnName("Furier7")]
    public float Furier7 { get; set; }

    [ColumnName("Furier8")]
    public float Furier8 { get; set; }

    [ColumnName("Furier9")]
    public float Furier9 { get; set; }

    [ColumnName("Furier10")]
    public float Furier10 { get; set; }

    [ColumnName("Furier11")]
    public float Furier11 { get; set; }

    [ColumnName("Furier12")]
    public float Furier12 { get; set; }

    [ColumnName("Furier13")]
    public float Furier13 { get; set; }

    [ColumnName("Furier14")]
    public float Furier14 { get; set; }

    [ColumnName("Furier15")]
    public float Furier15 { get; set; }

    [ColumnName("Furier16")]
    public float Furier16 { get; set; }

    [ColumnName("Furier17")]
    public float Furier17 { get; set; }

    [ColumnName("Furier18")]
    public float Furier18 { get; set; }

    [ColumnName("Furier19")]
    public float Furier19 { get; set; }

    [ColumnName("Furier20")]
    public float Furier20 { get; set; }

    [ColumnName("Furier21")]
    public float Furier21 { get; set; }

    [ColumnName("Furier22")]
    public float Furier22 { get; set; }

    [ColumnName("Furier23")]
    public float Furier23 { get; set; }

    /// <summary>
    /// The C# properties carry two leading underscores (__dU_dPhi0) while the columns keep one
    /// (_dU_dPhi0). Changing only the attribute string would rename the column that any existing
    /// pipeline or trained model looks for.
    /// </summary>
    [ColumnName("_dU_dPhi0")]
    public float __dU_dPhi0 { get; set; }

    [ColumnName("_dU_dPhi1")]
    public float __dU_dPhi1 { get; set; }

    [ColumnName("_dU_dPhi2")]
    public float __dU_dPhi2 { get; set; }

    [ColumnName("_dU_dPhi3")]
    public float __dU_dPhi3 { get; set; }

    [ColumnName("_dU_dPhi4")]
    public float __dU_dPhi4 { get; set; }

    [ColumnName("_dU_dPhi5")]
    public float __dU_dPhi5 { get; set; }

    [ColumnName("_dU_dPhi6")]
    public float __dU_dPhi6 { get; set; }

    [ColumnName("_dU_dPhi7")]
    public float __dU_dPhi7 { get; set; }

    [ColumnName("_dU_dPhi8")]
    public float __dU_dPhi8 { get; set; }

    [ColumnName("_dU_dPhi9")]
    public float __dU_dPhi9 { get; set; }

    [ColumnName("_dU_dPhi10")]
    public float __dU_dPhi10 { get; set; }

    [ColumnName("_dU_dPhi11")]
    public float __dU_dPhi11 { get; set; }

    [ColumnName("_dU_dPhi12")]
    public float __dU_dPhi12 { get; set; }

    [ColumnName("_dU_dPhi13")]
    public float __dU_dPhi13 { get; set; }

    [ColumnName("_dU_dPhi14")]
    public float __dU_dPhi14 { get; set; }

    [ColumnName("_dU_dPhi15")]
    public float __dU_dPhi15 { get; set; }

    [ColumnName("_dU_dPhi16")]
    public float __dU_dPhi16 { get; set; }

    [ColumnName("_dU_dPhi17")]
    public float __dU_dPhi17 { get; set; }

    [ColumnName("_dU_dPhi18")]
    public float __dU_dPhi18 { get; set; }

    [ColumnName("_dU_dPhi19")]
    public float __dU_dPhi19 { get; set; }

    [ColumnName("_dU_dPhi20")]
    public float __dU_dPhi20 { get; set; }

    [ColumnName("_dU_dPhi21")]
    public float __dU_dPhi21 { get; set; }

    [ColumnName("_dU_dPhi22")]
    public float __dU_dPhi22 { get; set; }

    [ColumnName("_dU_dPhi23")]
    public float __dU_dPhi23 { get; set; }

    /// <summary>
    /// Same naming split as the _dU_dPhi run: the properties __dU0 to __dU23 map to the columns
    /// _dU0 to _dU23, again twenty-four wide.
    /// </summary>
    [ColumnName("_dU0")]
    public float __dU0 { get; set; }

    [ColumnName("_dU1")]
    public float __dU1 { get; set; }

    [ColumnName("_dU2")]
    public float __dU2 { get; set; }

    [ColumnName("_dU3")]
    public float __dU3 { get; set; }

    [ColumnName("_dU4")]
    public float __dU4 { get; set; }

    [ColumnName("_dU5")]
    public float __dU5 { get; set; }

    [ColumnName("_dU6")]
    public float __dU6 { get; set; }

    [ColumnName("_dU7")]
    public float __dU7 { get; set; }

    [ColumnName("_dU8")]
    public float __dU8 { get; set; }

    [ColumnName("_dU9")]
    public float __dU9 { get; set; }

    [ColumnName("_dU10")]
    public float __dU10 { get; set; }

    [ColumnName("_dU11")]
    public float __dU11 { get; set; }

    [ColumnName("_dU12")]
    public float __dU12 { get; set; }

    [ColumnName("_dU13")]
    public float __dU13 { get; set; }

    [ColumnName("_dU14")]
    public float __dU14 { get; set; }

    [ColumnName("_dU15")]
    public float __dU15 { get; set; }

    [ColumnName("_dU16")]
    public float __dU16 { get; set; }

    [ColumnName("_dU17")]
    public float __dU17 { get; set; }

    [ColumnName("_dU18")]
    public float __dU18 { get; set; }

    [ColumnName("_dU19")]
    public float __dU19 { get; set; }

    [ColumnName("_dU20")]
    public float __dU20 { get; set; }

    [ColumnName("_dU21")]
    public float __dU21 { get; set; }

    [ColumnName("_dU22")]
    public float __dU22 { get; set; }

    [ColumnName("_dU23")]
    public float __dU23 { get; set; }

    /// <summary>
    /// HT0 to HT15 form a sixteen-wide run, so its index range differs from both the eight-wide and
    /// the twenty-four-wide groups.
    /// </summary>
    [ColumnName("HT0")]
    public float HT0 { get; set; }

    [ColumnName("HT1")]
    public float HT1 { get; set; }

    [ColumnName("HT2")]
    public float HT2 { get; set; }

    [ColumnName("HT3")]
    public float HT3 { get; set; }

    [ColumnName("HT4")]
    public float HT4 { get; set; }

    [ColumnName("HT5")]
    public float HT5 { get; set; }

    [ColumnName("HT6")]
    public float HT6 { get; set; }

    [ColumnName("HT7")]
    public float HT7 { get; set; }

    [ColumnName("HT8")]
    public float HT8 { get; set; }

    [ColumnName("HT9")]
    public float HT9 { get; set; }

    [ColumnName("HT10")]
    public float HT10 { get; set; }

    [ColumnName("HT11")]
    public float HT11 { get; set; }

    [ColumnName("HT12")]
    public float HT12 { get; set; }

    [ColumnName("HT13")]
    public float HT13 { get; set; }

    [ColumnName("HT14")]
    public float HT14 { get; set; }

    [ColumnName("HT15")]
    public float HT15 { get; set; }

    /// <summary>
    /// WHT0 to WHT15 is the last run, matching HT in length. A new column needs its own property
    /// with its own ColumnName, following the same pattern.
    /// </summary>
    [ColumnName("WHT0")]
    public float WHT0 { get; set; }

    [ColumnName("WHT1")]
    public float WHT1 { get; set; }

    [ColumnName("WHT2")]
    public float WHT2 { get; set; }

    [ColumnName("WHT3")]
    public float WHT3 { get; set; }

    [ColumnName("WHT4")]
    public float WHT4 { get; set; }

    [ColumnName("WHT5")]
    public float WHT5 { get; set; }

    [ColumnName("WHT6")]
    public float WHT6 { get; set; }

    [ColumnName("WHT7")]
    public float WHT7 { get; set; }

    [ColumnName("WHT8")]
    public float WHT8 { get; set; }

    [ColumnName("WHT9")]
    public float WHT9 { get; set; }

    [ColumnName("WHT10")]
    public float WHT10 { get; set; }

    [ColumnName("WHT11")]
    public float WHT11 { get; set; }

    [ColumnName("WHT12")]
    public float WHT12 { get; set; }

    [ColumnName("WHT13")]
    public float WHT13 { get; set; }

    [ColumnName("WHT14")]
    public float WHT14 { get; set; }

    [ColumnName("WHT15")]
    public float WHT15 { get; set; }
}
