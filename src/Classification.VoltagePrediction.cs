/*
 * Turns the per-stage pulse statistics held in te_muster into flat ML.NET feature records,
 * predicts a voltage for a named failure type from a stored model, and steps through the class
 * labels of a classifier for voltage training. Predict_Voltage first maps the failure name to a
 * model file with translateNameToModel. It then loads that model, fills an InputModel_Voltage from
 * stage 0 through copyFeatures_Voltage, and returns the predicted score. train_Algorithem_Voltage
 * loads the classifier at modelPath, reads its class labels, and uses the shared counter
 * NextTrainingClass to choose which class is handed to the two-argument overload next. When that
 * counter reaches the label count, it closes the window.
 */
using Microsoft.ML;
using Microsoft.ML.Data;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;

namespace Teddy
{
    /// <summary>
    /// Interaction logic for Classification.xaml
    /// </summary>
    /// 

    public partial class Classification : Window
    {

        /// <summary>
        /// Fills every feature of f from row stufe of te_muster. The pulse histograms (phase, time
        /// gap, period) and the half-wave pulse counts are divided by that stage's pulse count, so
        /// they become fractions of all pulses. For example, 50 of 200 pulses in ImpPhase bin 0
        /// gives 0.25. The coefficient blocks (Fourier, dU/dPhi, dU, HT, WHT) are only narrowed to
        /// float, not scaled. stufe must be a valid first index into each te_muster array, or the
        /// array access throws.
        /// </summary>
        private void copyFeatures(InputModel f, int stufe)
        {


            // The absolute pulse count is replaced by the constant 1 because the counts below are
            // already divided by it.
            f.AnzPuls = 1;
            // normPulses is a float, so each division below is floating point. A stage with zero
            // pulses gives NaN or Infinity rather than an exception.
            float normPulses = te_muster.AnzPuls[stufe];


            // Eight phase bins, each taken as the share of this stage's pulses that fell into that
            // bin.
            f.ImpPhase0 = te_muster.ImpPhase[stufe,0] / normPulses;
            f.ImpPhase1 = te_muster.ImpPhase[stufe, 1] / normPulses;
            f.ImpPhase2 = te_muster.ImpPhase[stufe, 2] / normPulses;
            f.ImpPhase3 = te_muster.ImpPhase[stufe, 3] / normPulses;
            f.ImpPhase4 = te_muster.ImpPhase[stufe, 4] / normPulses;
            f.ImpPhase5 = te_muster.ImpPhase[stufe, 5] / normPulses;
            f.ImpPhase6 = te_muster.ImpPhase[stufe, 6] / normPulses;
            f.ImpPhase7 = te_muster.ImpPhase[stufe, 7] / normPulses;


            // Eight time-gap bins, normalised by the same pulse count as the phase bins.
            f.DeltaT0 = te_muster.deltaT[stufe, 0] / normPulses;
            f.DeltaT1 = te_muster.deltaT[stufe, 1] / normPulses;
            f.DeltaT2 = te_muster.deltaT[stufe, 2] / normPulses;
            f.DeltaT3 = te_muster.deltaT[stufe, 3] / normPulses;
            f.DeltaT4 = te_muster.deltaT[stufe, 4] / normPulses;
            f.DeltaT5 = te_muster.deltaT[stufe, 5] / normPulses;
            f.DeltaT6 = te_muster.deltaT[stufe, 6] / normPulses;
            f.DeltaT7 = te_muster.deltaT[stufe, 7] / normPulses;


            // Eight period bins, normalised in the same way.
            f.ImpPeri0 = te_muster.ImpPeri[stufe, 0] / normPulses;
            f.ImpPeri1 = te_muster.ImpPeri[stufe, 1] / normPulses;
            f.ImpPeri2 = te_muster.ImpPeri[stufe, 2] / normPulses;
            f.ImpPeri3 = te_muster.ImpPeri[stufe, 3] / normPulses;
            f.ImpPeri4 = te_muster.ImpPeri[stufe, 4] / normPulses;
            f.ImpPeri5 = te_muster.ImpPeri[stufe, 5] / normPulses;
            f.ImpPeri6 = te_muster.ImpPeri[stufe, 6] / normPulses;
            f.ImpPeri7 = te_muster.ImpPeri[stufe, 7] / normPulses;


            // The mean is fixed at 1 because the spread below is expressed relative to it.
            f.Mittelwert = 1;
            // The spread is divided by the mean, so it becomes a relative value. For example, a
            // spread of 3 and a mean of 12 gives 0.25. The float cast keeps the division from
            // being integer division, and a mean of 0 yields Infinity or NaN.
            f.Streuung = (float)te_muster.Streuung[stufe] / te_muster.Mittelwert[stufe];


            // Pulses in the positive and negative half-waves, each as a fraction of all pulses in
            // the stage.
            f.Anz_Pos_Half = te_muster.PD_pulses_pos_half[stufe] / normPulses;
            f.Anz_Neg_Half = te_muster.PD_pulses_neg_half[stufe] / normPulses;


            // Twenty-four Fourier coefficients are copied unscaled and only narrowed to float.
            f.Furier0 = (float)te_muster.koeff_fur[stufe, 0];
            f.Furier1 = (float)te_muster.koeff_fur[stufe, 1];
            f.Furier2 = (float)te_muster.koeff_fur[stufe, 2];
            f.Furier3 = (float)te_muster.koeff_fur[stufe, 3];
            f.Furier4 = (float)te_muster.koeff_fur[stufe, 4];
            f.Furier5 = (float)te_muster.koeff_fur[stufe, 5];
            f.Furier6 = (float)te_muster.koeff_fur[stufe, 6];
            f.Furier7 = (float)te_muster.koeff_fur[stufe, 7];
            f.Furier8 = (float)te_muster.koeff_fur[stufe, 8];
            f.Furier9 = (float)te_muster.koeff_fur[stufe, 9];
            f.Furier10 = (float)te_muster.koeff_fur[stufe, 10];
            f.Furier11 = (float)te_muster.koeff_fur[stufe, 11];
            f.Furier12 = (float)te_muster.koeff_fur[stufe, 12];
            f.Furier13 = (float)te_muster.koeff_fur[stufe, 13];
            f.Furier14 = (float)te_muster.koeff_fur[stufe, 14];
            f.Furier15 = (float)te_muster.koeff_fur[stufe, 15];
            f.Furier16 = (float)te_muster.koeff_fur[stufe, 16];
            f.Furier17 = (float)te_muster.koeff_fur[stufe, 17];
            f.Furier18 = (float)te_muster.koeff_fur[stufe, 18];
            f.Furier19 = (float)te_muster.koeff_fur[stufe, 19];
            f.Furier20 = (float)te_muster.koeff_fur[stufe, 20];
            f.Furier21 = (float)te_muster.koeff_fur[stufe, 21];
            f.Furier22 = (float)te_muster.koeff_fur[stufe, 22];
            f.Furier23 = (float)te_muster.koeff_fur[stufe, 23];


            // Twenty-four dU/dPhi coefficients are copied unscaled.
            f.__dU_dPhi0 = (float)te_muster.koeff_dU_dPhi[stufe, 0];
            f.__dU_dPhi1 = (float)te_muster.koeff_dU_dPhi[stufe, 1];
            f.__dU_dPhi2 = (float)te_muster.koeff_dU_dPhi[stufe, 2];
            f.__dU_dPhi3 = (float)te_muster.koeff_dU_dPhi[stufe, 3];
            f.__dU_dPhi4 = (float)te_muster.koeff_dU_dPhi[stufe, 4];
            f.__dU_dPhi5 = (float)te_muster.koeff_dU_dPhi[stufe, 5];
            f.__dU_dPhi6 = (float)te_muster.koeff_dU_dPhi[stufe, 6];
            f.__dU_dPhi7 = (float)te_muster.koeff_dU_dPhi[stufe, 7];
            f.__dU_dPhi8 = (float)te_muster.koeff_dU_dPhi[stufe, 8];
            f.__dU_dPhi9 = (float)te_muster.koeff_dU_dPhi[stufe, 9];
            f.__dU_dPhi10 = (float)te_muster.koeff_dU_dPhi[stufe, 10];
            f.__dU_dPhi11 = (float)te_muster.koeff_dU_dPhi[stufe, 11];
            f.__dU_dPhi12 = (float)te_muster.koeff_dU_dPhi[stufe, 12];
            f.__dU_dPhi13 = (float)te_muster.koeff_dU_dPhi[stufe, 13];
            f.__dU_dPhi14 = (float)te_muster.koeff_dU_dPhi[stufe, 14];
            f.__dU_dPhi15 = (float)te_muster.koeff_dU_dPhi[stufe, 15];
            f.__dU_dPhi16 = (float)te_muster.koeff_dU_dPhi[stufe, 16];
            f.__dU_dPhi17 = (float)te_muster.koeff_dU_dPhi[stufe, 17];
            f.__dU_dPhi18 = (float)te_muster.koeff_dU_dPhi[stufe, 18];
            f.__dU_dPhi19 = (float)te_muster.koeff_dU_dPhi[stufe, 19];
            f.__dU_dPhi20 = (float)te_muster.koeff_dU_dPhi[stufe, 20];
            f.__dU_dPhi21 = (float)te_muster.koeff_dU_dPhi[stufe, 21];
            f.__dU_dPhi22 = (float)te_muster.koeff_dU_dPhi[stufe, 22];
            f.__dU_dPhi23 = (float)te_muster.koeff_dU_dPhi[stufe, 23];


            // Twenty-four dU coefficients are copied unscaled.
            f.__dU0 = (float)te_muster.koeff_dU[stufe, 0];
            f.__dU1 = (float)te_muster.koeff_dU[stufe, 1];
            f.__dU2 = (float)te_muster.koeff_dU[stufe, 2];
            f.__dU3 = (float)te_muster.koeff_dU[stufe, 3];
            f.__dU4 = (float)te_muster.koeff_dU[stufe, 4];
            f.__dU5 = (float)te_muster.koeff_dU[stufe, 5];
            f.__dU6 = (float)te_muster.koeff_dU[stufe, 6];
            f.__dU7 = (float)te_muster.koeff_dU[stufe, 7];
            f.__dU8 = (float)te_muster.koeff_dU[stufe, 8];
            f.__dU9 = (float)te_muster.koeff_dU[stufe, 9];
            f.__dU10 = (float)te_muster.koeff_dU[stufe, 10];
            f.__dU11 = (float)te_muster.koeff_dU[stufe, 11];
            f.__dU12 = (float)te_muster.koeff_dU[stufe, 12];
            f.__dU13 = (float)te_muster.koeff_dU[stufe, 13];
            f.__dU14 = (float)te_muster.koeff_dU[stufe, 14];
            f.__dU15 = (float)te_muster.koeff_dU[stufe, 15];
            f.__dU16 = (float)te_muster.koeff_dU[stufe, 16];
            f.__dU17 = (float)te_muster.koeff_dU[stufe, 17];
            f.__dU18 = (float)te_muster.koeff_dU[stufe, 18];
            f.__dU19 = (float)te_muster.koeff_dU[stufe, 19];
            f.__dU20 = (float)te_muster.koeff_dU[stufe, 20];
            f.__dU21 = (float)te_muster.koeff_dU[stufe, 21];
            f.__dU22 = (float)te_muster.koeff_dU[stufe, 22];
            f.__dU23 = (float)te_muster.koeff_dU[stufe, 23];




            // Sixteen HT and sixteen WHT coefficients are copied here. copyFeatures_Voltage sets
            // these same fields to zero instead.
            f.HT0 = (float)te_muster.koeff_ht[stufe, 0];
            f.HT1 = (float)te_muster.koeff_ht[stufe, 1];
            f.HT2 = (float)te_muster.koeff_ht[stufe, 2];
            f.HT3 = (float)te_muster.koeff_ht[stufe, 3];
            f.HT4 = (float)te_muster.koeff_ht[stufe, 4];
            f.HT5 = (float)te_muster.koeff_ht[stufe, 5];
            f.HT6 = (float)te_muster.koeff_ht[stufe, 6];
            f.HT7 = (float)te_muster.koeff_ht[stufe, 7];
            f.HT8 = (float)te_muster.koeff_ht[stufe, 8];
            f.HT9 = (float)te_muster.koeff_ht[stufe, 9];
            f.HT10 = (float)te_muster.koeff_ht[stufe, 10];
            f.HT11 = (float)te_muster.koeff_ht[stufe, 11];
            f.HT12 = (float)te_muster.koeff_ht[stufe, 12];
            f.HT13 = (float)te_muster.koeff_ht[stufe, 13];
            f.HT14 = (float)te_muster.koeff_ht[stufe, 14];
            f.HT15 = (float)te_muster.koeff_ht[stufe, 15];


            f.WHT0 = (float)te_muster.koeff_wht[stufe, 0];
            f.WHT1 = (float)te_muster.koeff_wht[stufe, 1];
            f.WHT2 = (float)te_muster.koeff_wht[stufe, 2];
            f.WHT3 = (float)te_muster.koeff_wht[stufe, 3];
            f.WHT4 = (float)te_muster.koeff_wht[stufe, 4];
            f.WHT5 = (float)te_muster.koeff_wht[stufe, 5];
            f.WHT6 = (float)te_muster.koeff_wht[stufe, 6];
            f.WHT7 = (float)te_muster.koeff_wht[stufe, 7];
            f.WHT8 = (float)te_muster.koeff_wht[stufe, 8];
            f.WHT9 = (float)te_muster.koeff_wht[stufe, 9];
            f.WHT10 = (float)te_muster.koeff_wht[stufe, 10];
            f.WHT11 = (float)te_muster.koeff_wht[stufe, 11];
            f.WHT12 = (float)te_muster.koeff_wht[stufe, 12];
            f.WHT13 = (float)te_muster.koeff_wht[stufe, 13];
            f.WHT14 = (float)te_muster.koeff_wht[stufe, 14];
            f.WHT15 = (float)te_muster.koeff_wht[stufe, 15];
        }

