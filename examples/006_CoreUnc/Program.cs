using System;
using System.IO;
using System.Xml.Serialization;
using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Unc;

// An input that draws at random from repeated readings: prints its XML form, draws seeded by its
// id, the ids of two more inputs counted up from it with the registry's handles of all three, and
// two CODATA 2018 constants as plain numbers.
// Usage: mono CoreUncExample.exe
class Program
{
    static void Main()
    {
        var readings = new double[] { 10.02, 9.98, 10.01, 10.03, 9.97 };
        var input = new InputDistribution
        {
            Id = new InputId("length"),
            Description = "Length\tRepeated readings",
            Distribution = new RandomChoicesFromSamples(new InputId("readings"), readings)
        };
        var text = new StringWriter();
        new XmlSerializer(typeof(Input)).Serialize(text, input);
        Console.WriteLine(text);

        Console.WriteLine("mean {0:F4}, std {1:F4}", input.Distribution.Mean, input.Distribution.Std);
        Console.WriteLine("draws: " + string.Join(" ", input.Distribution.GenerateRandomNumbers(8, input.Id.ToUInt32Array())));

        InputId id = input.Id;
        var inputs = new InputDistribution[3];
        for (int i = 0; i < 3; i++)
            inputs[i] = new InputDistribution { Id = id++, Distribution = new NormalDistribution(0, 1) };
        int[] handles = DependsOn<InputDistribution>.GetInternalIds(inputs);
        for (int i = 0; i < 3; i++)
            Console.WriteLine("input {0}: internal id {1}", inputs[i].Id, handles[i]);

        Number me = Const2018<Number>.me, mu0 = Const2018<Number>.mu0;
        Console.WriteLine("electron mass {0} kg, magnetic constant {1} N/A^2", me, mu0);
    }
}
