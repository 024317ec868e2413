/*
 * Trains a LightGBM multiclass classifier from a semicolon-separated CSV and draws its quality
 * figures or classification results as text and bars on the window's canvas. train_Algorithem
 * builds one ML.NET pipeline: it fills missing values in each numeric feature column, concatenates
 * them into "Features", turns the "Klasse" label into a key, min-max normalizes the features,
 * trains LightGBM and maps the predicted key back to its original label value. Mode 2 scores that
 * pipeline by 5-fold cross-validation, while any other mode fits it on all rows, saves the model
 * to modelPath and evaluates it on the same rows. barplott redraws the canvas with one bar per
 * class result, and both paths place their text through DrawLabel. Canvas updates in training go
 * through Dispatcher.Invoke, which lets the training run on a thread other than the UI thread,
 * while barplott touches myCanvas directly and so must be called on the UI thread.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Microsoft.ML;

using Microsoft.Data.Analysis;
using Microsoft.ML.Trainers.LightGbm;


namespace Teddy
{
    /// <summary>
    /// Interaction logic for Classification.xaml
    /// </summary>
    public partial class Classification : Window
    {

        /// <summary>
        /// Reads traingDataPath, builds the feature and training pipeline, and then either
        /// cross-validates it (mode == 2) or fits, saves and evaluates it (every other mode value).
        /// Results go to the canvas, and in mode 2 also to the console. The CSV must contain every
        /// column named below plus a "Klasse" label column; if a name is missing, building or
        /// fitting the pipeline throws on schema lookup.
        /// </summary>
        private void train_Algorithem(int mode)
        {

            // ML.NET Kontext initialisieren
            MLContext mlContext = new MLContext();

            // Daten einlesen
            DataFrame trainingData = DataFrame.LoadCsv(traingDataPath, separator: ';');

            // DataFrame implements IDataView, so the loaded frame is handed to ML.NET directly
            // with no copy into a text loader, and the column types are the ones LoadCsv inferred.
            // ReplaceMissingValues and NormalizeMinMax only accept numeric columns, so a feature
            // column read as text makes the pipeline fail.
            IDataView trainingDataView = trainingData;


                //Preprocessing

            // Feature-Engineering
            var pipeline = mlContext.Transforms.ReplaceMissingValues(new[]
            {
            new InputOutputColumnPair(inputColumnName: "AnzPuls",outputColumnName: "AnzPuls"),
            new InputOutputColumnPair(inputColumnName: "ImpPhase0",outputColumnName: "ImpPhase0"),
            new InputOutputColumnPair(inputColumnName: "ImpPhase1",outputColumnName: "ImpPhase1"),
            new InputOutputColumnPair(inputColumnName: "ImpPhase2",outputColumnName: "ImpPhase2"),
            new InputOutputColumnPair(inputColumnName: "ImpPhase3",outputColumnName: "ImpPhase3"),
            new InputOutputColumnPair(inputColumnName: "ImpPhase4",outputColumnName: "ImpPhase4"),
            new InputOutputColumnPair(inputColumnName: "ImpPhase5",outputColumnName: "ImpPhase5"),
            new InputOutputColumnPair(inputColumnName: "ImpPhase6",outputColumnName: "ImpPhase6"),
            new InputOutputColumnPair(inputColumnName: "ImpPhase7",outputColumnName: "ImpPhase7"),
            new InputOutputColumnPair(inputColumnName: "deltaT0",outputColumnName: "deltaT0"),
            new InputOutputColumnPair(inputColumnName: "deltaT1",outputColumnName: "deltaT1"),
            new InputOutputColumnPair(inputColumnName: "deltaT2",outputColumnName: "deltaT2"),
            new InputOutputColumnPair(inputColumnName: "deltaT3",outputColumnName: "deltaT3"),
            new InputOutputColumnPair(inputColumnName: "deltaT4",outputColumnName: "deltaT4"),
            new InputOutputColumnPair(inputColumnName: "deltaT5",outputColumnName: "deltaT5"),
            new InputOutputColumnPair(inputColumnName: "deltaT6",outputColumnName: "deltaT6"),
            new InputOutputColumnPair(inputColumnName: "deltaT7",outputColumnName: "deltaT7"),
            new InputOutputColumnPair(inputColumnName: "ImpPeri0",outputColumnName: "ImpPeri0"),
            new InputOutputColumnPair(inputColumnName: "ImpPeri1",outputColumnName: "ImpPeri1"),
            new InputOutputColumnPair(inputColumnName: "ImpPeri2",outputColumnName: "ImpPeri2"),
            new InputOutputColumnPair(inputColumnName: "ImpPeri3",outputColumnName: "ImpPeri3"),
            new InputOutputColumnPair(inputColumnName: "ImpPeri4",outputColumnName: "ImpPeri4"),
            new InputOutputColumnPair(inputColumnName: "ImpPeri5",outputColumnName: "ImpPeri5"),
            new InputOutputColumnPair(inputColumnName: "ImpPeri6",outputColumnName: "ImpPeri6"),
            new InputOutputColumnPair(inputColumnName: "ImpPeri7",outputColumnName: "ImpPeri7"),
            new InputOutputColumnPair(inputColumnName: "Mittelwert",outputColumnName: "Mittelwert"),
            new InputOutputColumnPair(inputColumnName: "Streuung",outputColumnName: "Streuung"),
            new InputOutputColumnPair(inputColumnName: "Anz_Pos_Half",outputColumnName: "Anz_Pos_Half"),
            new InputOutputColumnPair(inputColumnName: "Anz_Neg_Half",outputColumnName: "Anz_Neg_Half"),
            new InputOutputColumnPair(inputColumnName: "Furier0",outputColumnName: "Furier0"),
            new InputOutputColumnPair(inputColumnName: "Furier1",outputColumnName: "Furier1"),
            new InputOutputColumnPair(inputColumnName: "Furier2",outputColumnName: "Furier2"),
            new InputOutputColumnPair(inputColumnName: "Furier3",outputColumnName: "Furier3"),
            new InputOutputColumnPair(inputColumnName: "Furier4",outputColumnName: "Furier4"),
            new InputOutputColumnPair(inputColumnName: "Furier5",outputColumnName: "Furier5"),
            new InputOutputColumnPair(inputColumnName: "Furier6",outputColumnName: "Furier6"),
            new InputOutputColumnPair(inputColumnName: "Furier7",outputColumnName: "Furier7"),
            new InputOutputColumnPair(inputColumnName: "Furier8",outputColumnName: "Furier8"),
            new InputOutputColumnPair(inputColumnName: "Furier9",outputColumnName: "Furier9"),
            new InputOutputColumnPair(inputColumnName: "Furier10",outputColumnName: "Furier10"),
            new InputOutputColumnPair(inputColumnName: "Furier11",outputColumnName: "Furier11"),
            new InputOutputColumnPair(inputColumnName: "Furier12",outputColumnName: "Furier12"),
            new InputOutputColumnPair(inputColumnName: "Furier13",outputColumnName: "Furier13"),
            new InputOutputColumnPair(inputColumnName: "Furier14",outputColumnName: "Furier14"),
            new InputOutputColumnPair(inputColumnName: "Furier15",outputColumnName: "Furier15"),
            new InputOutputColumnPair(inputColumnName: "Furier16",outputColumnName: "Furier16"),
            new InputOutputColumnPair(inputColumnName: "Furier17",outputColumnName: "Furier17"),
            new InputOutputColumnPair(inputColumnName: "Furier18",outputColumnName: "Furier18"),
            new InputOutputColumnPair(inputColumnName: "Furier19",outputColumnName: "Furier19"),
            new InputOutputColumnPair(inputColumnName: "Furier20",outputColumnName: "Furier20"),
            new InputOutputColumnPair(inputColumnName: "Furier21",outputColumnName: "Furier21"),
            new InputOutputColumnPair(inputColumnName: "Furier22",outputColumnName: "Furier22"),
            new InputOutputColumnPair(inputColumnName: "Furier23",outputColumnName: "Furier23"),
            new InputOutputColumnPair(inputColumnName: "_dU_dPhi0",outputColumnName: "_dU_dPhi0"),
            new InputOutputColumnPair(inputColumnName: "_dU_dPhi1",outputColumnName: "_dU_dPhi1"),
            new InputOutputColumnPair(inputColumnName: "_dU_dPhi2",outputColumnName: "_dU_dPhi2"),
            new InputOutputColumnPair(inputColumnName: "_dU_dPhi3",outputColumnName: "_dU_dPhi3"),
            new InputOutputColumnPair(inputColumnName: "_dU_dPhi4",outputColumnName: "_dU_dPhi4"),
            new InputOutputColumnPair(inputColumnName: "_dU_dPhi5",outputColumnName: "_dU_dPhi5"),
            new InputOutputColumnPair(inputColumnName: "_dU_dPhi6",outputColumnName: "_dU_dPhi6"),
            new InputOutputColumnPair(inputColumnName: "_dU_dPhi7",outputColumnName: "_dU_dPhi7"),
            new InputOutputColumnPair(inputColumnName: "_dU_dPhi8",outputColumnName: "_dU_dPhi8"),
            new InputOutputColumnPair(inputColumnName: "_dU_dPhi9",outputColumnName: "_dU_dPhi9"),
            new InputOutputColumnPair(inputColumnName: "_dU_dPhi10",outputColumnName: "_dU_dPhi10"),
            new InputOutputColumnPair(inputColumnName: "_dU_dPhi11",outputColumnName: "_dU_dPhi11"),
            new InputOutputColumnPair(inputColumnName: "_dU_dPhi12",outputColumnName: "_dU_dPhi12"),
            new InputOutputColumnPair(inputColumnName: "_dU_dPhi13",outputColumnName: "_dU_dPhi13"),
            new InputOutputColumnPair(inputColumnName: "_dU_dPhi14",outputColumnName: "_dU_dPhi14"),
            new InputOutputColumnPair(inputColumnName: "_dU_dPhi15",outputColumnName: "_dU_dPhi15"),
            new InputOutputColumnPair(inputColumnName: "_dU_dPhi16",outputColumnName: "_dU_dPhi16"),
            new InputOutputColumnPair(inputColumnName: "_dU_dPhi17",outputColumnName: "_dU_dPhi17"),
            new InputOutputColumnPair(inputColumnName: "_dU_dPhi18",outputColumnName: "_dU_dPhi18"),
            new InputOutputColumnPair(inputColumnName: "_dU_dPhi19",outputColumnName: "_dU_dPhi19"),
            new InputOutputColumnPair(inputColumnName: "_dU_dPhi20",outputColumnName: "_dU_dPhi20"),
            new InputOutputColumnPair(inputColumnName: "_dU_dPhi21",outputColumnName: "_dU_dPhi21"),
            new InputOutputColumnPair(inputColumnName: "_dU_dPhi22",outputColumnName: "_dU_dPhi22"),
            new InputOutputColumnPair(inputColumnName: "_dU_dPhi23",outputColumnName: "_dU_dPhi23"),
            new InputOutputColumnPair(inputColumnName: "_dU0",outputColumnName: "_dU0"),
            new InputOutputColumnPair(inputColumnName: "_dU1",outputColumnName: "_dU1"),
            new InputOutputColumnPair(inputColumnName: "_dU2",outputColumnName: "_dU2"),
            new InputOutputColumnPair(inputColumnName: "_dU3",outputColumnName: "_dU3"),
            new InputOutputColumnPair(inputColumnName: "_dU4",outputColumnName: "_dU4"),
            new InputOutputColumnPair(inputColumnName: "_dU5",outputColumnName: "_dU5"),
            new InputOutputColumnPair(inputColumnName: "_dU6",outputColumnName: "_dU6"),
            new InputOutputColumnPair(inputColumnName: "_dU7",outputColumnName: "_dU7"),
            new InputOutputColumnPair(inputColumnName: "_dU8",outputColumnName: "_dU8"),
            new InputOutputColumnPair(inputColumnName: "_dU9",outputColumnName: "_dU9"),
            new InputOutputColumnPair(inputColumnName: "_dU10",outputColumnName: "_dU10"),
            new InputOutputColumnPair(inputColumnName: "_dU11",outputColumnName: "_dU11"),
            new InputOutputColumnPair(inputColumnName: "_dU12",outputColumnName: "_dU12"),
            new InputOutputColumnPair(inputColumnName: "_dU13",outputColumnName: "_dU13"),
            new InputOutputColumnPair(inputColumnName: "_dU14",outputColumnName: "_dU14"),
            new InputOutputColumnPair(inputColumnName: "_dU15",outputColumnName: "_dU15"),
            new InputOutputColumnPair(inputColumnName: "_dU16",outputColumnName: "_dU16"),
            new InputOutputColumnPair(inputColumnName: "_dU17",outputColumnName: "_dU17"),
            new InputOutputColumnPair(inputColumnName: "_dU18",outputColumnName: "_dU18"),
            new InputOutputColumnPair(inputColumnName: "_dU19",outputColumnName: "_dU19"),
            new InputOutputColumnPair(inputColumnName: "_dU20",outputColumnName: "_dU20"),
            new InputOutputColumnPair(inputColumnName: "_dU21",outputColumnName: "_dU21"),
            new InputOutputColumnPair(inputColumnName: "_dU22",outputColumnName: "_dU22"),
            new InputOutputColumnPair(inputColumnName: "_dU23",outputColumnName: "_dU23"),

            new InputOutputColumnPair(inputColumnName: "HT0",outputColumnName: "HT0"),
            new InputOutputColumnPair(inputColumnName: "HT1",outputColumnName: "HT1"),
            new InputOutputColumnPair(inputColumnName: "HT2",outputColumnName: "HT2"),
            new InputOutputColumnPair(inputColumnName: "HT3",outputColumnName: "HT3"),
            new InputOutputColumnPair(inputColumnName: "HT4",outputColumnName: "HT4"),
            new InputOutputColumnPair(inputColumnName: "HT5",outputColumnName: "HT5"),
            new InputOutputColumnPair(inputColumnName: "HT6",outputColumnName: "HT6"),
            new InputOutputColumnPair(inputColumnName: "HT7",outputColumnName: "HT7"),
            new InputOutputColumnPair(inputColumnName: "HT8",outputColumnName: "HT8"),
            new InputOutputColumnPair(inputColumnName: "HT9",outputColumnName: "HT9"),
            new InputOutputColumnPair(inputColumnName: "HT10",outputColumnName: "HT10"),
            new InputOutputColumnPair(inputColumnName: "HT11",outputColumnName: "HT11"),
            new InputOutputColumnPair(inputColumnName: "HT12",outputColumnName: "HT12"),
            new InputOutputColumnPair(inputColumnName: "HT13",outputColumnName: "HT13"),
            new InputOutputColumnPair(inputColumnName: "HT14",outputColumnName: "HT14"),
            new InputOutputColumnPair(inputColumnName: "HT15",outputColumnName: "HT15"),

            new InputOutputColumnPair(inputColumnName: "WHT0",outputColumnName: "WHT0"),
            new InputOutputColumnPair(inputColumnName: "WHT1",outputColumnName: "WHT1"),
            new InputOutputColumnPair(inputColumnName: "WHT2",outputColumnName: "WHT2"),
            new InputOutputColumnPair(inputColumnName: "WHT3",outputColumnName: "WHT3"),
            new InputOutputColumnPair(inputColumnName: "WHT4",outputColumnName: "WHT4"),
            new InputOutputColumnPair(inputColumnName: "WHT5",outputColumnName: "WHT5"),
            new InputOutputColumnPair(inputColumnName: "WHT6",outputColumnName: "WHT6"),
            new InputOutputColumnPair(inputColumnName: "WHT7",outputColumnName: "WHT7"),
            new InputOutputColumnPair(inputColumnName: "WHT8",outputColumnName: "WHT8"),
            new InputOutputColumnPair(inputColumnName: "WHT9",outputColumnName: "WHT9"),
            new InputOutputColumnPair(inputColumnName: "WHT10",outputColumnName: "WHT10"),
            new InputOutputColumnPair(inputColumnName: "WHT11",outputColumnName: "WHT11"),
            new InputOutputColumnPair(inputColumnName: "WHT12",outputColumnName: "WHT12"),
            new InputOutputColumnPair(inputColumnName: "WHT13",outputColumnName: "WHT13"),
            new InputOutputColumnPair(inputColumnName: "WHT14",outputColumnName: "WHT14"),
            new InputOutputColumnPair(inputColumnName: "WHT15",outputColumnName: "WHT15")

        })

            .Append(mlContext.Transforms.Concatenate("Features",
                "AnzPuls", "ImpPhase0", "ImpPhase1", "ImpPhase2", "ImpPhase3", "ImpPhase4", "ImpPhase5", "ImpPhase6", "ImpPhase7", "deltaT0", "deltaT1", "deltaT2", "deltaT3", "deltaT4", "deltaT5", "deltaT6", "deltaT7", "ImpPeri0", "ImpPeri1", "ImpPeri2", "ImpPeri3", "ImpPeri4", "ImpPeri5", "ImpPeri6", "ImpPeri7", "Mittelwert", "Streuung", "Anz_Pos_Half", "Anz_Neg_Half", "Furier0", "Furier1", "Furier2", "Furier3", "Furier4", "Furier5", "Furier6", "Furier7", "Furier8", "Furier9", "Furier10", "Furier11", "Furier12", "Furier13", "Furier14", "Furier15", "Furier16", "Furier17", "Furier18", "Furier19", "Furier20", "Furier21", "Furier22", "Furier23", "_dU_dPhi0", "_dU_dPhi1", "_dU_dPhi2", "_dU_dPhi3", "_dU_dPhi4", "_dU_dPhi5", "_dU_dPhi6", "_dU_dPhi7", "_dU_dPhi8", "_dU_dPhi9", "_dU_dPhi10", "_dU_dPhi11", "_dU_dPhi12", "_dU_dPhi13", "_dU_dPhi14", "_dU_dPhi15", "_dU_dPhi16", "_dU_dPhi17", "_dU_dPhi18", "_dU_dPhi19", "_dU_dPhi20", "_dU_dPhi21", "_dU_dPhi22", "_dU_dPhi23", "_dU0", "_dU1", "_dU2", "_dU3", "_dU4", "_dU5", "_dU6", "_dU7", "_dU8", "_dU9", "_dU10", "_dU11", "_dU12", "_dU13", "_dU14", "_dU15", "_dU16", "_dU17", "_dU18", "_dU19", "_dU20", "_dU21", "_dU22", "_dU23", "HT0", "HT1", "HT2", "HT3", "HT4", "HT5", "HT6", "HT7", "HT8", "HT9", "HT10", "HT11", "HT12", "HT13", "HT14", "HT15", "WHT0", "WHT1", "WHT2", "WHT3", "WHT4", "WHT5", "WHT6", "WHT7", "WHT8", "WHT9", "WHT10", "WHT11", "WHT12", "WHT13", "WHT14", "WHT15"))
                .Append(mlContext.Transforms.Conversion.MapValueToKey(outputColumnName: "Klasse", inputColumnName: "Klasse"))
            .Append(mlContext.Transforms.NormalizeMinMax("Features", "Features"));






            // Training
            var trainer = mlContext.MulticlassClassification.Trainers;
            // These hyperparameters are fixed constants and are not searched here. LabelColumnName
            // and FeatureColumnName must match the "Klasse" key column and the "Features" vector
            // made by the pipeline above. A null ExampleWeightColumnName gives every row equal
            // weight. The Booster options set row subsampling, feature subsampling and L1/L2
            // regularization for each boosting round.
            var options = new LightGbmMulticlassTrainer.Options
            {
                NumberOfLeaves = 5843,
                NumberOfIterations = 93,
                MinimumExampleCountPerLeaf = 87,
                LearningRate = 0.570113743230315,
                LabelColumnName = "Klasse",
                FeatureColumnName = "Features",
                ExampleWeightColumnName = null,
                Booster = new GradientBooster.Options() { SubsampleFraction = 0.0528671288379744, FeatureFraction = 0.795596494696454, L1Regularization = 4.03844374033346E-07, L2Regularization = 0.999999776672986 },
                MaximumBinCountPerFeature = 1022
            };


                //Training und predictions
            var trainingPipeline = pipeline.Append(
                   trainer.LightGbm(options))


                .Append(mlContext.Transforms.Conversion.MapKeyToValue("PredictedLabel"));


            // Mode 2 reports held-out performance and writes no model file; only the else branch
            // produces and saves a model.
            if (mode == 2)
            {

                // CrossValidate splits the rows into 5 folds and refits the whole pipeline 5
                // times, each time on 4 folds (80%), then scores the remaining fold (20%). Because
                // the normalizer and missing-value replacer are refit per fold, their statistics
                // come only from that fold's training rows.
                var crossValidationResultsForAll = mlContext.MulticlassClassification.CrossValidate(trainingDataView, trainingPipeline, numberOfFolds: 5, labelColumnName: "Klasse");
                // A lazy projection: each Average call below walks the 5 fold results again, which
                // costs little for 5 items.
                var metrics = crossValidationResultsForAll.Select(x => x.Metrics);

                // Console output is written alongside the canvas display; the canvas values below
                // come from the same metrics.
                Console.WriteLine($"Average Data");
                Console.WriteLine($"MicroAccuracy: {metrics.Average(x => x.MicroAccuracy):0.0000}, " +
                        $"MacroAccuracy: {metrics.Average(x => x.MacroAccuracy):0.0000}");
                // Invoke blocks until the UI thread has drawn the labels. Canvas sizes are read
                // inside the lambda because ActualWidth/ActualHeight belong to a UI element. No
                // Clear happens here, so these labels are added on top of whatever the canvas
                // already shows.
                Dispatcher.Invoke(() =>
                {
                    double w = myCanvas.ActualWidth;
                    double h = myCanvas.ActualHeight;

                    // Layout used by both branches: captions in a column at 0.4 of the width,
                    // values at 0.6, rows stepping down by 0.1 of the height starting at 0.2.
                    DrawLabel(0.4 * w, 0.2 * h, " Crossvalidation :", 24, myCanvas);
                    DrawLabel(0.6 * w, 0.2 * h, " 5 times 80/20%", 24, myCanvas);

                    DrawLabel(0.4 * w, 0.3 * h, " Log-Loss :", 16, myCanvas);
                    // Averaged across the 5 folds and shown with three decimals; for example, fold
                    // losses 0.20, 0.22, 0.24, 0.26 and 0.28 give "0.240".
                    var val = metrics.Average(x => x.LogLoss);
                    DrawLabel(0.6 * w, 0.3 * h, val.ToString("N3"), 16, myCanvas);

                    DrawLabel(0.4 * w, 0.4 * h, " Macro Accuracy :", 16, myCanvas);
                    // Macro accuracy averages each class's accuracy equally, so rare classes count
                    // as much as frequent ones.
                    val = metrics.Average(x => x.MacroAccuracy);
                    DrawLabel(0.6 * w, 0.4 * h, val.ToString("N3"), 16, myCanvas);

                    DrawLabel(0.4 * w, 0.5 * h, " Micro Accuracy :", 24, myCanvas);
                    // Micro accuracy is the share of all rows classified correctly, so it is
                    // dominated by the frequent classes.
                    val = metrics.Average(x => x.MicroAccuracy);
                    DrawLabel(0.6 * w, 0.5 * h, val.ToString("N3"), 24, myCanvas);

                });


            }
            else
            {


                // Fits normalizer, imputer, key mapping and booster on every row of the CSV; no
                // rows are held back.
                var model = trainingPipeline.Fit(trainingDataView);

                ModelHandler model_handler = new ModelHandler();
                // The model is saved before evaluation, so the file at modelPath already exists
                // even if Evaluate or the drawing below throws.
                model_handler.SaveModel(model, modelPath, trainingDataView);

                // Scores the same rows the model was trained on, so these figures measure fit on
                // seen data, unlike the held-out folds of mode 2, and usually come out better.
                var PredictedData = model.Transform(trainingDataView);

                // Evaluate compares the "Klasse" key column with the predicted label and
                // probability scores that the pipeline produced for each row.
                var metrics = mlContext.MulticlassClassification.Evaluate(PredictedData, labelColumnName: "Klasse");

                // Same synchronous UI-thread drawing as in mode 2. Here the first two rows show
                // the save message and modelPath before the metric rows.
                Dispatcher.Invoke(() =>
                {
                    double w = myCanvas.ActualWidth;
                    double h = myCanvas.ActualHeight;

                    DrawLabel(0.1 * w, 0.05 * h, "Traing Data have been succesfully fitted to model ans saved to:", 24, myCanvas);
                    DrawLabel(0.1 * w, 0.1 * h, modelPath, 24, myCanvas);
                    // The text is shown exactly as written; DrawLabel renders it without changes.
                    DrawLabel(0.4 * w, 0.2 * h, " Qualety :", 24, myCanvas);

                    DrawLabel(0.4 * w, 0.3 * h, " Log-Loss :", 24, myCanvas);
                    // Training-set log-loss with three decimals, in the same caption/value column
                    // layout as the cross-validation view.
                    DrawLabel(0.6 * w, 0.3 * h, metrics.LogLoss.ToString("N3"), 24, myCanvas);

                    DrawLabel(0.4 * w, 0.4 * h, " Macro Accuracy :", 24, myCanvas);
                    DrawLabel(0.6 * w, 0.4 * h, metrics.MacroAccuracy.ToString("N3"), 24, myCanvas);

                    DrawLabel(0.4 * w, 0.5 * h, " Micro Accuracy :", 24, myCanvas);
                    DrawLabel(0.6 * w, 0.5 * h, metrics.MicroAccuracy.ToString("N3"), 24, myCanvas);



                });

                


            }



        }
       

        /// <summary>
        /// Clears the canvas and draws one horizontal bar per entry of result, in list order, plus
        /// a title and a footer. The rows share 80% of the canvas height: row k starts at 0.1h +
        /// k·0.8h/Count and its bar is half that band tall. For example, with 4 results each band
        /// is 0.2h and each bar 0.1h, so row 0 spans 0.1h–0.2h and row 1 spans 0.3h–0.4h.
        /// u_relative above 1 adds a voltage line to the title.
        /// </summary>
        private void barplott(List<Class_Result> result, double u_relative)
        {
            double w = myCanvas.ActualWidth;
            double h = myCanvas.ActualHeight;

            // A height of 0 means the canvas has not been laid out yet; the method returns before
            // Clear, so any existing content stays. An empty result list leaves the loop unrun,
            // and result.Count is never used as a divisor.
            if (h == 0) return;
            myCanvas.Children.Clear();
           

            // u_relative is read as a ratio to the inception voltage: 1.25 gives relative = 25 and
            // the text "25 % above PD inception voltage". Values at or below 1 show only the
            // title, which then sits further right at 0.45w.
            if (u_relative > 1)
            {
                DrawLabel(0.2 * w, 0.02 * h, "Classification Result", 24, myCanvas);
                double relative = (u_relative - 1) * 100;

                DrawLabel(0.55 * w, 0.02 * h, " Voltage Level :  " + relative.ToString("N0") + " % above PD inception voltage", 24, myCanvas);
            }
            else
            {
                DrawLabel(0.45 * w, 0.02 * h, "Classification Result", 24, myCanvas);
            }

            int k = 0;
            foreach (Class_Result b in result)
            {

                    // Each bar starts at 0.2w and always extends at least 0.01w, so a Value of 0
                    // still shows a sliver. A Value of 1 ends at 0.91w, and Values above 1 can run
                    // toward or past the right edge.
                    double x1 = w * 0.2, x2 = w * (0.2 + 0.01 + 0.7 * b.Value);
                    double y1 = h * (0.1 + k * (0.8 / result.Count)), y2 = h * (0.1 + k * (0.8 / result.Count) + 0.4 / result.Count);

                // Strictly greater than 0.9 is highlighted green, so exactly 0.9 stays light blue.
                if (b.Value > 0.9)
                {
                    Rectangle(x1, y1, x2, y2, Brushes.LightGreen, myCanvas);
                }
                else
                {

                    Rectangle(x1, y1, x2, y2, Brushes.LightBlue, myCanvas);
                }


                // The text row sits 0.005h below the bar top. The class name goes at the left
                // margin, 0.04w, and the value at 0.5w, over the bar.
                y1 = h * (0.105 + k * (0.8 / result.Count));
                DrawLabel(w * 0.04, y1, b.LabelName, 16, myCanvas);

                // "N2" formats with two decimals and group separators following the current
                // culture, so 0.876 shows as "0.88" under an English culture.
                string digits = b.Value.ToString("N2");
                DrawLabel(w * 0.5, y1, digits, 16, myCanvas);

                k++;

            }
            // The footer sits at 95% of the canvas height, below the 0.1h–0.9h band used by the
            // bars.
            DrawLabel(0.05 * w, 0.95 * h, Data.Name + "  " + Data.Date, 16, myCanvas);


        }

        /// <summary>
        /// Adds a new Label at absolute canvas coordinates (x1, y1). The font size is scaled from
        /// the fields x_width and y_width, not from the canvas passed in. If the width-to-height
        /// ratio is above 2, the size is scaled by y_width/800; otherwise it is scaled by
        /// x_width/1600. For example, x_width 2400 and y_width 800 give a ratio of 3, so the factor
        /// is 800/800 = 1, and x_width 1600 and y_width 1000 take the width branch with a factor of
        /// 1600/1600 = 1.
        /// </summary>
        private void DrawLabel(double x1, double y1, string content, double size, System.Windows.Controls.Canvas myCanvas)
        {
            System.Windows.Controls.Label label = new System.Windows.Controls.Label();
            // Wide windows are scaled by height so the text does not grow taller than the
            // available rows.
            if (x_width / y_width > 2)
            {
                label.FontSize = size * y_width / 800;


            }
            else
            {
                label.FontSize = size * (x_width / 1600);

            }
            label.FontWeight = FontWeights.Regular;
            label.Foreground = Brushes.Black;
            label.Content = content;

            // Every call adds a child and never removes one; only barplott's Clear resets the
            // canvas, so repeated calls keep adding labels.
            myCanvas.Children.Add(label);
            // The Canvas attached properties can be set after the label is added; the order does
            // not change where it appears.
            System.Windows.Controls.Canvas.SetLeft(label, x1);
            System.Windows.Controls.Canvas.SetTop(label, y1);
        }

    }



}