        /// <summary>
        /// Builds the input for the voltage models. It repeats copyFeatures with two differences:
        /// the stage is always 0, and all HT and WHT features are forced to 0. Any change to the
        /// normalisation in copyFeatures must be repeated here to keep both feature layouts in
        /// step.
        /// </summary>
        private void copyFeatures_Voltage(InputModel_Voltage f)
        {
            // Only the first stage of te_muster is ever used for voltage prediction.
            int stufe = 0;



            f.AnzPuls = 1;
            float normPulses = te_muster.AnzPuls[stufe];


            f.ImpPhase0 = te_muster.ImpPhase[stufe, 0] / normPulses;
            f.ImpPhase1 = te_muster.ImpPhase[stufe, 1] / normPulses;
            f.ImpPhase2 = te_muster.ImpPhase[stufe, 2] / normPulses;
            f.ImpPhase3 = te_muster.ImpPhase[stufe, 3] / normPulses;
            f.ImpPhase4 = te_muster.ImpPhase[stufe, 4] / normPulses;
            f.ImpPhase5 = te_muster.ImpPhase[stufe, 5] / normPulses;
            f.ImpPhase6 = te_muster.ImpPhase[stufe, 6] / normPulses;
            f.ImpPhase7 = te_muster.ImpPhase[stufe, 7] / normPulses;


            f.DeltaT0 = te_muster.deltaT[stufe, 0] / normPulses;
            f.DeltaT1 = te_muster.deltaT[stufe, 1] / normPulses;
            f.DeltaT2 = te_muster.deltaT[stufe, 2] / normPulses;
            f.DeltaT3 = te_muster.deltaT[stufe, 3] / normPulses;
            f.DeltaT4 = te_muster.deltaT[stufe, 4] / normPulses;
            f.DeltaT5 = te_muster.deltaT[stufe, 5] / normPulses;
            f.DeltaT6 = te_muster.deltaT[stufe, 6] / normPulses;
            f.DeltaT7 = te_muster.deltaT[stufe, 7] / normPulses;


            f.ImpPeri0 = te_muster.ImpPeri[stufe, 0] / normPulses;
            f.ImpPeri1 = te_muster.ImpPeri[stufe, 1] / normPulses;
            f.ImpPeri2 = te_muster.ImpPeri[stufe, 2] / normPulses;
            f.ImpPeri3 = te_muster.ImpPeri[stufe, 3] / normPulses;
            f.ImpPeri4 = te_muster.ImpPeri[stufe, 4] / normPulses;
            f.ImpPeri5 = te_muster.ImpPeri[stufe, 5] / normPulses;
            f.ImpPeri6 = te_muster.ImpPeri[stufe, 6] / normPulses;
            f.ImpPeri7 = te_muster.ImpPeri[stufe, 7] / normPulses;


            f.Mittelwert = 1;
            f.Streuung = (float)te_muster.Streuung[stufe] / te_muster.Mittelwert[stufe];


            f.Anz_Pos_Half = te_muster.PD_pulses_pos_half[stufe] / normPulses;
            f.Anz_Neg_Half = te_muster.PD_pulses_neg_half[stufe] / normPulses;


            f.Furier0 = (float)te_muster.koeff_fur[stufe, 0];
            f.Furier1 = (float)te_muster.koeff_fur[stufe, 1];
            f.Furier2 = (float)te_muster.koeff_fur[stufe, 2];
            f.Furier3 = (float)te_muster.koeff_fur[stufe, 3];
            f.Furier4 = (float)te_muster.koeff_fur[stufe, 4];
            f.Furier5 = (float)te_muster.koeff_fur[stufe, 5];
            f.Furier6 = (float)te_muster.koeff_fur[stufe, 6];
            f.Furier7 = (float)te_muster.koeff_fur[stufe, 7];
            f.Furier8 = (float)te_muster.koeff_fur[stufe, 8];
            f.Furier9 = (float)te_muster.koeff_fur[stufe, 9];
            f.Furier10 = (float)te_muster.koeff_fur[stufe, 10];
            f.Furier11 = (float)te_muster.koeff_fur[stufe, 11];
            f.Furier12 = (float)te_muster.koeff_fur[stufe, 12];
            f.Furier13 = (float)te_muster.koeff_fur[stufe, 13];
            f.Furier14 = (float)te_muster.koeff_fur[stufe, 14];
            f.Furier15 = (float)te_muster.koeff_fur[stufe, 15];
            f.Furier16 = (float)te_muster.koeff_fur[stufe, 16];
            f.Furier17 = (float)te_muster.koeff_fur[stufe, 17];
            f.Furier18 = (float)te_muster.koeff_fur[stufe, 18];
            f.Furier19 = (float)te_muster.koeff_fur[stufe, 19];
            f.Furier20 = (float)te_muster.koeff_fur[stufe, 20];
            f.Furier21 = (float)te_muster.koeff_fur[stufe, 21];
            f.Furier22 = (float)te_muster.koeff_fur[stufe, 22];
            f.Furier23 = (float)te_muster.koeff_fur[stufe, 23];


            f.__dU_dPhi0 = (float)te_muster.koeff_dU_dPhi[stufe, 0];
            f.__dU_dPhi1 = (float)te_muster.koeff_dU_dPhi[stufe, 1];
            f.__dU_dPhi2 = (float)te_muster.koeff_dU_dPhi[stufe, 2];
            f.__dU_dPhi3 = (float)te_muster.koeff_dU_dPhi[stufe, 3];
            f.__dU_dPhi4 = (float)te_muster.koeff_dU_dPhi[stufe, 4];
            f.__dU_dPhi5 = (float)te_muster.koeff_dU_dPhi[stufe, 5];
            f.__dU_dPhi6 = (float)te_muster.koeff_dU_dPhi[stufe, 6];
            f.__dU_dPhi7 = (float)te_muster.koeff_dU_dPhi[stufe, 7];
            f.__dU_dPhi8 = (float)te_muster.koeff_dU_dPhi[stufe, 8];
            f.__dU_dPhi9 = (float)te_muster.koeff_dU_dPhi[stufe, 9];
            f.__dU_dPhi10 = (float)te_muster.koeff_dU_dPhi[stufe, 10];
            f.__dU_dPhi11 = (float)te_muster.koeff_dU_dPhi[stufe, 11];
            f.__dU_dPhi12 = (float)te_muster.koeff_dU_dPhi[stufe, 12];
            f.__dU_dPhi13 = (float)te_muster.koeff_dU_dPhi[stufe, 13];
            f.__dU_dPhi14 = (float)te_muster.koeff_dU_dPhi[stufe, 14];
            f.__dU_dPhi15 = (float)te_muster.koeff_dU_dPhi[stufe, 15];
            f.__dU_dPhi16 = (float)te_muster.koeff_dU_dPhi[stufe, 16];
            f.__dU_dPhi17 = (float)te_muster.koeff_dU_dPhi[stufe, 17];
            f.__dU_dPhi18 = (float)te_muster.koeff_dU_dPhi[stufe, 18];
            f.__dU_dPhi19 = (float)te_muster.koeff_dU_dPhi[stufe, 19];
            f.__dU_dPhi20 = (float)te_muster.koeff_dU_dPhi[stufe, 20];
            f.__dU_dPhi21 = (float)te_muster.koeff_dU_dPhi[stufe, 21];
            f.__dU_dPhi22 = (float)te_muster.koeff_dU_dPhi[stufe, 22];
            f.__dU_dPhi23 = (float)te_muster.koeff_dU_dPhi[stufe, 23];


            f.__dU0 = (float)te_muster.koeff_dU[stufe, 0];
            f.__dU1 = (float)te_muster.koeff_dU[stufe, 1];
            f.__dU2 = (float)te_muster.koeff_dU[stufe, 2];
            f.__dU3 = (float)te_muster.koeff_dU[stufe, 3];
            f.__dU4 = (float)te_muster.koeff_dU[stufe, 4];
            f.__dU5 = (float)te_muster.koeff_dU[stufe, 5];
            f.__dU6 = (float)te_muster.koeff_dU[stufe, 6];
            f.__dU7 = (float)te_muster.koeff_dU[stufe, 7];
            f.__dU8 = (float)te_muster.koeff_dU[stufe, 8];
            f.__dU9 = (float)te_muster.koeff_dU[stufe, 9];
            f.__dU10 = (float)te_muster.koeff_dU[stufe, 10];
            f.__dU11 = (float)te_muster.koeff_dU[stufe, 11];
            f.__dU12 = (float)te_muster.koeff_dU[stufe, 12];
            f.__dU13 = (float)te_muster.koeff_dU[stufe, 13];
            f.__dU14 = (float)te_muster.koeff_dU[stufe, 14];
            f.__dU15 = (float)te_muster.koeff_dU[stufe, 15];
            f.__dU16 = (float)te_muster.koeff_dU[stufe, 16];
            f.__dU17 = (float)te_muster.koeff_dU[stufe, 17];
            f.__dU18 = (float)te_muster.koeff_dU[stufe, 18];
            f.__dU19 = (float)te_muster.koeff_dU[stufe, 19];
            f.__dU20 = (float)te_muster.koeff_dU[stufe, 20];
            f.__dU21 = (float)te_muster.koeff_dU[stufe, 21];
            f.__dU22 = (float)te_muster.koeff_dU[stufe, 22];
            f.__dU23 = (float)te_muster.koeff_dU[stufe, 23];




            // The HT and WHT features are zeroed instead of copied, so a voltage model always sees
            // 0 in these 32 inputs.
            f.HT0 = 0;
            f.HT1 = 0;
            f.HT2 = 0;
            f.HT3 = 0;
            f.HT4 = 0;
            f.HT5 = 0;
            f.HT6 = 0;
            f.HT7 = 0;
            f.HT8 = 0;
            f.HT9 = 0;
            f.HT10 = 0;
            f.HT11 = 0;
            f.HT12 = 0;
            f.HT13 = 0;
            f.HT14 = 0;
            f.HT15 = 0;


            f.WHT0 = 0;
            f.WHT1 = 0;
            f.WHT2 = 0;
            f.WHT3 = 0;
            f.WHT4 = 0;
            f.WHT5 = 0;
            f.WHT6 = 0;
            f.WHT7 = 0;
            f.WHT8 = 0;
            f.WHT9 = 0;
            f.WHT10 = 0;
            f.WHT11 = 0;
            f.WHT12 = 0;
            f.WHT13 = 0;
            f.WHT14 = 0;
            f.WHT15 = 0;
        }

