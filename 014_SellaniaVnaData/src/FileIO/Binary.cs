/*
 * Saves and loads S-parameter and VNA data in a binary form that the data objects write and read
 * themselves through IBinary. Each save goes through BinarySerialize, and the number type decides
 * whether the output is gzip-compressed. The path overloads create the file and can then set its
 * creation time, or run the save on a task. Each load wraps the stream in GZip.DecompressStream
 * and hands it to BinaryDeserialize, which tries the requested type, then the Number form with a
 * conversion, then the .NET BinaryFormatter, resetting the stream between attempts; both serialize
 * and deserialize close the stream they are given.
 */
using System;
using System.IO;

using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;

using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Misc;
using Sellania.UncLib.Core.Interface;
using Sellania.UncLib.LinProp;

namespace Sellania.Vna.Data.FileIO
{
    public static class Binary
    {
        // ***************************************************
        // load / save spar data
        public static void SaveSParamData<T>(Stream fs, SParamData<T> data, bool removeSmallUncInfluences = false) where T : IRealNumber<T>, new()
        {
            // only for UncNumber
            int v = typeof(T) == typeof(UncNumber) ? BinaryVersion : 1;

            // With BinaryVersion at 2, a T of UncNumber gives v = 2 and the data is written
            // uncompressed; any other T gives v = 1 and goes through GZip.CompressStream.
            if (v == 1)
            {
                BinarySerialize(GZip.CompressStream(fs), data, removeSmallUncInfluences);
            }
            else
            {
                BinarySerialize(fs, data, removeSmallUncInfluences);
            }
        }

        public static void SaveSParamData<T>(string fp, SParamData<T> data, bool removeSmallUncInfluences = false) where T : IRealNumber<T>, new()
        {
            // The stream from File.Create needs no using block here, because BinarySerialize
            // closes it.
            SaveSParamData(File.Create(fp), data, removeSmallUncInfluences);
        }

        public static void SaveSParamData<T>(string fp, SParamData<T> data, DateTime creationTime, bool removeSmallUncInfluences = false) where T : IRealNumber<T>, new()
        {
            SaveSParamData(fp, data, removeSmallUncInfluences);
            // This runs only after the save has returned and the file has been closed.
            File.SetCreationTime(fp, creationTime);
        }

        public static System.Threading.Tasks.Task AsyncSaveSParamData<T>(string fp, SParamData<T> data, DateTime creationTime, bool removeSmallUncInfluences = false) where T : IRealNumber<T>, new()
        {
            // The task is created and then started on the current task scheduler. An exception
            // from the save is held in the returned task instead of being thrown to the caller.
            var task = new System.Threading.Tasks.Task(() => SaveSParamData(fp, data, creationTime, removeSmallUncInfluences));
            task.Start();
            return task;
        }

        public static SParamData<T> LoadSParamData<T>(Stream fs) where T : IRealNumber<T>, new()
        {
            // SParamData<Number> is the fallback type, and Convert.ToSParamData<T> turns it into T
            // when the direct read of SParamData<T> fails.
            return BinaryDeserialize<SParamData<T>, SParamData<Number>>(GZip.DecompressStream(fs), Convert.ToSParamData<T>);
        }


        // ***************************************************
        // load / save vna data
        public static void SaveVnaData<T>(Stream fs, VnaData<T> data, bool removeSmallUncInfluences = false) where T : IRealNumber<T>, new()
        {
            // only for UncNumber
            int v = typeof(T) == typeof(UncNumber) ? BinaryVersion : 1;

            // The compression choice is the same as for S-parameter data: compressed unless T is
            // UncNumber and BinaryVersion is not 1.
            if (v == 1)
            {
                BinarySerialize(GZip.CompressStream(fs), data, removeSmallUncInfluences);
            }
            else
            {
                BinarySerialize(fs, data, removeSmallUncInfluences);
            }
        }

        public static void SaveVnaData<T>(string fp, VnaData<T> data, bool removeSmallUncInfluences = false) where T : IRealNumber<T>, new()
        {
            SaveVnaData(File.Create(fp), data, removeSmallUncInfluences);
        }

        public static void SaveVnaData<T>(string fp, VnaData<T> data, DateTime creationTime, bool removeSmallUncInfluences = false) where T : IRealNumber<T>, new()
        {
            SaveVnaData(fp, data, removeSmallUncInfluences);
            File.SetCreationTime(fp, creationTime);
        }

