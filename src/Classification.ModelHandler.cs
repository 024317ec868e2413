/*
 * Saves and restores ML.NET trained models. ModelHandler owns one MLContext and uses it either to
 * write a transformer to a path along with a schema, or to read a transformer back and return its
 * stored schema. The two static fields on the window hold default file names.
 */
using Microsoft.ML;
using System;
using System.Linq;
using System.Windows;


namespace Teddy
{
    /// <summary>
    /// Interaktionslogik für Classification.xaml
    /// </summary>
    public partial class Classification : Window
    {
        public static string modelFile = "myTrainedModel.zip";
        public static string traingDataFile = "Alle Merkmale 8 Klassen Normalized.csv";
        public class ModelHandler
        {
            private readonly MLContext mlContext;

            public ModelHandler()
            {
                mlContext = new MLContext();
            }

            public void SaveModel(ITransformer model, string modelPath, IDataView trainingData)
            {
                // The schema stored here is the one LoadModel later returns through its out
                // parameter.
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
    }
}
