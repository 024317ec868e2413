using Microsoft.ML.Data;

namespace Teddy
{
    public class ResultModel
    {
        /// <summary>
        /// ColumnName ties each property to the model output column with that name.
        /// </summary>
        [ColumnName("PredictedLabel")]
        public string PredictedLabel { get; set; }

        [ColumnName("Score")] // Dies bezieht sich auf die Wahrscheinlichkeiten für jede Klasse
        public float[] Score { get; set; }
    }
}
