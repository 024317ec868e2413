/*
 * Groups feature results as public fields of a value type with no methods or initialisation, so
 * every array field is null until assigned. Copying the struct copies only the array references,
 * so the copies share and change the same arrays.
 */
using System;

public struct PD_Features
{

    //structure type
    public ushort structur_type;
    //***********************************

    public Double[,] koeff_fur;

    public double[,] koeff_dU_dPhi;
    public double[,] koeff_dU;
    public double[,] koeff_ht;
    public double[,] koeff_wht;

    //***  med Weibul-om ******************************************
    public int sp_stufen_ein, sp_stufen_aus;
    public ulong[] peri_per_stufe;
    public uint[] PD_periodes;
    public uint[] PD_pulses_pos_half;
    public uint[] PD_pulses_neg_half;
    public uint[] PD_bursts;
    public uint[] PD_peaks;

    //***********************************
    public ulong[,] ImpPhase; //[peri,korak]
    public ulong[,] deltaT; //[peri,korak]
    public ulong[,] ImpPeri; //[peri,korak]
    //***********************************
    public ulong[] Mittelwert;
    public ulong[] Streuung;
    //***********************************
    public ulong[] AnzPuls;
    //***********************************
}
