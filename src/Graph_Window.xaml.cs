/*
 * Draws a charge-versus-voltage or charge-versus-time plot from a PD_Data recording. The
 * constructor has calculate_Graph reduce all cycles to 1000 points per series. It then scans those
 * points for axis ranges, pads the unused tail slots, and sets labels, limits and series before
 * refreshing the plot. In time mode, voltage is drawn on its own right-hand axis. Any exception
 * along the way is shown in a message box instead of being rethrown.
 */
using ScottPlot;
using System;
using System.Linq;
using System.Windows;

namespace Teddy
{
    /// <summary>
    /// Interaktionslogik für Graph_Window.xaml
    /// </summary>
    public partial class Graph_Window : Window
    {
        bool dB_Scale = true;
        bool QU_Flag = true;

        public Graph_Window(PD_Data Data, bool QU)
        {
            InitializeComponent();
            try
            {
                // calculate_Graph fills these arrays in place and indexes slots 0 to 999, so they
                // must keep exactly 1000 entries.
                double[] temp_Voltage = new double[1000];
                double[] temp_Charge = new double[1000];
                double[] temp_Time = new double[1000];
                dB_Scale = Data.dB_Scale;
                QU_Flag = QU;
                calculate_Graph(Data, QU, temp_Voltage, temp_Charge, temp_Time);

                if (QU == true)
                    QUPlot.Plot.XLabel("Voltage kV", 12);
                else
                    QUPlot.Plot.XLabel("Time [s]", 12);
                if (Data.dB_Scale)
                {
                    QUPlot.Plot.YLabel("Charge [dBuV]", 12);
                }
                else
                    QUPlot.Plot.YLabel("Appereant Charge [pC]", 12);

                
                
                // The start values lie outside the real data ranges, so the first sample replaces
                // each of them. For example, the dB floor of -80 is still above -100.
                double maxCharge = -100.0;
                double min_Charge = 0.1E+09;
                double max_Voltage = 0;
                double min_Voltage = 0.1E+09;
                for (int i=0; i<temp_Voltage.Length; i++)
                {
                    if (temp_Charge[i]> maxCharge)
                        maxCharge=temp_Charge[i];
                    if (temp_Charge[i] <min_Charge)
                        min_Charge=temp_Charge[i];
                    if (temp_Voltage[i] > max_Voltage)
                        max_Voltage = temp_Voltage[i];
                    if(temp_Voltage [i] < min_Voltage)
                        min_Voltage = temp_Voltage[i];
                }
                // Keeps the final voltage, which calculate_Graph puts in the last slot, so the
                // padding below repeats the last real value.
                double VoltageUp=temp_Voltage[999];
                maxCharge = Suport.round_up(maxCharge);
                max_Voltage = Suport.round_up(max_Voltage);
                // Each cycle counts as 0.02 s, so 5000 cycles give 100 s before rounding.
                var MaxTime = Suport.round_up(0.02 * Data.Data.Count);

                // With fewer than 1000 cycles the tail slots are padded so the line stays at the
                // final voltage, and in Q(t) at the final time, instead of falling back to zero.
                if (Data.Data.Count < 1000)
                    for (int i = Data.Data.Count; i < 1000; i++)
                    {
                        temp_Voltage[i] = VoltageUp;
                        if (QU == false)
                            temp_Time[i] = 0.02 * Data.Data.Count;
                    }


                // In dB mode the charge axis is fixed to -80..-40, the span that calculate_Graph
                // maps the raw pulse values onto.
                if (Data.dB_Scale)
                {
                    if (QU == true)
                        QUPlot.Plot.Axes.SetLimits(0, max_Voltage, -80, -40);
                    else
                        QUPlot.Plot.Axes.SetLimits(0, MaxTime, -80, -40);
                }
                else
                {
                    if (QU == true)
                        QUPlot.Plot.Axes.SetLimits(0, max_Voltage, 0, maxCharge);
                    else
                        QUPlot.Plot.Axes.SetLimits(0, MaxTime, 0, maxCharge);
                }

                if (QU == true)
                {
                    QUPlot.Plot.Add.Scatter(temp_Voltage, temp_Charge);
                }
                else
                {
                    var sp = QUPlot.Plot.Add.Scatter(temp_Time, temp_Charge );
                    var sp2 = QUPlot.Plot.Add.Scatter(temp_Time, temp_Voltage );
                    sp2.Color = ScottPlot.Color.Gray(0);
                    sp2.MarkerStyle = MarkerStyle.None;
                    sp.Axes.YAxis = QUPlot.Plot.Axes.Left;
                    sp2.Axes.YAxis = QUPlot.Plot.Axes.Right;

                    QUPlot.Plot.Axes.Left.Label.ForeColor = sp.Color;
                    QUPlot.Plot.Axes.Right.Label.ForeColor = sp2.Color;
                    QUPlot.Plot.Axes.Right.Label.Text = " U [kV]";
                    // This call is made after the earlier SetLimits and targets the bottom and
                    // right axes only, so the voltage line gets its own 0..max_Voltage scale while
                    // charge keeps the left axis.
                    QUPlot.Plot.Axes.SetLimits(0, MaxTime, 0, max_Voltage, QUPlot.Plot.Axes.Bottom, QUPlot.Plot.Axes.Right);
                }
                var padding = new PixelPadding(100, 100, 100, 50);
                QUPlot.Plot.Layout.Fixed(padding);
                QUPlot.Plot.Title("File: " + Data.Name + "    " + Data.Date);
                QUPlot.Refresh();
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message);
            }
        }

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        /// <summary>
        /// Resets all 1000 slots to the floor value, which is -80 in dB mode and 0 otherwise. It
        /// then walks every cycle, keeping the peak charge of the current bucket and a smoothed
        /// voltage. Each time the cycle count passes the next bucket boundary, it writes one point
        /// and restarts the peak.
        /// </summary>
        private void calculate_Graph(PD_Data Data, bool QU, double[] Voltage, double[] Charge, double[] Time)
        {
            double tempCharge;
            if (Data.dB_Scale)
                tempCharge = -80;
            else
                tempCharge = 0;
            if (Data.dB_Scale)
                for (int i = 0; i < 1000; i++)
                {
                    Voltage[i] = 0;
                    Time[i] = 0;
                    Charge[i] = -80;
                }
            else
                for (int i = 0; i < 1000; i++)
                {
                    Voltage[i] = 0;
                    Charge[i] = 0;
                    Time[i] = 0;
                }
            // Cycles per output point. With 5000 cycles, step is 5: slot 0 is written at cycle 6
            // and slot 998 at cycle 4996. With 500 cycles, step is 0.5, so one slot is written per
            // cycle and slots 500 to 998 stay at the floor.
            var step = Data.Data.Count / 1000.0;
            ulong CycleCount = 0;
            double tempVoltage=0;
            double Charge_mean=0;
            int j = 0;
            foreach (PD_Cycle cycle in Data.Data)
            {
                CycleCount++;
                if (Data.dB_Scale)
                {
                    foreach (PD_Puls puls in cycle.Pulses)
                    {
                        double q;
                        // Resolution 8 divides by 256 and any other value divides by 4096. For
                        // example, an 8-bit raw value of 128 gives -80 + 20 = -60 dB.
                        if (Data.resolution == 8)
                            q = -80 + 40.0 * puls.q / 256;
                        else
                            q = -80 + 40.0 * puls.q / 4096;
                        if (q > tempCharge)
                            tempCharge = q;
                        Charge_mean = 0.9 * Charge_mean + 0.1 * q;
                    }
                }
                else
                {
                    foreach (PD_Puls puls in cycle.Pulses)
                    {
                        double q;
                        if (Data.resolution == 8)
                            q = MathF.Pow(10, (float)(Constants.LOGARITHMIC_DECADES * puls.q / 256)) * Data.Calibration_factor_Charge;
                        else
                            q = MathF.Pow(10, (float)(Constants.LOGARITHMIC_DECADES * puls.q / 4096)) * Data.Calibration_factor_Charge;
                        // Non-positive charges are left out of both the peak and the mean.
                        if (q > 0)
                        {
                            if (q > tempCharge)
                                tempCharge = q;
                            Charge_mean = 0.9 * Charge_mean + 0.1 * q;
                        }
                    }

                }
                // The first two cycles take the voltage directly to seed the filter. After that,
                // each new reading has weight 0.1, so a step from 10 kV to 20 kV reads 11 kV after
                // one cycle.
                if (CycleCount < 3)
                    tempVoltage = Math.Abs(Data.Calibration_factor_Voltage * cycle.Voltage);
                else
                    tempVoltage = 0.9* tempVoltage +0.1 * Math.Abs(Data.Calibration_factor_Voltage * cycle.Voltage);
                if (CycleCount > ((j + 1) * step))
                {
                    Voltage[j] = tempVoltage;
                    Charge[j] = tempCharge;
                    Time[j] = CycleCount * 0.02;
                    j++;
                    // Resetting the peak to the floor keeps each bucket's maximum independent of
                    // the earlier buckets.
                    if (Data.dB_Scale)
                        tempCharge = -80;
                    else
                        tempCharge = 0;
                }
            }
            // The loop never fills slot 999, because its boundary is never exceeded. This slot
            // therefore takes whatever was accumulated after the last written point.
            Voltage[999] = tempVoltage;
            Charge[999] = tempCharge;
            Time[999] = 0.02 * Data.Data.Count;
            // A zero or floor value in the first slot is replaced by the second slot's value, so
            // the line does not start from the baseline.
            if (Voltage[0] == 0)
                Voltage[0] = Voltage[1];
            if (Charge[0] == 0 || Charge[0] == -80)
                Charge[0] = Charge[1];
        }

    }


}
