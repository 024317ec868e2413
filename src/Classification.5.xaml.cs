using Microsoft.ML;
using Microsoft.ML.Transforms;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;


namespace Teddy
{
    /// <summary>
    /// Interaktionslogik für Classification.xaml
    /// </summary>
    public partial class Classification : Window
    {
        public static string modelFile = "myTrainedModel.zip";
        public static string traingDataFile = "Alle Merkmale 8 Klassen Normalized.csv";
        /// <summary>
        /// Each handler owns its own MLContext, and Save stores the training data schema together
        /// with the model so Load can return that schema.
        /// </summary>
        public class ModelHandler
        {
            private readonly MLContext mlContext;

            public ModelHandler()
            {
                mlContext = new MLContext();
            }

            public void SaveModel(ITransformer model, string modelPath, IDataView trainingData)
            {
                mlContext.Model.Save(model, trainingData.Schema, modelPath);
                Console.WriteLine($" Model saved to: {modelPath}");
            }

            public ITransformer LoadModel(string modelPath, out DataViewSchema schema)
            {
                var loadedModel = mlContext.Model.Load(modelPath, out schema);
                Console.WriteLine($" Model loaded from: {modelPath}");
                return loadedModel;
            }
        }
        public Classification()
        {
            InitializeComponent();
            var comparisonResult = Comparit.TestClassificationModelComparisons(1000);
            // Sorts in descending order of the mean of Accuracy and MacroAccuracy, so index 0
            // holds the best-scoring model; an empty result list makes the [0] access throw.
            comparisonResult.Sort((x, y) => ((y.metrics .Accuracy+y.metrics .MacroAccuracy)/2-(x.metrics .Accuracy +x.metrics .MacroAccuracy)/2) .CompareTo(0));
            string ModelName=comparisonResult[0].modelName;
            string Failure_Type = comparisonResult[0].failureType;

            // Only the top-ranked model name and failure type go on to regression
            // cross-validation.
            var result =Comparit.MeasureRegressionModelCrossValidation(MLContext, 10000, ModelName, Failure_Type);

            var metrics = result.Select(x => x.Metrics);
            myCanvas.Children.Clear();
            // Inside the constructor the canvas has not been laid out yet, so these sizes can
            // still be zero and every label would then sit at the origin.
            double w = myCanvas.ActualWidth;
            double h = myCanvas.ActualHeight;
            DrawLabel(0.1 * w, 0.1 * h, ModelName, 24, myCanvas);
            DrawLabel(0.1 * w, 0.2 * h, Failure_Type, 24, myCanvas);
            DrawLabel(0.4 * w, 0.2 * h, " Crossvalidation :", 24, myCanvas);
            DrawLabel(0.6 * w, 0.2 * h, " 5 times 80/20%", 24, myCanvas);
            DrawLabel(0.4 * w, 0.3 * h, $" RSquared) :", 16, myCanvas);
            // The figures shown are averages over all cross-validation folds, not the result of
            // any single fold.
            double Temp = (metrics.Average(x => x.RSquared));
            DrawLabel(0.6 * w, 0.3 * h, Temp.ToString("N3"), 16, myCanvas);
            DrawLabel(0.4 * w, 0.4 * h, " MeanSquaredError :", 16, myCanvas);
            Temp = (metrics.Average(x => x.MeanSquaredError));
            DrawLabel(0.6 * w, 0.4 * h, Temp.ToString("N3"), 16, myCanvas);
            DrawLabel(0.4 * w, 0.5 * h, " MeanAbsoluteError :", 24, myCanvas);
            Temp = (metrics.Average(x => x.MeanAbsoluteError));
            DrawLabel(0.6 * w, 0.5 * h, Temp.ToString("N3"), 24, myCanvas);
        }

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        private void Trainnext_Click(object sender, RoutedEventArgs e)
        {
            var comparisonResult = Comparit.TestClassificationModelComparisons(1000);
            // Uses the same ranking as the constructor, so this button trains the same winner as
            // long as the comparison returns the same order.
            comparisonResult.Sort((x, y) => ((y.metrics.Accuracy + y.metrics.MacroAccuracy) / 2 - (x.metrics.Accuracy + x.metrics.MacroAccuracy) / 2).CompareTo(0));
            string ModelName = comparisonResult[0].modelName;
            string Failure_Type = comparisonResult[0].failureType;
            // Runs a single training pass rather than cross-validation, so the metrics below come
            // from one result only.
            var result = Comparit.BuildAndTrainRegressionModel(MLContext, 10000, ModelName, Failure_Type);
            double w = myCanvas.ActualWidth;
            double h = myCanvas.ActualHeight;
            var metrics = result.Metrics;
            myCanvas.Children.Clear();
            DrawLabel(0.1 * w, 0.05 * h, "Traing Data have been succesfully fitted to model ans saved to:", 24, myCanvas);
            DrawLabel(0.1 * w, 0.1 * h, ModelName, 24, myCanvas);
            DrawLabel(0.1 * w, 0.2 * h, Failure_Type, 24, myCanvas);
            DrawLabel(0.4 * w, 0.3 * h, " Qualety :", 24, myCanvas);
            DrawLabel(0.4 * w, 0.4 * h, " RSquared :", 16, myCanvas);
            double Temp = (metrics.RSquared);
            DrawLabel(0.6 * w, 0.4 * h, Temp.ToString("N3"), 16, myCanvas);
            DrawLabel(0.4 * w, 0.5 * h, " MeanSquaredError :", 16, myCanvas);
            Temp = (metrics.MeanSquaredError);
            DrawLabel(0.6 * w, 0.5 * h, Temp.ToString("N3"), 16, myCanvas);
            DrawLabel(0.4 * w, 0.6 * h, " MeanAbsoluteError :", 24, myCanvas);
            Temp = (metrics.MeanAbsoluteError);
            DrawLabel(0.6 * w, 0.6 * h, Temp.ToString("N3"), 24, myCanvas);
        }
    }
}
