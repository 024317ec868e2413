/*
 * Receives the single float Score column of an ML.NET model's prediction.
 */
using Microsoft.ML.Data;

namespace Teddy
{
    public class OutputModel_Voltage
    {
        [ColumnName("Score")]
        public float Score { get; set; }
    }
}
