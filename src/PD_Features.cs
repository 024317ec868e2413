using System;

/// <summary>
/// Each array here holds one element per cycle, as the reader fills them.
/// </summary>
public struct Cycle_Data
{
    public ushort[] pulse_number; // x[7]  stevilo impulzov v koraku
    public ushort[] passed_cycles; // cycle passed when pulse 
    public ushort[] q; //x[8] impulzov na korak

    public ushort[] phi;//faza teh impulzov
}


/// <summary>
/// The arrays are null until assigned, because default struct values give null array fields.
/// </summary>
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