        /// <summary>
        /// Zeroes the 32 HT and WHT features of an InputModel and leaves every other field
        /// untouched. After copyFeatures, this gives those fields the same zero values that
        /// copyFeatures_Voltage writes.
        /// </summary>
        private void Set_HT_WHT_null(InputModel f)
        {
            f.HT0 = 0;
            f.HT1 = 0;
            f.HT2 = 0;
            f.HT3 = 0;
            f.HT4 = 0;
            f.HT5 = 0;
            f.HT6 = 0;
            f.HT7 = 0;
            f.HT8 = 0;
            f.HT9 = 0;
            f.HT10 = 0;
            f.HT11 = 0;
            f.HT12 = 0;
            f.HT13 = 0;
            f.HT14 = 0;
            f.HT15 = 0;


            f.WHT0 = 0;
            f.WHT1 = 0;
            f.WHT2 = 0;
            f.WHT3 = 0;
            f.WHT4 = 0;
            f.WHT5 = 0;
            f.WHT6 = 0;
            f.WHT7 = 0;
            f.WHT8 = 0;
            f.WHT9 = 0;
            f.WHT10 = 0;
            f.WHT11 = 0;
            f.WHT12 = 0;
            f.WHT13 = 0;
            f.WHT14 = 0;
            f.WHT15 = 0;
        }





