using System;
using System.Collections.Generic;
using Sellania.GuiControls;
using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Interface;

namespace Sellania.Vna.Data.Gui
    {
    public partial class GuiVnaCovariance<T>
        {
        /// <summary>
        /// Shows the covariance of the selected part (<see cref="Format"/>) of the data: with
        /// "All" frequencies, of the selected parameter at every frequency point; with one
        /// frequency point, of every parameter at that point. Without data or a selection the
        /// view is cleared.
        /// </summary>
        private void UpdateData()
            {
            int f = cFreq.SelectedIndex;
            int p = cParameter.SelectedIndex;
            if (data == null || data.ParameterData == null || data.Frequency == null || f < 0 || p < 0 || (int)Format < 0)
                {
                guiCovarianceViewer1.ClearData();
                return;
                } //if

            var names = new List<string>();
            var values = new List<T>();
            if (f == 0)
                {
                // all frequency points of one parameter
                for (int i = 0; i < data.Frequency.Length; i++)
                    {
                    names.Add(AdvFormatter.Double2String(data.Frequency[i], "ee3") + " Hz");
                    values.Add(Part(data.ParameterData[p].Data[i]));
                    } //for
                }
            else
                {
                // all parameters at one frequency point; index 0 of cFreq is "All"
                for (int i = 0; i < data.ParameterData.Length; i++)
                    {
                    names.Add(data.ParameterNames[i]);
                    values.Add(Part(data.ParameterData[i].Data[f - 1]));
                    } //for
                } //if
            guiCovarianceViewer1.ShowCovariance(names.ToArray(), UncHelper.GetCovariance(values.ToArray(), new ushort[0]));
            } //UpdateData

        /// <summary>
        /// The part of <paramref name="c"/> that <see cref="Format"/> selects (phase in rad).
        /// </summary>
        private T Part(Complex<T> c)
            {
            switch (Format)
                {
                case VnaDataCovarianceFormat.Real:
                    return c.Real();
                case VnaDataCovarianceFormat.Imag:
                    return c.Imag();
                case VnaDataCovarianceFormat.Phase:
                    return c.Angle();
                default:
                    return c.Abs();
                } //switch
            } //Part
        } //class GuiVnaCovariance
    } //namespace Sellania.Vna.Data.Gui
