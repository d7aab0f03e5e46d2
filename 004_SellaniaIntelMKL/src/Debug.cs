using System.IO;

namespace Sellania.IntelMKL
{
    /// <summary>
    /// Class with some utility funtions useful for debugging
    /// </summary>
    public static class Debug
    {
        /// <summary>
        /// Save array data as a binary file
        /// </summary>
        /// <param name="a">array data</param>
        /// <param name="filepath">file path</param>
        public static void SaveAsBinaryFile(double[] a, string filepath)
        {
            // A null array writes an empty file instead of throwing.
            int n1 = a != null ? a.Length : 0;

            // Any existing file is overwritten. Values are written as raw 8-byte doubles with no
            // header, so the length must be supplied again when reading back.
            FileStream stream = File.Create(filepath);
            using (BinaryWriter bw = new BinaryWriter(stream))
            {
                for (int i = 0; i < n1; i++)
                {
                    bw.Write(a[i]);
                }
            }

            // The using block has already disposed the writer and with it the stream; this second
            // close is harmless.
            stream.Close();
        }

        /// <summary>
        /// Read binary file as vector
        /// </summary>
        /// <param name="filepath">file path</param>
        /// <param name="n1">size</param>
        /// <returns></returns>
        public static double[] LoadBinaryFileAsVector(string filepath, int n1)
        {
            // result array
            double[] a = new double[n1];

            FileStream stream = File.Open(filepath, FileMode.Open, FileAccess.Read);
            using (BinaryReader br = new BinaryReader(stream))
            {
                for (int i = 0; i < n1; i++)
                {
                    a[i] = br.ReadDouble();
                }
            }
            stream.Close();
            
            // return result
            return a;
        }

        /// <summary>
        /// Save matrix data as a binary file
        /// </summary>
        /// <param name="a">matrix data</param>
        /// <param name="filepath">file path</param>
        public static void SaveAsBinaryFile(double[,] a, string filepath)
        {
            // A null matrix writes an empty file; GetLength is only called when a is not null.
            int n1 = a != null ? a.GetLength(0) : 0;
            int n2 = a != null ? a.GetLength(1) : 0;

            FileStream stream = File.Create(filepath);
            using (BinaryWriter bw = new BinaryWriter(stream))
            {
                // Row-major order: all of row 0, then row 1. The loaders read back in the same
                // order, so a file only round-trips with the same n1 and n2.
                for (int i = 0; i < n1; i++)
                {
                    for (int j = 0; j < n2; j++)
                    {
                        bw.Write(a[i, j]);
                    }
                }
            }

            stream.Close();
        }

        /// <summary>
        /// Read binary file as matrix
        /// </summary>
        /// <param name="filepath">file path</param>
        /// <param name="n1">row size</param>
        /// <param name="n2">column size</param>
        /// <returns></returns>
        public static double[,] LoadBinaryFileAsMatrix(string filepath, int n1, int n2)
        {
            // result array
            double[,] a = new double[n1, n2];

            FileStream stream = File.Open(filepath, FileMode.Open, FileAccess.Read);
            using (BinaryReader br = new BinaryReader(stream))
            {
                for (int i = 0; i < n1; i++)
                {
                    for (int j = 0; j < n2; j++)
                    {
                        a[i, j] = br.ReadDouble();
                    }
                }
            }
            stream.Close();

            // return result
            return a;
        }

        /// <summary>
        /// Save matrix data as a binary file
        /// </summary>
        /// <param name="a">matrix data</param>
        /// <param name="filepath">file path</param>
        public static void SaveAsBinaryFile(HugeMatrix<double> a, string filepath)
        {
            // Same row-major layout as the double[,] overload, so a file written here can be read
            // by either matrix loader.
            int n1 = a != null ? a.NRows : 0;
            int n2 = a != null ? a.NColumns : 0;

            FileStream stream = File.Create(filepath);
            using (BinaryWriter bw = new BinaryWriter(stream))
            {
                for (int i = 0; i < n1; i++)
                {
                    for (int j = 0; j < n2; j++)
                    {
                        bw.Write(a[i, j]);
                    }
                }
            }

            stream.Close();
        }

        /// <summary>
        /// Read binary file as matrix
        /// </summary>
        /// <param name="filepath">file path</param>
        /// <param name="n1">row size</param>
        /// <param name="n2">column size</param>
        /// <returns></returns>
        public static HugeMatrix<double> LoadBinaryFileAsHugeMatrix(string filepath, int n1, int n2)
        {
            // result array
            HugeMatrix<double> a = new HugeMatrix<double>(n1, n2, false, true);

            FileStream stream = File.Open(filepath, FileMode.Open, FileAccess.Read);
            using (BinaryReader br = new BinaryReader(stream))
            {
                for (int i = 0; i < n1; i++)
                {
                    for (int j = 0; j < n2; j++)
                    {
                        a[i, j] = br.ReadDouble();
                    }
                }
            }
            stream.Close();

            // return result
            return a;
        }
    }
}