        #region Predict Voltage

        /// <summary>
        /// Returns the predicted voltage score for one failure type, or -1 without loading anything
        /// when the name has no model (see translateNameToModel). Each call creates a new
        /// MLContext, reloads the model from disk, and builds a new prediction engine, so nothing
        /// is cached between calls.
        /// </summary>
        public double Predict_Voltage(string Failure_Type)
        {
            string rpath;

            
            // translateNameToModel also handles the user message for unknown names, so this method
            // just stops here.
            if ( -1 == translateNameToModel( out rpath, Failure_Type))
            {
                return -1;
            }


            // von data to memory:
            var mlContext = new MLContext();

            DataViewSchema modelSchema;


            ModelHandler handler = new ModelHandler();

            // rpath is an absolute path under the application's Data folder. modelSchema is
            // received but not used afterwards.
            ITransformer trainedModel = handler.LoadModel(rpath, out modelSchema);


            // The using declaration disposes the prediction engine when the method returns.
            using var predEngine = mlContext.Model.CreatePredictionEngine<InputModel_Voltage, OutputModel_Voltage>(trainedModel);


            InputModel_Voltage feature = new InputModel_Voltage();

            // Fills the feature record from stage 0 of te_muster, with the HT and WHT features
            // zeroed.
            copyFeatures_Voltage(feature);


            OutputModel_Voltage result = predEngine.Predict(feature);
            
            
            // The console trace uses the N2 format, which shows two decimals with the current
            // culture's separators. The returned value itself is not rounded.
            Console.Write("    Predicted:    ");
            Console.Write(result.Score.ToString("N2"));


            return result.Score;
        }

