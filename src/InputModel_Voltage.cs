/*
 * Describes one input row for ML.NET as 134 public float properties, each bound to a named column
 * by a ColumnName attribute. ML.NET reads and writes the row through these attributes. The string
 * in each attribute, not the C# property name, is what must match the column in any schema the row
 * meets. The columns come in groups: two single values, three blocks indexed 0 to 7, four single
 * values, three blocks indexed 0 to 23 and two blocks indexed 0 to 15. The type holds no logic and
 * no shared state, so every property is independent and can be set in any order.
 */
using Microsoft.ML.Data;

namespace Teddy
{
    /// <summary>
    /// Every property is a float, which ML.NET treats as its single-precision scalar column type.
    /// Changing one to double or int changes the column type ML.NET expects for it, and it will no
    /// longer line up with a float column of the same name.
    /// </summary>
    public class InputModel_Voltage
    {
        /// <summary>
        /// Each attribute states the column name explicitly. Without it ML.NET falls back to the
        /// property name. With it, a property can be renamed in C# without changing the column it
        /// binds to, while editing the string rebinds it.
        /// </summary>
        [ColumnName("U_level")]
        public float U_level { get; set; }

        /// <summary>
        /// A property left unset keeps the float default of 0, and ML.NET sees that 0 as the column
        /// value. Nothing in this type marks a value as missing.
        /// </summary>
        [ColumnName("AnzPuls")]
        public float AnzPuls { get; set; }

        /// <summary>
        /// ImpPhase0 to ImpPhase7 form a block of eight. The suffix starts at 0, so the eighth
        /// entry is ImpPhase7. The same 0-to-7 numbering holds for the deltaT and ImpPeri blocks
        /// that follow.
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
        /// Here the column names start with lowercase deltaT while the properties start with
        /// DeltaT. The binding follows the attribute, so DeltaT0 fills the column deltaT0. A schema
        /// that spelled the column DeltaT0 would not match, because ML.NET compares column names
        /// exactly.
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
        /// ImpPeri0 to ImpPeri7 close the three eight-entry blocks. Together with ImpPhase and
        /// deltaT they account for 24 of the 134 columns.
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
        /// Mittelwert and Streuung are single columns whose property names equal their column
        /// names, so for them the attribute and the default naming agree.
        /// </summary>
        [ColumnName("Mittelwert")]
        public float Mittelwert { get; set; }

        [ColumnName("Streuung")]
        public float Streuung { get; set; }

        /// <summary>
        /// Anz_Pos_Half and Anz_Neg_Half keep their underscores unchanged in both the property and
        /// the column name.
        /// </summary>
        [ColumnName("Anz_Pos_Half")]
        public float Anz_Pos_Half { get; set; }

        [ColumnName("Anz_Neg_Half")]
        public float Anz_Neg_Half { get; set; }

        /// <summary>
        /// Furier0 to Furier23 start the three 24-entry blocks. Furier, _dU_dPhi and _dU each have
        /// indices 0 through 23, which makes 72 columns in all.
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
        /// From here on, the property names carry one more leading underscore than the column
        /// names: __dU_dPhi0 binds to column _dU_dPhi0. A lookup by the property name __dU_dPhi0
        /// would find no such column, so the attribute string is the name to use outside this
        /// class.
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
        /// The _dU block follows the same pattern with indices 0 through 23. For example, property
        /// __dU5 binds to column _dU5, not __dU5.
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
        /// HT0 to HT15 start the two 16-entry blocks. HT and WHT together add 32 columns, taking
        /// the count from 102 to 134.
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
        /// WHT0 to WHT15 form the last block. Adding or removing a property changes the row's
        /// column set, so any schema expecting exactly these 134 names must change with it.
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

        /// <summary>
        /// WHT15 is the last of the 134 columns. A column added after it needs its own ColumnName
        /// string if it is to bind under a chosen name rather than under the property name.
        /// </summary>
        [ColumnName("WHT15")]
        public float WHT15 { get; set; }
    }
}
