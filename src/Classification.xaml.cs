using Microsoft.ML;
using Microsoft.ML.Data;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;

namespace Teddy
{
    /// <summary>
    /// Interaktionslogik für Classification.xaml
    /// </summary>
    public partial class Classification : Window
    {
        public string modelPath; // Ort des abgespeicherten Models auf dem Rechner
        public string traingDataPath;
        double x_width = 0;
        double y_width = 0;
        private int NextTrainingClass = 0;
        int Modus = 0;
        private bool Training_gestartet = false;

        private PD_Data Data;
        const int anz = 6;
        public static PD_Features te_muster;

        /// <summary>
        /// The model and training-data paths are resolved under the Data folder next to the
        /// executable.
        /// </summary>
        public Classification(PD_Data Dat, int Mode) // Mode = 1: Klassifizieren, 2/4: Training Spannung, 3/5: Training Klassifikator
        {
            InitializeComponent();
            LoadingProgressBar.Visibility = Visibility.Visible;
            Modus = Mode;
            Data = Dat;
            string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
            modelPath = Path.Combine(baseDirectory, "Data", modelFile);
            traingDataPath = Path.Combine(baseDirectory, "Data", traingDataFile);
        }

        /// <summary>
        /// Runs on every resize, so the classification is carried out again each time the window
        /// size changes; a training mode starts once, on the first size change. Training runs
        /// through Task.Run to keep the UI thread responsive, and the progress bar is hidden only
        /// after the await returns.
        /// </summary>
        private async void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            x_width = myCanvas.ActualWidth;
            y_width = myCanvas.ActualHeight;
            if (Modus != 1 && Training_gestartet) return;
            Training_gestartet = true;
            Trainnext.IsEnabled = false;

            switch (Modus)
            {
                case 1:
                    Klassifizieren();
                    break;
                case 2:                                                                     // welche trainings Mode
                    await System.Threading.Tasks.Task.Run(() => train_Algorithem_Voltage(1));    // Training auf anderer thread
                    break;
                case 3:                                                                    // welche trainings Mode
                    await System.Threading.Tasks.Task.Run(() => train_Algorithem(1));   // Training auf anderer thread
                    break;
                case 4:
                    await System.Threading.Tasks.Task.Run(() => train_Algorithem_Voltage(2));    // Training auf anderer thread
                    break;
                case 5:                                                                    // welche trainings Mode
                    await System.Threading.Tasks.Task.Run(() => train_Algorithem(2));   // Training auf anderer thread
                    break;
                default:
                    break;
            }
            LoadingProgressBar.Visibility = Visibility.Hidden;
            Trainnext.IsEnabled = true;
        }