        /// <summary>
        /// Maps a failure-type display name to the full path of its voltage model and returns 1. On
        /// failure it returns -1 and sets ModelName to an empty string. Matching uses exact,
        /// case-sensitive string equality, so a name that differs only in spacing or case falls
        /// into the unknown branch. For example, "Floating Electrode" becomes
        /// &lt;BaseDirectory&gt;\Data\Floating Electrode.zip.
        /// </summary>
        private int translateNameToModel(out string ModelName, string Failure_Type)
        {
            // "Noise" has no voltage model and is rejected without showing any message to the
            // user.
            if (Failure_Type == "Noise")
            {
                ModelName = "";
                return -1;
            }

            // Several file names differ from their display names: "Protrusion at High Voltage"
            // maps to "Protrusion high voltage.zip", and "Moving Particle on Paint" maps to
            // "Particle on Paint.zip".
            if (Failure_Type == "Protrusion at High Voltage")
            {
                ModelName = "Protrusion high voltage.zip";
            }
            else if (Failure_Type == "Protrusion at Earth")
            {
                ModelName = "Protrusion Earth.zip";
            }
            else if (Failure_Type == "Moving Particle on Paint")
            {
                ModelName = "Particle on Paint.zip";
            }
            else if (Failure_Type == "Floating Electrode")
            {
                ModelName = "Floating Electrode.zip";
            }
            else if (Failure_Type == "Void in Insulation")
            {
                ModelName = "Void in Insulation.zip";
            }
            else if (Failure_Type == "Moving Particle on Aluminium")
            {
                ModelName = "Particle on Aluminium.zip";
            }
            else if (Failure_Type == "Particle on Insulator")
            {
                ModelName = "Particle on Insulator.zip";
            }
            else
            {
                // Any name not listed above shows a message box that includes the name, then
                // returns -1. This branch therefore blocks until the user closes the box.
                MessageBox.Show(" Fehlertype nicht erkant bei der Voltage Prediction: " + Failure_Type);
                ModelName = "";
                return -1;
            }


            // The path is resolved against the application's base directory, not the current
            // working directory, so the result does not depend on where the process was started.
            string currentDirectory = AppDomain.CurrentDomain.BaseDirectory;

            ModelName = Path.Combine(currentDirectory, "Data", ModelName);

            return 1;
        }




