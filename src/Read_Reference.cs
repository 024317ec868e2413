/*
 * Fills preallocated arrays from a BinaryReader in index order, reading four bytes per element, so
 * each array must be at least as long as the given counts.
 */
using System.IO;

namespace Teddy
{
    public class Read_Reference
    {

        /// <summary>
        /// Reads in row-major order, so the second index varies fastest.
        /// </summary>
        static void read_2darray_from_file(ref BinaryReader br, ref float[,] a, int index1, int index2)
        {
            for (var i = 0; i < index1; i++)
                for (var j = 0; j < index2; j++)
                    a[i, j] = br.ReadSingle();
        }

        static private void read_array_from_file(ref BinaryReader br, ref float[] a, int index1)
        {
            for (int k = 0; k < index1; k++)
                a[k] = br.ReadSingle();
        }
        static void read_intarray_from_file(ref BinaryReader br, ref uint[] a, int index1)
        {
            for (var i = 0; i < index1; i++)
                a[i] = br.ReadUInt32();
        }
    }
}
