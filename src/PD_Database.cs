/*
 * Plain data holders: a PD_Data record carries settings and a list of PD_Cycle entries, each
 * holding a voltage and a list of PD_Puls charge and phase pairs; callers fill and read the fields
 * directly.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;


public class PD_Puls
{
    public ushort q; // Ladung in Units
    public ushort phi;  // Phasenwinkel in Grad, Genauigkeit 1/56 grad
}

public class PD_Cycle
{
    public double Voltage { get; set; }
    /// <summary>
    /// Stored separately from Pulses, and nothing here keeps this count equal to Pulses.Count.
    /// </summary>
    public int No_Pulses { get; set; }

    public List<PD_Puls> Pulses;
    public uint passed_cycles { get; set; }
}


[StructLayout(LayoutKind.Sequential)]
public class PD_Data
{
    public string Name;
    public string Date;
    public double Calibration_factor_Charge;
    public double Calibration_factor_Voltage;
    public string Unite;
    public bool dB_Scale;
    public int resolution;
    public double LOGARITHMIC_DECADES;
    public double TE_Einsatz;
    public double TE_Aussatz;
    public double Max_Voltage;
    public double Min_Voltage;
    public List<PD_Cycle> Data;
}