        public static System.Threading.Tasks.Task AsyncSaveVnaData<T>(string fp, VnaData<T> data, DateTime creationTime, bool removeSmallUncInfluences = false) where T : IRealNumber<T>, new()
        {
            var task = new System.Threading.Tasks.Task(() => SaveVnaData(fp, data, creationTime, removeSmallUncInfluences));
            task.Start();
            return task;
        }

        public static VnaData<T> LoadVnaData<T>(Stream fs) where T : IRealNumber<T>, new()
        {
            // VnaData<Number> is the fallback form, and Convert.ToVnaData<T> converts it.
            return BinaryDeserialize<VnaData<T>, VnaData<Number>>(GZip.DecompressStream(fs), Convert.ToVnaData<T>);
        }


        // ***************************************************
        // methods for load and save...
        public delegate T1 ConvertHandler<T1, T2>(T2 x);

        /// <summary>
        /// This is a public mutable field, and the save methods read it on every call; setting it
        /// to 1 makes UncNumber saves compressed too.
        /// </summary>
        public static int BinaryVersion = 2;
        public static int MixedModeBinaryVersion = 3;

        public static void BinarySerialize<T>(Stream fs, T a, bool removeSmallUncInfluences = false) where T : IBinary
        {
            using (var bw = new BinaryWriter(fs))
            {
                a.BinaryWriteDataTo(bw, removeSmallUncInfluences);
            }
            // This closes fs even if the caller wants it kept open.
            fs.Close();
        }

        public static T BinaryDeserialize<T>(Stream fs) where T : IBinary, new()
        {
            try
            {
                // try binary...
                var br = new BinaryReader(fs);
                // T needs a parameterless constructor because the object is created empty and then
                // filled from the reader.
                var t = new T();
                t.BinarySetDataFrom(br);
                
                return t;
            }
            catch
            {
                // reset ...
                fs = GZip.ResetDecompressStream(fs);

                // try deserialize...
                var bf = new BinaryFormatter();
                bf.AssemblyFormat = FormatterAssemblyStyle.Simple;
                // The binder limits which types the formatter may create from the stream.
                bf.Binder = new SimpleDeserializationBinder();

                // The cast throws if the stream held a type other than T.
                return (T)bf.Deserialize(fs);
            }
            finally
            {
                // This closes whichever stream fs refers to last, including one returned by a
                // reset.
                fs.Close();
            }
        }

        public static T1 BinaryDeserialize<T1, T2>(Stream fs, ConvertHandler<T1, T2> c) where T1 : IBinary, new()
                                                                                        where T2 : IBinary, new()
        {
            try
            {
                // try binary...
                var br = new BinaryReader(fs);
                var t1 = new T1();
                t1.BinarySetDataFrom(br);
                return t1;
            }
            catch (Exception ex)
            {
                // reset ...
                try
                {
                    // The reset is needed because the failed first read has already consumed part
                    // of the stream.
                    fs = GZip.ResetDecompressStream(fs);

                    // try binary...
                    var br = new BinaryReader(fs);
                    var t2 = new T2();
                    t2.BinarySetDataFrom(br);

                    // c converts the fallback T2 object into the requested T1.
                    return c(t2);
                }
                catch
                {
                    // reset ...
                    try
                    {
                        fs = GZip.ResetDecompressStream(fs);

                        // try deserialize...
                        var bf = new BinaryFormatter();
                        bf.AssemblyFormat = FormatterAssemblyStyle.Simple;
                        bf.Binder = new SimpleDeserializationBinder();

                        object obj = bf.Deserialize(fs);
                        // The older serialized form is accepted as either type, and a T2 result is
                        // converted the same way as the second attempt.
                        if (obj is T1)
                        {
                            return (T1)obj;
                        }
                        else if (obj is T2)
                        {
                            return c((T2)obj);
                        }
                        else
                        {
                            throw new Exception("Unknown data format");
                        }
                    }
                    catch
                    {
                        // When all three attempts fail, the caller sees the exception from the
                        // first, direct read, not a later one.
                        throw ex;
                    }
                }
            }
            finally
            {
                fs.Close();
            }
        }
    }


    /// <summary>
    /// Binds only the data types that serialize themselves in the binary format (IBinary), so a
    /// file of the older serialized form makes no object of any other type.
    /// </summary>
    public class SimpleDeserializationBinder : Sellania.UncLib.Core.Misc.SimpleDeserializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type t = base.BindToType(assemblyName, typeName);
            // A type the base binder cannot resolve, or one that does not implement IBinary, stops
            // deserialization with a SerializationException.
            if (t == null || !typeof(IBinary).IsAssignableFrom(t))
            {
                throw new System.Runtime.Serialization.SerializationException("Unknown data format: " + typeName);
            }
            return t;
        }
    }
}