        /// <summary>
        /// Takes one step through the classes of the classifier at modelPath. It finds the label
        /// whose index equals NextTrainingClass and passes it, with mode, to the two-argument
        /// overload. Labels named "Noise" are skipped by advancing the counter. When the counter
        /// has reached the number of labels, the window closes.
        /// </summary>
        private void train_Algorithem_Voltage(int mode)
        {

            // Dispatcher.Invoke runs the update synchronously on the window's UI thread, which
            // lets this method be called from another thread.
            Dispatcher.Invoke(() =>
            {
                Trainnext.Visibility = Visibility.Visible ;
            });


            var mlContext = new MLContext();


            ModelHandler handler = new ModelHandler();

            // modelPath is a field of the class, so this step always reads the same classifier.
            ITransformer trainedModel = handler.LoadModel(modelPath, out DataViewSchema modelSchema);

            // The engine is used only to read the output schema and is never used to predict.
            var predEngine = mlContext.Model.CreatePredictionEngine<InputModel, ResultModel>(trainedModel);


            List<string> classLabels = new List<string>();


            // Looks up the output column "Klasse". If it is missing, classLabels stays empty and
            // no class is trained.
            var classTypeColumn = predEngine.OutputSchema.GetColumnOrNull("Klasse");


            if (classTypeColumn.HasValue)
            {
                var slotNames = new VBuffer<ReadOnlyMemory<char>>();

                // Reads the key values of the label column, which gives the class names in key
                // order. Positions in classLabels are the indices that NextTrainingClass counts
                // through.
                classTypeColumn.Value.GetKeyValues(ref slotNames);

                foreach (var classLabel in slotNames.DenseValues())
                {
                    classLabels.Add(classLabel.ToString());
                }
            }


            // i tracks each label's position so it can be compared with NextTrainingClass.
            int i = 0;
           

            foreach (string actClass in classLabels)
            {
                // The comparison reads NextTrainingClass again on every pass. After a "Noise"
                // increment, the next label therefore matches within the same loop. For example,
                // with labels [A, Noise, B] and a counter of 1, Noise is skipped, the counter
                // becomes 2, and B is trained in the same call.
                if (i == NextTrainingClass)
                {
                    // The same "Noise" name that translateNameToModel rejects is skipped here.
                    if (actClass != "Noise")
                        train_Algorithem_Voltage(actClass, mode);
                    else
                    {
                        // Skipping only advances the counter; nothing is trained for this label.
                        NextTrainingClass++;
                    }
                }

                i++;
            }
            
            // This also holds when Noise is the last label and its skip brings the counter up to
            // the count. It holds at once when there are no labels and the counter is 0.
            if (NextTrainingClass == classLabels.Count)
            {
                Dispatcher.Invoke(() =>
                {
                    // Close is marshalled to the UI thread in the same way as the visibility
                    // change above.
                    this.Close();
                });
            }
        }

        #endregion
    }

}
