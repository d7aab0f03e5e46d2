using System.Collections.Generic;
using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Interface;

namespace Sellania.Vna.Data
{
    /// <summary>Base interface for VNA data (Z-, Y-, h-, k-,l-, g-, ABCD-, S-, T-, U-, W-Parameters). 
    /// Support all important properties and input/output formats.
    /// </summary>
    public interface IVnaData<T> where T : IRealNumber<T>, new()
    {
        /// <summary>Frequency list.</summary>
        double[] Frequency { get; }

        /// <summary>Port list.</summary>
        VnaPortDescription[] Ports { get; }

        /// <summary>List of VNA parameter names.</summary>
        string[] ParameterNames { get; }

        /// <summary>2D-table of VNA parameters.</summary>
        double[,] DataTable { get; }

        /// <summary>Portreferenzimpedanzen.</summary>
        Complex<T>[] PortZr { get; }

        /// <summary>Get data of VNA parameters.</summary>
        VnaParameterData<T>[] ParameterData { get; set; }

        /// <summary>Returns debug visualizer as windows forms control.</summary>
        /// <returns>Debugger visualizer for VNA data objects.</returns>
        System.Windows.Forms.Control DebugControl();

        /// <summary>2D-table of VNA parameters for file saving and import into Excel (shows frequency).</summary>
        double[,] DataTable2 { get; }

        /// <summary>True if the reflection S-parameters of all ports are available.</summary>
        bool IsSParamData { get; }

        /// <summary>True if the data holds only S-parameters.</summary>
        bool IsOnlySParamData { get; }

        /// <summary>True if the data holds only switch terms.</summary>
        bool IsOnlySwitchTerms { get; }

        /// <summary>is there a matrix of S parameters and switch terms?</summary>
        bool IsSParamDataAndSwitchTerms { get; }

        /// <summary>is there a matrix of S parameters and a reference receiver?</summary>
        bool IsSParamDataAndReferenceReceiver { get; }

        /// <summary>is there a matrix of S parameters, switch terms and reference receivers?</summary>
        bool IsSParamDataReferenceReceiverAndSwitchTerms { get; }

        /// <summary>
        /// returns true if S-parameters, reference receiver and power sensor values are available.
        /// </summary>
        bool IsSParamDataReferenceReceiverAndPowerSensor { get; }
    }
}