        // ########################################################################################################
        #region Codebereich Klassifizieren
        // #########################################################################################################
        private void Klassifizieren()
        {
            if (Data.Min_Voltage < 1) Data.Min_Voltage = 1;     // nicht Null sein

            // A spread above 30% of the minimum voltage selects extract_Features(1), otherwise 0.
            // Example: Min 10, Max 14 gives 0.4, so 1; Max 12 gives 0.2, so 0. Min_Voltage was
            // clamped to at least 1 above, so the division is never by zero.
            if (((Data.Max_Voltage - Data.Min_Voltage) / Data.Min_Voltage) > 0.3)
                extract_Features(1);
            else
                extract_Features(0);

            // Without at least one step, scores_stufen would have no columns and the average below
            // would divide by zero.
            if ((te_muster.sp_stufen_ein + te_muster.sp_stufen_aus) < 1)
            {
                MessageBox.Show(" Problems in Feature extraction sp_stufen_ein + sp_stufen_aus < 1 ");
                return;
            }


            MLContext mlContext = new MLContext();
            ModelHandler model_Handler = new ModelHandler();

            var trainedModel = model_Handler.LoadModel(modelPath, out var modelInputSchema); // loade model
            using var predictionEngine = mlContext.Model.CreatePredictionEngine<InputModel, ResultModel>(trainedModel); // PreditionEngine

            // Liste woher ich die Labelname habe
            List<string> labelNames = new List<string>();
            // Score positions follow the key order of the "Klasse" column, so labelNames index i
            // matches prediction.Score[i]. If the column is missing, labelNames stays empty and no
            // scores are collected.
            var labelColumn = predictionEngine.OutputSchema.GetColumnOrNull("Klasse");


            // Diese Zeile liest die key values für die Output Labels aus
            if (labelColumn.HasValue)
            {
                VBuffer<ReadOnlyMemory<char>> keys = default;
                labelColumn.Value.GetKeyValues(ref keys);

                foreach (var key in keys.DenseValues())
                {
                    labelNames.Add(key.ToString());
                }
            }

            // Create a "blank" input that can be copied from for each time-slice
            var blankInput = new InputModel();
            // Stays -1 unless structur_type is 0. Otherwise it holds the voltage from the last
            // slice only, not an average.
            double predicted_voltg = -1;

            // Score for each slice and each class
            double[,] scores_stufen = new double[labelNames.Count, te_muster.sp_stufen_ein + te_muster.sp_stufen_aus]; 

            for (int slice = 0; slice < te_muster.sp_stufen_ein + te_muster.sp_stufen_aus; slice++)
            {
                // Features extrahiert
                int index = 0; // i - te Predection 
                if (slice < te_muster.sp_stufen_ein)
                    index = slice;
                else
                {
                    // Slices after the sp_stufen_ein "ein" steps read features from index 15
                    // onward, so the "aus" steps start at a fixed offset of 15. Example:
                    // sp_stufen_ein = 4, slice 5 gives index 15 + 5 - 4 = 16.
                    index = 15 + slice - te_muster.sp_stufen_ein;      // einser ( = 15) ausser amplitude dir stufen
                }
                // blankInput is reused for every slice, so copyFeatures and Set_HT_WHT_null must
                // run before each Predict to overwrite the previous slice's values.
                copyFeatures(blankInput, index);  // Put the features of this slice into an InputModel
                Set_HT_WHT_null(blankInput);

                // Do prediction
                var prediction = predictionEngine.Predict(blankInput);

                Console.Write("    Predicted:    ");
                Console.Write(prediction.PredictedLabel);
                Console.Write(" Score:    ");
                if (te_muster.structur_type == 0)  // Voltage
                    predicted_voltg = Predict_Voltage(prediction.PredictedLabel);


                for (int i = 0; i < labelNames.Count; i++)
                {
                    scores_stufen[i, slice] = prediction.Score[i];
                    Console.Write(labelNames[i]);
                    Console.Write(" :     ");
                    Console.Write(scores_stufen[i, slice]);
                    Console.Write("  xxxx  ");
                }
                Console.WriteLine("  xxxx  ");
            }

            // Durchschnitt  bilden von der Gesamt Anzahl
            // Array to calculate the final score
            double[] final_scores = new double[labelNames.Count];

            // Array to store the final results
            List<Class_Result> BalkenDiagram_Daten = new List<Class_Result>();

            // Each slice's score is divided by the step count, so final_scores[i] is the mean
            // score of class i over all steps. Example: scores 0.8 and 0.4 over 2 steps give 0.6.
            int div = te_muster.sp_stufen_ein + te_muster.sp_stufen_aus;      // anzahl der feature mit welchen man muss ein predict berechnen
            for (int i = 0; i < labelNames.Count; i++)
            {
                for (int slice = 0; slice < div; slice++)
                {
                    final_scores[i] += scores_stufen[i, slice] / div;
                }

                Class_Result BalkenDiagram_Punkt = new Class_Result();

                BalkenDiagram_Punkt.Value = final_scores[i];
                BalkenDiagram_Punkt.LabelName = labelNames[i];

                BalkenDiagram_Daten.Add(BalkenDiagram_Punkt);
            }

            // Sort this list descending to see the top class
            BalkenDiagram_Daten.Sort((x, y) => y.Value.CompareTo(x.Value));

            barplott(BalkenDiagram_Daten, predicted_voltg);
        }
        #endregion
    }
}
