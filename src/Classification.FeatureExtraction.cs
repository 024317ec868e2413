/*
 * Draws lines and boxes on a WPF Canvas, runs a training pass off the UI thread when a button is
 * clicked, and turns the recorded cycles in Data.Data into a feature record stored in te_muster.
 * extract_Features walks the cycles in stored order. For each cycle it builds cosine and sine sums
 * over harmonics 1 to 6 of pulse phase, weighted by pulse charge, by voltage slope and by voltage
 * step. It adds these, along with pulse counts, phase and interval histograms and charge sums, to
 * one of 30 rows chosen by a voltage-step state machine. After the loop, sums become means and
 * standard deviations, coefficients are averaged over active cycles, and the step counts are
 * trimmed.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;



namespace Teddy
{
    public partial class Classification : Window
    {

        /// <summary>
        /// The line's X/Y values carry its position; pinning it at the canvas origin makes them
        /// canvas coordinates.
        /// </summary>
        private void DrawLine(double x1, double y1, double x2, double y2, double size, Canvas myCanvas)
        {
            Line line = new Line();
            line.Stroke = Brushes.Black;
            line.StrokeThickness = size;
            line.X1 = x1;
            line.Y1 = y1;
            line.X2 = x2;
            line.Y2 = y2;

            myCanvas.Children.Add(line);
            Canvas.SetTop(line, 0);
            Canvas.SetLeft(line, 0);
        }

        /// <summary>
        /// Draws a bordered, filled box from (x1,y1) to (x2,y2) and a light gray ellipse of the
        /// same width just below it. x2 must be at least x1 and y2 at least y1, since WPF rejects a
        /// negative Width or Height.
        /// </summary>
        private void Rectangle(double x1, double y1, double x2, double y2, SolidColorBrush brush, Canvas myCanvas)
        {
            Rectangle myRectangle = new Rectangle();
            myRectangle.Stroke = Brushes.Black;
            myRectangle.StrokeThickness = 1;
            myRectangle.Fill = brush;
            myRectangle.Width = x2 - x1;
            myRectangle.Height = y2 - y1;

            myCanvas.Children.Add(myRectangle);
            Canvas.SetLeft(myRectangle, x1);
            Canvas.SetTop(myRectangle, y1);

            // The ellipse height is 20% of the box's smaller side; a 100 by 40 box gives min(20,
            // 8) = 8.
            Ellipse myEllipse = new Ellipse()
            {
                Fill = Brushes.LightGray,
                Width = x2 - x1,
                Height = Math.Min((x2 - x1)*0.2, (y2 - y1)*0.2),
            };

    // Add Ellipse to the Canvas
    myCanvas.Children.Add(myEllipse);

    // Set the position of the Ellipse using Canvas.SetTop and Canvas.SetLeft
    Canvas.SetLeft(myEllipse, x1);
    // With height 8 and y2 = 140, the ellipse top sits at 144, leaving a 4-unit gap below the box.
    Canvas.SetTop(myEllipse, y2 + 0.5 * myEllipse.Height);



        }



        /// <summary>
        /// The button stays disabled while train_Algorithem_Voltage runs on a pool thread, which
        /// prevents a second click from starting another pass. The await resumes on the UI thread,
        /// so the progress bar and button can be changed again afterwards.
        /// </summary>
        private async void Trainnext_Click(object sender, RoutedEventArgs e)
        {
            Trainnext.Visibility = Visibility.Visible;
            Trainnext.IsEnabled = false;
            // The class counter advances once per click, before the training pass starts.
            NextTrainingClass++;
            LoadingProgressBar.Visibility = Visibility.Visible;
            // Modus 2 selects training variant 1; every other Modus value selects variant 2.
            if (Modus == 2)
            {
                await Task.Run(() =>
                {
                    train_Algorithem_Voltage(1);
                });
            }
            else
            {
                await Task.Run(() =>
                {
                    train_Algorithem_Voltage(2);
                });
            }
            // Reached only when the task finishes without an exception; a thrown exception leaves
            // the handler at the await.
            LoadingProgressBar.Visibility = Visibility.Hidden;
            Trainnext.IsEnabled = true;
        }

      /// <summary>
      /// Rebuilds te_muster from every cycle in Data.Data. With SpVariation 1, data is spread over
      /// rising-voltage rows 0–14 and falling-voltage rows 15–29, chosen from the smoothed voltage.
      /// Any other value puts everything into row 0.
      /// </summary>
      private void extract_Features( int SpVariation)

      {
            int i, k, spanne;
            int stufe = 1, Segm = 0, Segm_index = 0;
        int cutoff = 0, zt, lastvalue, pulse_time_div_alt;
        double Maxvoltage = 0, Voltage = 0, winkel, voltage, uold = 0, winkelold = 0, dphi, dU = 0, dU_dPhi_weighted = 0, npulse = 0;
        // Am is 2π/65536 and Am_deg is 360/65536, so a pulse phase of 16384 maps to π/2 radians or
        // 90 degrees.
        double Am = 9.5873799e-05, Am_deg = 0.0054931640625;
        // Tables indexed by whole degree 0–360, used for the harmonic projections.
        double[] cosinus = new double[361], sinus = new double[361];
        double[] zwa = new double[7];
        double[] zwb = new double[7];
        double[] zwc = new double[7];
        double[] zwn = new double[7];
        double[] zwcc = new double[7];
        double[] zwnn = new double[7];
        // These hold the current cycle's cosine/sine sums per harmonic 1–6: za/zb for charge,
        // zc/zn for voltage slope, zcc/znn for voltage step.
        double[] za = new double[7];
        double[] zb = new double[7];
        double[] zc = new double[7];
        double[] zn = new double[7];
        double[] zcc = new double[7];
        double[] znn = new double[7];
        // These hold the previous recorded cycle's normalized sums, which feed the cycle-to-cycle
        // change columns.
        double[] zla = new double[7];
        double[] zlb = new double[7];
        double[] zlc = new double[7];
        double[] zln = new double[7];
        double[] zlcc = new double[7];
        double[] zlnn = new double[7];

        // The cycle count and phase of the latest charged pulse persist across cycles for the
        // inter-pulse interval histogram.
        UInt64 last_pulse_time_div = 0, last_pulse_cycle = 0, diff_total_pulse_time, pulse_charge;
        uint pulse_time_div;
        double mittelwertsumme, varianzsumme, anzahl;

        double Am_uMs_new = 2046.0, faktor_u=0.96,faktor_u1=0.04,normf1,normf2, norm_pulse, norm_dU_dPhi, norm_dU;
        UInt64 last_total_pulse_time = 0;
        UInt64 total_cycles;

        for (i = 0; i <= 360; i++)
        {
            cosinus[i] = Math.Cos(i * 3.141 / 180.0);
            sinus[i] = Math.Sin(i * 3.141 / 180.0);
        }

        // A lower resolution lowers the charge threshold for counting a pulse as a peak.
        if (Data.resolution < 9) Am_uMs_new = 126.0;
        // Each row 0–29 is one voltage step. The 24 coefficient columns are 6 cosine terms, 6 sine
        // terms and 12 change terms.
        if (te_muster.koeff_fur == null) { // Falls noch kein Speicherplatz definiert ist ....
            te_muster = new PD_Features(); te_muster.structur_type = (ushort)SpVariation;
            te_muster.koeff_fur = new double[30, 24];
            te_muster.koeff_dU = new double[30, 24];
            te_muster.koeff_dU_dPhi = new double[30, 24];
            te_muster.koeff_wht = new double[30, 16];
            te_muster.koeff_ht = new double[30, 16];
            te_muster.PD_periodes = new UInt32[30];
            te_muster.PD_bursts = new UInt32[30];
            te_muster.PD_peaks = new UInt32[30];
            te_muster.PD_pulses_neg_half = new UInt32[30];
            te_muster.PD_pulses_pos_half = new UInt32[30];

            te_muster.ImpPhase = new UInt64[30, 8];
            te_muster.deltaT = new UInt64[30, 8];
            te_muster.ImpPeri = new UInt64[30, 8];
            te_muster.Mittelwert = new UInt64[30];
            te_muster.Streuung = new UInt64[30];
            te_muster.AnzPuls = new UInt64[30];
            te_muster.peri_per_stufe = new UInt64[30];
        }

        // Every accumulator is zeroed here, so each call replaces the previous feature set instead
        // of adding to it.
        for (i = 0; i < 30; i++) {
            te_muster.PD_periodes[i] = 0; te_muster.PD_pulses_pos_half[i] = 0; te_muster.PD_pulses_neg_half[i] = 0; te_muster.PD_bursts[i] = 0; te_muster.PD_peaks[i] = 0; te_muster.AnzPuls[i] = 0;
        }

        for (i = 0; i <= 6; i++) {
            za[i] = zb[i] = zwa[i] = zwb[i] = zla[i] = zlb[i] = zc[i] = zn[i] = zwc[i] = zwn[i] = zlc[i] = zln[i] = zcc[i] = znn[i] = zwcc[i] = zwnn[i] = zlcc[i] = zlnn[i] = 0;
        }

        // In step mode Segm starts at 0, which fails the 1–15 check used below, so nothing
        // accumulates until the voltage first exceeds the inception level. Otherwise Segm 1 routes
        // every cycle into row 0.
        if( SpVariation == 1)
            { te_muster.structur_type = 1; Segm = 0; Segm_index = 0; }
            else { te_muster.structur_type = 0; Segm = 1; Segm_index = 0; }
        te_muster.sp_stufen_ein = 0; te_muster.sp_stufen_aus = 0;


        for ( i = 0; i < 30; i++) // Alle Klassen werden ermittelt
			{
            te_muster.peri_per_stufe[i] = 0;
            for (k = 0; k < 24; k++)
            {
                te_muster.koeff_fur[i, k] = 0; te_muster.koeff_dU_dPhi[i, k] = 0; te_muster.koeff_dU[i, k] = 0;
            }
            for (k = 0; k < 16; k++)
            {
                te_muster.koeff_ht[i, k] = te_muster.koeff_wht[i, k] = 0;
            }
            for (k = 0; k < 8; k++) { te_muster.ImpPhase[i,k] = te_muster.deltaT[i,k] = te_muster.ImpPeri[i,k] = te_muster.Mittelwert[i]= te_muster.Streuung[i] = 0; }
        }


            Maxvoltage = Data.TE_Einsatz;
            // Step analysis needs an inception level of at least 2; below that, the user is told
            // and the call falls back to single-row mode.
            if((Maxvoltage < 2.0) && (SpVariation == 1))
            {
                MessageBox.Show("Ups: Data.TE_Einsatz < 2 kV. Please check.\n You can set PD Inception and Extinction Voltage by mouse click in the PRPT-diagram !!!  ");
                SpVariation = 0; te_muster.structur_type = 0; Segm = 1; // falls keine Spannungserhöhung Data enthalten wird !!!!!!!!!!
            }

            total_cycles = 0;
            norm_pulse = 0;
            norm_dU_dPhi = 0;
            norm_dU = 0;
            winkelold = 0;

            // uold, winkelold and the last_* counters carry over between cycles, so a cycle's
            // first pulse is compared with the previous cycle's last pulse.
            foreach (PD_Cycle profile in Data.Data) {
                total_cycles += profile.passed_cycles;
                if (profile.Voltage > 0) {
                    // Exponential smoothing starting from 0: with a constant calibrated 10,
                    // Voltage goes 3, 5.1, 6.57 and so on. Cycles with a non-positive reading keep
                    // the previous value.
                    Voltage = Voltage * 0.7 + 0.3 * Data.Calibration_factor_Voltage * profile.Voltage;
                }
                for (i = 0; i <= 6; i++) {
                    za[i] = zb[i] = zc[i] = zn[i] = zcc[i] = znn[i] = 0.0;
                }
                // Each passed cycle takes one full phase span of 65535 off the previous angle, so
                // dphi stays positive across cycle gaps instead of going negative.
                if(profile.passed_cycles > 1) winkelold -= profile.passed_cycles * 65535u;
                for (k = 0; k < profile.No_Pulses; k++){
                    npulse = Math.Abs(profile.Pulses[k].q) * 4;

                    winkel = profile.Pulses[k].phi;
                    // The voltage at the pulse phase uses an amplitude of 100 while the smoothed
                    // voltage is 1 or below.
                    if (Voltage > 1.0) voltage = Voltage * Math.Sin(winkel * Am);
                    else voltage = 100.0 * Math.Sin(winkel * Am);
                    dphi = (winkel - winkelold) * Am;
                    dU = voltage - uold;
                    // A pulse not later than the previous one (dphi ≤ 0) contributes neither slope
                    // nor step.
                    if (dphi > 0.0) dU_dPhi_weighted = (voltage - uold) / dphi;
                    else { dU_dPhi_weighted = 0; dU = 0; }
                    za[0] += npulse;
                    for (i = 1; i <= 6; i++)
                    {
                        // zt is harmonic i's phase in whole degrees: phi 16384 is 90 degrees, so
                        // harmonic 2 gives 180 and harmonic 6 gives 540 % 360 = 180.
                        zt = (int)(profile.Pulses[k].phi * Am_deg * i) % 360;
                        if ((zt < 0) || (zt > 360)) zt = 0;
                        normf1 = cosinus[zt];
                        normf2 = sinus[zt];
                        za[i] += normf1 * npulse;
                        zb[i] += normf2 * npulse;
                        zc[i] += normf1 * dU_dPhi_weighted;
                        zn[i] += normf2 * dU_dPhi_weighted;
                        zcc[i] += normf1 * dU;
                        znn[i] += normf2 * dU;
                    }
                    uold = voltage;
                    winkelold = winkel;
                }


                npulse = 0;dU_dPhi_weighted = 0;dU=0;
                // Euclidean norms over the twelve cosine/sine sums of harmonics 1–6; the three
                // scratch variables are reused as sums of squares.
                for (i = 1; i <= 6; i++)
                {
                    npulse += za[i] * za[i];
                    npulse += zb[i] * zb[i];
                    dU_dPhi_weighted += zc[i] * zc[i];
                    dU_dPhi_weighted += zn[i] * zn[i];
                    dU += zcc[i] * zcc[i];
                    dU += znn[i] * znn[i];
                }

                norm_pulse = Math.Sqrt(npulse);  norm_dU_dPhi = Math.Sqrt(dU_dPhi_weighted);
                norm_dU = Math.Sqrt(dU);

                // A cycle without pulses has all sums at 0; a norm of 1 avoids 0/0 and keeps its
                // normalized values at 0.
                if (norm_pulse == 0) norm_pulse = 1;
                if (norm_dU_dPhi == 0) norm_dU_dPhi = 1;
                if (norm_dU == 0) norm_dU = 1;
                // Spektralanteile im Mittel nach Fourier speichern 
                for (i = 1; i <= 6; i++)
                {
                    zwa[i] = faktor_u * zwa[i] + faktor_u1 * za[i] / norm_pulse;
                    zwb[i] = faktor_u * zwb[i] + faktor_u1 * zb[i] / norm_pulse;
                    zwc[i] = faktor_u * zwc[i] + faktor_u1 * zc[i] / norm_dU_dPhi;
                    zwn[i] = faktor_u * zwn[i] + faktor_u1 * zn[i] / norm_dU_dPhi;
                    zwcc[i] = faktor_u * zwcc[i] + faktor_u1 * zcc[i] / norm_dU;
                    zwnn[i] = faktor_u * zwnn[i] + faktor_u1 * znn[i] / norm_dU;
                }
                // spanne counts the cycles since the previous record; a value above 1 means cycles
                // passed with no record.
                spanne = (int)(total_cycles - last_total_pulse_time);
                // Each skipped cycle adds a period to the row, and the previous normalized vector
                // goes into change columns 12–23 as if an empty cycle followed. zl* are cleared
                // after the first pass, so spanne 3 counts two periods but adds the change once.
                for (k = 1; k < spanne; k++)
                {
                    if( (Segm > 0) && (Segm <= 15))  te_muster.peri_per_stufe[Segm_index]++;
                    for (i = 1; i <= 6; i++)
                    {
                        zwa[i] *= faktor_u;
                        zwb[i] *= faktor_u;
                        zwc[i] *= faktor_u;
                        zwn[i] *= faktor_u;
                        zwcc[i] *= faktor_u;
                        zwnn[i] *= faktor_u;
                        if ((Segm > 0) && (Segm <= 15))
                        {
                            te_muster.koeff_fur[Segm_index, i-1 + 12] += Math.Abs(zla[i]);
                            te_muster.koeff_fur[Segm_index, i-1 + 18] += Math.Abs(zlb[i]);
                            te_muster.koeff_dU_dPhi[Segm_index, i-1 + 12] += Math.Abs(zlc[i]);
                            te_muster.koeff_dU_dPhi[Segm_index, i-1 + 18] += Math.Abs(zln[i]);
                            te_muster.koeff_dU[Segm_index, i-1 + 12] += Math.Abs(zlcc[i]);
                            te_muster.koeff_dU[Segm_index, i-1 + 18] += Math.Abs(zlnn[i]);
                            zla[i] = zlb[i] = zlc[i] = zln[i] = zlcc[i] = zlnn[i] = 0.0;
                        }
                    }
                }
                // Only Segm 1–15 selects a row; cycles before inception, or after the falling
                // steps reach 0, are left out.
                if((Segm > 0) && (Segm <= 15))
                {
                    te_muster.peri_per_stufe[Segm_index]++;
                    for (i = 1; i <= 6; i++)
                    {
                        // Columns 0–5 take the cosine and 6–11 the sine of harmonics 1–6. Columns
                        // 12–23 take the absolute change from the previous recorded cycle. All
                        // three coefficient arrays use the same layout.
                        te_muster.koeff_fur[Segm_index, i - 1] += (float)(za[i] / norm_pulse);
                        te_muster.koeff_fur[Segm_index, i-1+6] += (float)(zb[i] / norm_pulse);
                        te_muster.koeff_fur[Segm_index, i-1+12] += Math.Abs(za[i] / norm_pulse - zla[i]);
                        te_muster.koeff_fur[Segm_index, i-1+18] += Math.Abs(zb[i] / norm_pulse - zlb[i]);
                        te_muster.koeff_dU_dPhi[Segm_index, i-1] += (float)(zc[i] / norm_dU_dPhi);
                        te_muster.koeff_dU_dPhi[Segm_index, i-1+6] += (float)(zn[i] / norm_dU_dPhi);
                        te_muster.koeff_dU_dPhi[Segm_index, i-1+12] += Math.Abs(zc[i] / norm_dU_dPhi - zlc[i]);
                        te_muster.koeff_dU_dPhi[Segm_index, i-1+18] += Math.Abs(zn[i] / norm_dU_dPhi - zln[i]);
                        te_muster.koeff_dU[Segm_index, i - 1] += (float)(zcc[i] / norm_dU);
                        te_muster.koeff_dU[Segm_index, i - 1 + 6] += (float)(znn[i] / norm_dU);
                        te_muster.koeff_dU[Segm_index, i - 1 + 12] += Math.Abs(zcc[i] / norm_dU - zlcc[i]);
                        te_muster.koeff_dU[Segm_index, i - 1 + 18] += Math.Abs(znn[i] / norm_dU - zlnn[i]);
                        // The current normalized values become the reference for the next recorded
                        // cycle's change terms.
                        zla[i] = za[i] / norm_pulse; zlb[i] = zb[i] / norm_pulse; zlc[i] = zc[i] / norm_dU_dPhi; zln[i] = zn[i] / norm_dU_dPhi; zlcc[i] = zcc[i] / norm_dU; zlnn[i] = znn[i] / norm_dU;
                    }
                    zt = 0;
                    if (profile.No_Pulses > 0)
                    {
                        // mittelwertsumme is reused as the cycle's largest charge, and cutoff as
                        // the count of closely spaced pulses.
                        lastvalue = -200; pulse_time_div_alt = 0; cutoff = 0; mittelwertsumme = 0;
                        for (k = 0; k < profile.No_Pulses; k++)
                        {
                            npulse = Math.Abs(profile.Pulses[k].q) * 4;
                            if (npulse > mittelwertsumme) mittelwertsumme = npulse;
                            if (npulse != 0)
                            {
                                zt++;
                                // Phase is scaled to 0–100 (0.001525902 is 100/65535), so values
                                // below 50 lie in the first half of the cycle.
                                pulse_time_div_alt = (int)(profile.Pulses[k].phi * 0.001525902);
                                // A pulse counts toward halves and peaks only if its percent slot
                                // is above the last one seen, so several pulses in one slot count
                                // once.
                                if (pulse_time_div_alt > lastvalue)
                                {
                                    if (pulse_time_div_alt < 50) {te_muster.PD_pulses_pos_half[Segm_index]++;} else { te_muster.PD_pulses_neg_half[Segm_index]++; };
                                    if (npulse >= Am_uMs_new) te_muster.PD_peaks[Segm_index]++;
                                }
                            }
                            // A pulse at most one slot after the previous one counts as close.
                            // Zero-charge pulses keep the last slot, so their difference is 0 and
                            // they count too. More than 5 close pulses mark the cycle as a burst.
                            if (1 >= (pulse_time_div_alt - lastvalue)) cutoff++;
                            lastvalue = pulse_time_div_alt;
                        }
                        // A cycle counts as active if any pulse had nonzero charge; this count is
                        // the divisor used after the loop.
                        if (mittelwertsumme > 0) te_muster.PD_periodes[Segm_index]++;
                        if (cutoff > 5) te_muster.PD_bursts[Segm_index]++;
                    }
                    // Column 0 sums the lengths of gaps longer than one cycle. Columns 1–7
                    // histogram charged pulses per cycle: 1, 2–3, 4–7, 8–11, 12–29, 30–49, and 50
                    // or more.
                    if (last_total_pulse_time + 1 < total_cycles) te_muster.ImpPeri[Segm_index, 0] += total_cycles - last_total_pulse_time;
                    if (zt == 0) { } // a cycle without charged pulses is not part of the histogram
                    else if (zt == 1) te_muster.ImpPeri[Segm_index, 1]++;
                    else if (zt < 4) te_muster.ImpPeri[Segm_index, 2]++;
                    else if (zt < 8) te_muster.ImpPeri[Segm_index, 3]++;
                    else if (zt < 12) te_muster.ImpPeri[Segm_index, 4]++;
                    else if (zt < 30) te_muster.ImpPeri[Segm_index, 5]++;
                    else if (zt < 50) te_muster.ImpPeri[Segm_index, 6]++;
                    else te_muster.ImpPeri[Segm_index, 7]++;
                    for (k = 0; k < profile.No_Pulses; k++)
                    {
                        if (profile.Pulses[k].q != 0)
                        {
                            // Each charged pulse increments exactly one column of each pair 0/1,
                            // 2/3, 4/5 and 6/7. For pair 0/1, column 0 means within 5461 units,
                            // about 30 degrees, of phase 0 or 32768.
                            pulse_time_div = profile.Pulses[k].phi;
                            if (pulse_time_div < 5461) te_muster.ImpPhase[Segm_index, 0]++; else if (pulse_time_div > (65536-5461)) te_muster.ImpPhase[Segm_index, 0]++;
                            else if (pulse_time_div > (32768-5461) && pulse_time_div < (32768+5461)) te_muster.ImpPhase[Segm_index, 0]++; else te_muster.ImpPhase[Segm_index, 1]++;
                            // Column 2 covers 16384–21845 or 49152–54613, which is 90–120 or
                            // 270–300 degrees by Am_deg.
                            if (pulse_time_div > 16384 && pulse_time_div < 21845) te_muster.ImpPhase[Segm_index, 2]++;
                            else if (pulse_time_div > 49152 && pulse_time_div < 54613) te_muster.ImpPhase[Segm_index, 2]++; else te_muster.ImpPhase[Segm_index, 3]++;
                            // Column 4 covers 20935–28217 or 53703–60985, both ends excluded.
                            if (pulse_time_div > (20935) && pulse_time_div < 28217) te_muster.ImpPhase[Segm_index, 4]++;
                            else if (pulse_time_div > (49152 + 4551) && pulse_time_div < 60985) te_muster.ImpPhase[Segm_index, 4]++;
                            else te_muster.ImpPhase[Segm_index, 5]++;
                            // Column 6 covers the first or third quarter of the cycle, ends
                            // excluded.
                            if (pulse_time_div > 0 && pulse_time_div < 16384) te_muster.ImpPhase[Segm_index, 6]++;
                            else if (pulse_time_div > (32768) && pulse_time_div < (49152)) te_muster.ImpPhase[Segm_index, 6]++;
                            else te_muster.ImpPhase[Segm_index, 7]++;
                            // This is the distance from the previous charged pulse at 65536 units
                            // per cycle, with bin edges at 0.05, 0.3, 0.55, 1.05, 1.55, 2.05 and 5
                            // cycles. Example: previous pulse at 60000 one cycle earlier and this
                            // one at 2000 give 65536 + 2000 − 60000 = 7536, bin 1.
                            diff_total_pulse_time = (total_cycles - last_pulse_cycle) * 65536 + profile.Pulses[k].phi - last_pulse_time_div;
                            if (diff_total_pulse_time < 3277) te_muster.deltaT[Segm_index, 0]++;
                            else if (diff_total_pulse_time < 19661) te_muster.deltaT[Segm_index, 1]++;
                            else if (diff_total_pulse_time < 36045) te_muster.deltaT[Segm_index, 2]++;
                            else if (diff_total_pulse_time < 68813) te_muster.deltaT[Segm_index, 3]++;
                            else if (diff_total_pulse_time < 101581) te_muster.deltaT[Segm_index, 4]++;
                            else if (diff_total_pulse_time < 134349) te_muster.deltaT[Segm_index, 5]++;
                            else if (diff_total_pulse_time < 327680) te_muster.deltaT[Segm_index, 6]++;
                            else te_muster.deltaT[Segm_index, 7]++;
                            last_pulse_cycle = total_cycles;
                            last_pulse_time_div = profile.Pulses[k].phi;
                            // Each row keeps a charge sum, a sum of squares and a count, which
                            // become mean and deviation after the loop.
                            pulse_charge = (ulong)Math.Abs(profile.Pulses[k].q * 4);
                            if (pulse_charge != 0)
                            {
                                te_muster.Mittelwert[Segm_index] += pulse_charge; te_muster.AnzPuls[Segm_index]++; te_muster.Streuung[Segm_index] += pulse_charge * pulse_charge;
                            }
                        }
                    }
                 }
                if (SpVariation == 1) // Dynamischer Zyklus, Strukturanalyse
                {
                    if (stufe == 1) // Inceptionstufe, Stufenhöhe: Spannungsanstieg 30%
                    {
                        // With TE_Einsatz 10, crossing 10 gives Segm 1, row 0 and threshold 13;
                        // crossing 13 gives Segm 2, row 1 and threshold 16. At most one step is
                        // taken per cycle.
                        if (Voltage > Maxvoltage)
                        {
                            Segm++; if (Segm > 15) Segm = 15;
                            Segm_index = Segm + (stufe - 1) * 30 / 2 - 1;
                            Maxvoltage = (0.3 * Segm + 1.0) * Data.TE_Einsatz;
                            te_muster.sp_stufen_ein = Segm;
                        }
                        // The unsmoothed voltage is tested here. The switch to falling steps
                        // measures the smoothed voltage against TE_Aussatz in 30% steps. With
                        // TE_Aussatz 8 and Voltage 19, ceil(1.375/0.3) = 5, giving row 19 and
                        // threshold 2.2 × 8 = 17.6.
                        if ((Data.Calibration_factor_Voltage * profile.Voltage) >= Data.Max_Voltage *0.95)
                        {
                            stufe = 2;// Erreichen von (near) Umax
                            Segm =  (int)Math.Ceiling(((Voltage / Data.TE_Aussatz) -1.0)/0.3);
                            if (Segm > 15) Segm = 15;

                            Maxvoltage = (0.3 * (Segm - 1) + 1.0) * Data.TE_Aussatz;
                            if( Segm <= 15) te_muster.sp_stufen_aus = Segm; else te_muster.sp_stufen_aus = 15;
                            Segm_index = Segm + (stufe - 1) * 30 / 2 - 1;
                        }
                    }
                    else if ((Voltage < Maxvoltage) && (Segm > 0)) // stufe= 2, Extinctionstufe, Stufenhöhe jetzt ausgehend von TE_Aussatz 30%
                    {
                        // Each drop below the threshold moves one step down, lowering the
                        // threshold by 0.3 × TE_Aussatz. At Segm 0 the row check stops
                        // accumulation.
                        Segm--;
                        Maxvoltage = (0.3 * (Segm - 1) + 1.0) * Data.TE_Aussatz;
                        Segm_index = Segm + (stufe - 1) * 30 / 2 - 1;
                    }
                }
                // Stores the cycle count for the next cycle's gap length.
                last_total_pulse_time = total_cycles;
            }
            // In single-row mode only row 0 holds data.
            if (SpVariation == 0) { te_muster.sp_stufen_ein = 1; te_muster.sp_stufen_aus = 0; } // Kein Spannungsanstieg ermittelbar
            if (te_muster.sp_stufen_ein > 15) te_muster.sp_stufen_ein = 15;
            if (te_muster.sp_stufen_aus > 15) te_muster.sp_stufen_aus = 15;
            cutoff = te_muster.sp_stufen_ein;
            // Gives the mean and population standard deviation, both truncated. Charges 4 and 8
            // give sum 12, squares 80 and count 2, so the mean is 6 and the deviation sqrt((80 −
            // 72)/2) = 2. Rows without pulses get 0.
            for (i=0;i< cutoff;i++) { if(te_muster.AnzPuls[i] > 0) { 
                       mittelwertsumme = te_muster.Mittelwert[i]; varianzsumme= te_muster.Streuung[i]; anzahl = te_muster.AnzPuls[i];
                       te_muster.Mittelwert[i] = (UInt64)(mittelwertsumme/anzahl) ; te_muster.Streuung[i] = (UInt64) Math.Sqrt((varianzsumme -  ( mittelwertsumme*mittelwertsumme/anzahl))/anzahl); 
                 }  else { te_muster.Mittelwert[i] = 0; te_muster.Streuung[i] = 0; }
            }
            cutoff = te_muster.sp_stufen_aus;
            // Falling rows start at index 15.
            for (i = 15; i < cutoff+15; i++)
            {
                if (te_muster.AnzPuls[i] > 0)
                {
                    mittelwertsumme = te_muster.Mittelwert[i]; varianzsumme = te_muster.Streuung[i]; anzahl = te_muster.AnzPuls[i];
                    te_muster.Mittelwert[i] = (UInt64)(mittelwertsumme / anzahl); te_muster.Streuung[i] = (UInt64)Math.Sqrt((varianzsumme - (mittelwertsumme * mittelwertsumme / anzahl)) / anzahl);
                }
                else { te_muster.Mittelwert[i] = 0; te_muster.Streuung[i] = 0; }
            }
            for (i = 0; i < 30; i++)
                // Merkmale nach der Anzahl der Perioden normieren ==> normale Entladungsaktivität
            {
                // The divisor is the row's active-cycle count, or 1 if it has none; 200 active
                // cycles turn each coefficient into its mean per active cycle.
                diff_total_pulse_time = te_muster.PD_periodes[i];

                if (diff_total_pulse_time == 0) diff_total_pulse_time = 1;
                    for (k = 0; k < 24; k++)
                    {
                        te_muster.koeff_fur[i, k] /= diff_total_pulse_time; te_muster.koeff_dU_dPhi[i, k] /= diff_total_pulse_time; te_muster.koeff_dU[i, k] /= diff_total_pulse_time;
                    }
                }
                cutoff = te_muster.sp_stufen_ein;
                // The rising count is cut at the first row from 1 on with fewer than 50 active
                // cycles; setting i to 40 ends the loop. Row 0 is never checked, so ein 5 with row
                // 3 at 20 cycles becomes 3.
                for (i = 1; i < cutoff; i++)
                {
                    if (te_muster.PD_periodes[i] < 50) { te_muster.sp_stufen_ein = i; i = 40;   }
                }
                cutoff = te_muster.sp_stufen_aus;
                // Row 15 is checked as well, so the falling count can drop to 0.
                for (i = 15; i <cutoff+15; i++)
                {
                    if (te_muster.PD_periodes[i] < 50) { te_muster.sp_stufen_aus = i-15; i = 40;  }
                }
            }


      }
}
