using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Sellania.Vna.Data
{
    /// <summary>
    /// Helper class for specifying the parameters measured by the device under test or the power sensor.
    /// </summary>
    public class VnaParameter : IVnaParameter, IEquatable<VnaParameter>
    {
        #region properties

        /// <summary>Receiver measuring the current quantity.</summary>
        public VnaReceiverType NumRcv { get; set; }
        /// <summary>Port of the receive quantity.</summary>
        public VnaPortDescription NumPort { get; set; }
        /// <summary>Receiver used to normalize the current quantity.</summary>
        public VnaReceiverType DenRcv { get; set; }
        /// <summary>Port of the normalizing quantity.</summary>
        public VnaPortDescription DenPort { get; set; }
        /// <summary>Port which is excited to perform the current measurement.</summary>
        public VnaPortDescription SrcPort { get; set; }

        /// <summary>Name of the vna measurement</summary>
        public string Name
        {
            get
            {
                // S-parameters print as "Si,j"; everything else prints as numerator, optional
                // "/denominator", then "_p" and the source port, for example "b2/a1_p1".
                string parameter = "";

                if (IsSParameter)
                    // Si,j
                    parameter += "S" + NumPort + "," + DenPort;
                else
                {
                    // Rcv_n or m/n_pq
                    if (NumRcv != VnaReceiverType.None)
                        parameter += NumRcv + "" + NumPort;

                    // Rcv_n or m/n_pq
                    else
                        parameter += "1";

                    // denominator
                    if (DenRcv != VnaReceiverType.None)
                        parameter += "/" + DenRcv + "" + DenPort;


                    // _pn
                    parameter += "_p" + SrcPort;
                }
                return parameter;
            }
        }

        #endregion



        #region operations

        /// <summary>Returns true if the current measurement is a scattering parameter (NumRcv==VnaReceiverType.b and DenRcv==VnaReceiverType.a and DenPort==SrcPort).</summary>
        public bool IsSParameter
        {
            get
            {
                // DenPort must equal SrcPort; b2/a1 taken while port 2 drives is therefore not an
                // S-parameter.
                return NumRcv == VnaReceiverType.b && DenRcv == VnaReceiverType.a && DenPort == SrcPort;
            }
        }

        /// <summary>Returns true if the quantity is a ratio (NumRcv!=VnaReceiverType.None && DenRcv!=VnaReceiverType.None)</summary>
        public bool IsRatio
        {
            get
            {
                return NumRcv != VnaReceiverType.None && DenRcv != VnaReceiverType.None;
            }
        }

        /// <summary>Returns true if the ratio is a reflection measurement.</summary>
        public bool IsReflectionSParameter
        {
            get
            {
                return IsSParameter && NumPort == DenPort;
            }
        }

        /// <summary>Returns true if the ratio is a transmission measurement.</summary>
        public bool IsTransmissionSParameter
        {
            get
            {
                return IsSParameter && NumPort != DenPort;
            }
        }

        /// <summary>Returns true if the current measurement is a switch term measurement (NumRcv==VnaReceiverType.a and DenRcv==VnaReceiverType.b and NumPort==DenPort and NumPort!=SrcPort).</summary>
        public bool IsSwitchTerm
        {
            get
            {
                // A switch term is a/b measured at a single port that is not the source, so it is
                // never an S-parameter.
                return NumRcv == VnaReceiverType.a && DenRcv == VnaReceiverType.b && NumPort == DenPort && NumPort != SrcPort;
            }
        }

        /// <summary>Returns true if the measurement is a single receiver measurement
        /// (DenRcv==None and NumRcv!=None) or (NumRcv==None and DenRcv!=None)</summary>
        public bool IsSingleReceiver
        {
            get
            {
                // Receiver sets DenRcv to None, and an inverse receiver has NumRcv None.
                return (NumRcv != VnaReceiverType.None && DenRcv == VnaReceiverType.None) || (NumRcv == VnaReceiverType.None && DenRcv != VnaReceiverType.None);
            }
        }

        /// <summary>Returns true if the parameter is a single receiver or a transmission s-parameter.</summary>
        public bool IsSingleReceiverOrTransmissionSParameter
        {
            get
            {
                return (IsSingleReceiver || IsTransmissionSParameter);
            }
        }

        #endregion


        /// <summary>Returns an s-parameter</summary>
        /// <param name="rcv_port">port of the parameter</param>
        /// <param name="src_port">source port of the parameter</param>
        public static VnaParameter SParameter(VnaPortDescription rcv_port, VnaPortDescription src_port)
        {
            return new VnaParameter { NumRcv = VnaReceiverType.b, NumPort = rcv_port, DenRcv = VnaReceiverType.a, DenPort = src_port, SrcPort = src_port };
        }

        /// <summary>Returns a switch term</summary>
        /// <param name="rcv_port">port of the parameter</param>
        /// <param name="src_port">source port of the parameter</param>
        public static VnaParameter SwitchTerm(VnaPortDescription rcv_port, VnaPortDescription src_port)
        {
            return new VnaParameter { NumRcv = VnaReceiverType.a, NumPort = rcv_port, DenRcv = VnaReceiverType.b, DenPort = rcv_port, SrcPort = src_port };
        }


        /// <summary>Returns a ratio measurion</summary>
        /// <param name="num_rcv">numerator receiver type</param>
        /// <param name="num_port">numerator port</param>
        /// <param name="den_rcv">denominator receiver type</param>
        /// <param name="den_port">denominator port</param>
        /// <param name="src_port">source port </param>
        public static VnaParameter Ratio(VnaReceiverType num_rcv, VnaPortDescription num_port, VnaReceiverType den_rcv, VnaPortDescription den_port, VnaPortDescription src_port)
        {
            return new VnaParameter { NumRcv = num_rcv, NumPort = num_port, DenRcv = den_rcv, DenPort = den_port, SrcPort = src_port };
        }

        /// <summary>Returns a receiver</summary>
        /// <param name="rcv_type">receiver type</param>
        /// <param name="rcv_port">receiver port</param>
        /// <param name="src_port">source port</param>
        public static VnaParameter Receiver(VnaReceiverType rcv_type, VnaPortDescription rcv_port, VnaPortDescription src_port)
        {
            // The denominator is fixed so that Equals and the ratio checks see the same values for
            // every receiver; the port is set to zero only so it has a definite value.
            return new VnaParameter { NumRcv = rcv_type, NumPort = rcv_port, DenRcv = VnaReceiverType.None/* irrelevant */, DenPort = (VnaPortDescription)0/* irrelevant */, SrcPort = src_port };
        }

        /// <summary>Returns a reference receiver</summary>
        /// <param name="src_port">source port</param>
        public static VnaParameter ReferenceReceiver(VnaPortDescription src_port)
        {
            return Receiver(VnaReceiverType.a, src_port, src_port);
        }


        /// <summary>Returns an n x n matrix of s-parameters</summary>
        /// <param name="n">Number of ports</param>
        public static VnaParameter[,] SParameterMatrix(int n)
        {
            // matrix of s-parameters
            VnaParameter[,] parameter_matrix = new VnaParameter[n, n];

            // Rows index the receiver port and columns the source port, so column j holds every
            // measurement taken while port j+1 is excited; for n = 2 this gives [S1,1 S1,2; S2,1
            // S2,2].
            for (int j = 0; j < n; j++)
            {
                for (int i = 0; i < n; i++)
                {
                    // Ports are numbered from one, so array index i maps to port i+1.
                    parameter_matrix[i, j] = SParameter((VnaPortDescription)(i + 1), (VnaPortDescription)(j + 1));
                }
            }

            return parameter_matrix;
        }


        /// <summary>Returns an n x n matrix of s-parameters</summary>
        /// <param name="ports">List of port indices</param>
        public static VnaParameter[,] SParameterMatrix(params int[] ports)
        {
            return SParameterMatrix(VnaPortDescription.Convert(ports));
        }


        /// <summary>Returns an n x n matrix of s-parameters</summary>
        /// <param name="ports">List of port indices</param>
        public static VnaParameter[,] SParameterMatrix(VnaPortDescription[] ports)
        {
            // The order of the ports array sets the row and column order; it is not sorted here.
            int n = ports.Length;

            // matrix of s-parameters
            VnaParameter[,] parameter_matrix = new VnaParameter[n, n];

            for (int j = 0; j < n; j++)
            {
                for (int i = 0; i < n; i++)
                {
                    parameter_matrix[i, j] = SParameter(ports[i], ports[j]);
                }
            }

            return parameter_matrix;
        }


        /// <summary>Returns a 1 x n matrix of reflection s-parameters</summary>
        /// <param name="ports">List of port indices</param>
        public static VnaParameter[,] ReflectionSParameter(int[] ports)
        {
            return ReflectionSParameter(VnaPortDescription.Convert(ports));
        }


        /// <summary>Returns a 1 x n matrix of reflection s-parameters</summary>
        /// <param name="ports">List of port indices</param>
        public static VnaParameter[,] ReflectionSParameter(VnaPortDescription[] ports)
        {
            int n = ports.Length;

            // matrix of s-parameters
            VnaParameter[,] parameter_matrix = new VnaParameter[1, n];

            for (int k = 0; k < n; k++)
                parameter_matrix[0, k] = SParameter(ports[k], ports[k]);

            return parameter_matrix;
        }

        /// <summary>Returns a switch terms measurement matrix</summary>
        /// <param name="port1">Port 1 index</param>
        /// <param name="port2">Port 2 index</param>
        public static VnaParameter[,] SwitchTerms(VnaPortDescription port1, VnaPortDescription port2)
        {
            // A 2 x 1 matrix: row 0 is the switch term at port1 while port2 drives, row 1 the
            // reverse.
            return new VnaParameter[,] 
            {
                {SwitchTerm(port1, port2)},
                {SwitchTerm(port2, port1)}
            };
        }


        /// <summary>Returns a switch terms measurement matrix</summary>
        /// <param name="ports">List of port indices</param>
        public static VnaParameter[,] SwitchTerms(VnaPortDescription[] ports)
        {
            int n = ports.Length;

            // Two ports go through the 2 x 1 overload, which yields the same layout the general
            // loop would build.
            if (n == 2)
                return SwitchTerms(ports[0], ports[1]);

            // matrix of s-parameters
            VnaParameter[,] parameter_matrix = new VnaParameter[n - 1, n];

            for (int j = 0; j < n; j++)
                for (int i = 0, index = 0; i < n; i++)
                {
                    // Nothing is stored when i == j, because a port cannot carry a switch term
                    // while it is the source.
                    if (i != j)
                        parameter_matrix[index++, j] = SwitchTerm(ports[i], ports[j]);
                }

            return parameter_matrix;
        }

        /// <summary>Returns an n x (2n-1) matrix of s-parameters and switch terms measurements</summary>
        /// <param name="ports">List of port indices</param>
        public static VnaParameter[,] SParameterMatrixAndSwitchTerms(params int[] ports)
        {
            return SParameterMatrixAndSwitchTerms(VnaPortDescription.Convert(ports));
        }


        /// <summary>Returns an n x (2n-1) matrix of s-parameters and switch terms measurements</summary>
        /// <param name="ports">List of port indices</param>
        public static VnaParameter[,] SParameterMatrixAndSwitchTerms(VnaPortDescription[] ports)
        {
            int n = ports.Length;

            // matrix of s-parameters and switch terms
            VnaParameter[,] parameter_matrix = new VnaParameter[2 * n - 1, n];

            for (int j = 0; j < n; j++)
                for (int i = 0, index = n; i < n; i++)
                {
                    parameter_matrix[i, j] = SParameter(ports[i], ports[j]);
                    if (i != j)
                        parameter_matrix[index++, j] = SwitchTerm(ports[i], ports[j]);
                }

            return parameter_matrix;
        }


        /// <summary>Returns an n x (n+1) matrix of s-parameters and switch terms measurements</summary>
        public static VnaParameter[,] SParameterMatrixAndSwitchTerms(int[] ports, int[] swt_rcv_ports)
        {
            return SParameterMatrixAndSwitchTerms(VnaPortDescription.Convert(ports), VnaPortDescription.Convert(swt_rcv_ports));
        }


        /// <summary>Returns an n x (n+1) matrix of s-parameters and switch terms measurements</summary>
        public static VnaParameter[,] SParameterMatrixAndSwitchTerms(VnaPortDescription[] ports, VnaPortDescription[] swt_rcv_ports)
        {
            int n = ports.Length;

            // matrix of s-parameters and switch terms
            VnaParameter[,] parameter_matrix = new VnaParameter[n + 1, n];

            for (int j = 0; j < n; j++)
            {
                for (int i = 0; i < n; i++)
                {
                    parameter_matrix[i, j] = SParameter(ports[i], ports[j]);
                }
                parameter_matrix[n, j] = SwitchTerm(swt_rcv_ports[j], ports[j]);
            }

            return parameter_matrix;
        }


        /// <summary>Returns an n x (n+1) matrix of s-parameters and reference receiver measurements</summary>
        public static VnaParameter[,] SParameterMatrixAndReferenceReceiver(int n)
        {
            // matrix of s-parameters and reference receivers
            VnaParameter[,] parameter_matrix = new VnaParameter[n + 1, n];

            for (int j = 0; j < n; j++)
            {
                for (int i = 0; i < n; i++)
                {
                    parameter_matrix[i, j] = SParameter((VnaPortDescription)(i + 1), (VnaPortDescription)(j + 1));
                }
                // Row n holds the reference receiver of the port driven in that column.
                parameter_matrix[n, j] = ReferenceReceiver((VnaPortDescription)(j + 1));
            }

            return parameter_matrix;
        }


        /// <summary>Returns an n x (n+1) matrix of s-parameters and reference receiver measurements</summary>
        /// <param name="ports">List of port indices</param>
        public static VnaParameter[,] SParameterMatrixAndReferenceReceiver(params int[] ports)
        {
            return SParameterMatrixAndReferenceReceiver(VnaPortDescription.Convert(ports));
        }


        /// <summary>Returns an n x (n+1) matrix of s-parameters and reference receiver measurements</summary>
        /// <param name="ports">List of port indices</param>
        public static VnaParameter[,] SParameterMatrixAndReferenceReceiver(VnaPortDescription[] ports)
        {
            int n = ports.Length;

            // matrix of s-parameters and reference receivers
            VnaParameter[,] parameter_matrix = new VnaParameter[n + 1, n];

            for (int j = 0; j < n; j++)
            {
                for (int i = 0; i < n; i++)
                {
                    parameter_matrix[i, j] = SParameter(ports[i], ports[j]);
                }
                parameter_matrix[n, j] = ReferenceReceiver(ports[j]);
            }

            return parameter_matrix;
        }


        /// <summary>Returns an n x 2n matrix of s-parameters, reference receiver and switch terms measurements</summary>
        /// <param name="ports">List of port indices</param>
        public static VnaParameter[,] SParameterMatrixReferenceReceiverAndSwitchTerms(params int[] ports)
        {
            return SParameterMatrixReferenceReceiverAndSwitchTerms(VnaPortDescription.Convert(ports));
        }


        /// <summary>Returns an n x 2n matrix of s-parameters, reference receiver and switch terms measurements</summary>
        /// <param name="ports">List of port indices</param>
        public static VnaParameter[,] SParameterMatrixReferenceReceiverAndSwitchTerms(VnaPortDescription[] ports)
        {
            int n = ports.Length;

            // matrix of s-parameters and switch terms
            VnaParameter[,] parameter_matrix = new VnaParameter[2 * n, n];

            for (int j = 0; j < n; j++)
            {
                for (int i = 0, index = n + 1; i < n; i++)
                {
                    parameter_matrix[i, j] = SParameter(ports[i], ports[j]);
                    if (i != j)
                        parameter_matrix[index++, j] = SwitchTerm(ports[i], ports[j]);
                }

                // reference receiver
                parameter_matrix[n, j] = ReferenceReceiver(ports[j]);
            }

            return parameter_matrix;
        }


        /// <summary>Returns an n x (n+2) matrix of s-parameters and switch terms measurements</summary>
        /// <param name="ports"></param>
        public static VnaParameter[,] SParameterMatrixReferenceReceiverAndSwitchTerms(int[] ports, int[] swt_rcv_ports)
        {
            return SParameterMatrixReferenceReceiverAndSwitchTerms(VnaPortDescription.Convert(ports), VnaPortDescription.Convert(swt_rcv_ports));
        }


        /// <summary>Returns an n x (n+2) matrix of s-parameters and switch terms measurements</summary>        
        public static VnaParameter[,] SParameterMatrixReferenceReceiverAndSwitchTerms(VnaPortDescription[] ports, VnaPortDescription[] swt_rcv_ports)
        {
            int n = ports.Length;

            // matrix of s-parameters and switch terms
            VnaParameter[,] parameter_matrix = new VnaParameter[n + 2, n];

            for (int j = 0; j < n; j++)
            {
                for (int i = 0; i < n; i++)
                {
                    parameter_matrix[i, j] = SParameter(ports[i], ports[j]);
                }
                parameter_matrix[n, j] = ReferenceReceiver(ports[j]);
                parameter_matrix[n + 1, j] = SwitchTerm(swt_rcv_ports[j], ports[j]);
            }

            return parameter_matrix;
        }


        /// <summary>Returns an 2n x n parameter matrix of test and reference receivers</summary>
        /// <param name="n">Number of ports</param>
        public static VnaParameter[,] TestAndReferenceReceivers(int n)
        {
            // matrix of test receivers and reference receivers
            VnaParameter[,] parameter_matrix = new VnaParameter[2 * n, n];

            for (int j = 0; j < n; j++)
            {
                for (int i = 0; i < n; i++)
                {
                    parameter_matrix[i, j] = Receiver(VnaReceiverType.b, (VnaPortDescription)(i + 1), (VnaPortDescription)(j + 1));
                    parameter_matrix[n + i, j] = Receiver(VnaReceiverType.a, (VnaPortDescription)(i + 1), (VnaPortDescription)(j + 1));
                }
            }

            return parameter_matrix;
        }


        /// <summary>Returns an 2n x n parameter matrix of test and reference receivers</summary>
        /// <param name="ports">List of port indices</param>
        public static VnaParameter[,] TestAndReferenceReceivers(params int[] ports)
        {
            return TestAndReferenceReceivers(VnaPortDescription.Convert(ports));
        }


        /// <summary>Returns an 2n x n parameter matrix of test and reference receivers</summary>
        /// <param name="ports">List of port indices</param>
        public static VnaParameter[,] TestAndReferenceReceivers(VnaPortDescription[] ports)
        {
            int n = ports.Length;

            // matrix of test receivers and reference receivers
            VnaParameter[,] parameter_matrix = new VnaParameter[2 * n, n];

            for (int j = 0; j < n; j++)
            {
                for (int i = 0; i < n; i++)
                {
                    parameter_matrix[i, j] = Receiver(VnaReceiverType.b, ports[i], ports[j]);
                    parameter_matrix[n + i, j] = Receiver(VnaReceiverType.a, ports[i], ports[j]);
                }
            }

            return parameter_matrix;
        }


        /// <summary>Returns a parameter matrix containing an S-Parameter, ReferenceReceiver and an PowerSensorReceiver measurements</summary>
        /// <param name="vnaPort">Port of the S-Parameter measurement</param>
        /// <param name="psPort">Port of the PowerSensor measurement</param>
        public static VnaParameter[,] SParameterReferenceReceiverAndPowerSensor(VnaPortDescription vnaPort, VnaPortDescription psPort)
        {
            // Column 0 holds the reflection and reference receiver at vnaPort; column 1 is filled
            // below with the measurements at psPort, all excited from vnaPort.
            VnaParameter[,] parameter_matrix = new VnaParameter[,] 
            {
                { SParameter(vnaPort, vnaPort), null},
                { ReferenceReceiver(vnaPort), null},
            };

            // power meter
            parameter_matrix[0, 1] = SParameter(psPort, vnaPort);
            // This is a bare b receiver at psPort, with no normalizing receiver.
            parameter_matrix[1, 1] = Receiver(VnaReceiverType.b, psPort, vnaPort);

            return parameter_matrix;
        }



        /// <summary>
        ///  Get the VnaParameter corresponding to a string.
        ///  Supports all string representation from the name property.
        ///  Some other formats which are often used are supported as well.
        /// </summary>
        /// <param name="parameter">String representation of the VnaParameter</param>
        /// <returns>Corresponding VnaParameter object</returns>
        public static VnaParameter FromString(string parameter)
        {
            if (parameter == null)
                return null;

            // Prepare uppercase for case insensitivity
            string p = parameter.ToUpper();

            // Allow _p for port1, port2
            p = p.Replace("_P", ",");

            // this is an s-parameter of multiple receivers (do this first)
            Regex re1 = new Regex("^S\\[?[0-9]+[SDC]?\\,[0-9]+[SDC]?\\]?");
            if (re1.Match(p).Success)
            {
                // split by s and ,
                string[] indizes = re1.Match(p).Value.Split(new char[] { 'S', '[', ',',']' }, StringSplitOptions.RemoveEmptyEntries);

                VnaPortDescription rcv_port = new VnaPortDescription(indizes[0]);
                VnaPortDescription src_port = new VnaPortDescription(indizes[1]);

                return SParameter(rcv_port, src_port);
            }

            // This is an s-parameter of the form sxsysysz
            re1 = new Regex("^S([0-9]+[SDC]){2}");
            if (re1.Match(p).Success)
            {
                // remove first character "S"
                string index_string = re1.Match(p).Value;
                index_string = index_string.Substring(1);

                // Length of the first port number
                Regex dig = new Regex("^[0-9]+[SDC]");
                // This is the length of the first port, digits plus letter; the rest of the match
                // is the second port.
                int dig_length = dig.Match(index_string).Value.Length;

                // split the rest in two
                VnaPortDescription rcv_port = new VnaPortDescription(index_string.Substring(0, dig_length));
                VnaPortDescription src_port = new VnaPortDescription(index_string.Substring(dig_length, index_string.Length - dig_length));

                return SParameter(rcv_port, src_port);
            }


            // This is an s-parameter of the form sxy
            re1 = new Regex("^S([0-9][0-9])+");
            if (re1.Match(p).Success)
            {
                // remove first character "S"
                string index_string = re1.Match(p).Value;
                index_string = index_string.Substring(1);

                // split the rest in two
                int n = index_string.Length / 2;
                VnaPortDescription rcv_port = new VnaPortDescription(index_string.Substring(0, n));
                VnaPortDescription src_port = new VnaPortDescription(index_string.Substring(n, n));

                return SParameter(rcv_port, src_port);
            }

            // this is a single receiver with index
            re1 = new Regex("^[AB][0-9]+[SDC]?,[0-9]+[SDC]?");
            if (re1.Match(p).Success)
            {
                // split by s and ,
                string[] indizes = re1.Match(p).Value.Split(new char[] { 'A', 'B', ',' }, StringSplitOptions.RemoveEmptyEntries);

                // The letter A selects VnaReceiverType.a.
                VnaReceiverType rcv = (re1.Match(p).Value[0] == 'A' ? VnaReceiverType.a : VnaReceiverType.b);
                VnaPortDescription rcv_port = new VnaPortDescription(indizes[0]);
                VnaPortDescription src_port = new VnaPortDescription(indizes[1]);

                return Receiver(rcv, rcv_port, src_port);
            }

            // this is the inverse receiver
            re1 = new Regex("^1/[AB][0-9]+[SDC]?,[0-9]+[SDC]?");
            if (re1.Match(p).Success)
            {
                // split by s and ,
                string[] indizes = re1.Match(p).Value.Split(new char[] { 'A', 'B', '/', ',' }, StringSplitOptions.RemoveEmptyEntries);

                // Character 2 follows the "1/" prefix.
                VnaReceiverType rcv = (re1.Match(p).Value[2] == 'A' ? VnaReceiverType.a : VnaReceiverType.b);
                VnaPortDescription rcv_port = new VnaPortDescription(indizes[1]);
                VnaPortDescription src_port = new VnaPortDescription(indizes[2]);

                // The numerator is the constant one at port 0, and the receiver becomes the
                // denominator.
                return Ratio(VnaReceiverType.None, (VnaPortDescription)0, rcv, rcv_port, src_port);
            }


            // this is a ratio receiver of the type a1/b1,1
            re1 = new Regex("^[AB][0-9]+[SDC]?/[AB][0-9]+[SDC]?,[0-9]+[SDC]?");
            if (re1.Match(p).Success)
            {
                // split by s and ,
                string[] numerator = re1.Match(p).Value.Split(new char[] { 'A', 'B', '/', ',' }, StringSplitOptions.RemoveEmptyEntries);
                // Splitting on "/" and "," alone keeps the receiver letters, so denominator[0] and
                // [1] start with the numerator and denominator letters.
                string[] denominator = re1.Match(p).Value.Split(new char[] { '/', ',' }, StringSplitOptions.RemoveEmptyEntries);

                VnaReceiverType num_rcv = (denominator[0][0] == 'A' ? VnaReceiverType.a : VnaReceiverType.b);
                VnaReceiverType den_rcv = (denominator[1][0] == 'A' ? VnaReceiverType.a : VnaReceiverType.b);

                VnaPortDescription num_port =  new VnaPortDescription(numerator[0]);
                VnaPortDescription den_port =  new VnaPortDescription(numerator[1]);
                VnaPortDescription src_port =  new VnaPortDescription(numerator[2]);

                return Ratio(num_rcv, num_port, den_rcv, den_port, src_port);
            }


            // this is the receiver a,1; a defines b[E5072A], [x]A[E8633A], [1,xAxB]A[E8361,E5062A], xA[HPPNA]
            // this reflect the fact that the reference recevier is input A on the E8361A and B on the E5062A,E5063A,E5071
            re1 = new Regex("^[A-P]\\,[0-9]+");
            if (re1.Match(p).Success)
            {
                // split by s and ,
                string port_string = re1.Match(p).Value;
                int n = port_string.Length;

                // A single letter names a port, A being port 1, B port 2 and so on; the result is
                // always a b receiver.
                int port = (int)port_string[0] - (int)'A' + 1;
                // The source port starts after the letter and the comma, at character 2.
                int src_port = int.Parse(port_string.Substring(2, n - 2));

                return Receiver(VnaReceiverType.b, (VnaPortDescription)port, (VnaPortDescription)src_port);
            }

            // this is the reference receiver R1,1
            re1 = new Regex("^[R][0-9]+\\,[0-9]+");
            if (re1.Match(p).Success)
            {
                // split by s and ,
                string[] indizes = re1.Match(p).Value.Split(new char[] { 'R', '[', ',',']' }, StringSplitOptions.RemoveEmptyEntries);

                int port = int.Parse(indizes[0]);
                int src_port = int.Parse(indizes[1]);

                return Receiver(VnaReceiverType.a, (VnaPortDescription)port, (VnaPortDescription)src_port);
            }

            // A bare "R,n" is the reference receiver of the source port itself.
            re1 = new Regex("^[R]\\,[0-9]+");
            if (re1.Match(p).Success)
            {
                // split by s and ,
                string port_string = re1.Match(p).Value;
                int n = port_string.Length;

                int src_port = int.Parse(port_string.Substring(2, n - 2));
                int port = src_port;

                return Receiver(VnaReceiverType.a, (VnaPortDescription)port, (VnaPortDescription)src_port);
            }


            // the ratio a1/a2,1
            re1 = new Regex("^([1A-P]|[R][0-9]*)/([A-P]|[R][0-9]*),[0-9]+");
            if (re1.Match(p).Success)
            {
                // split by s and ,
                string[] sp = re1.Match(p).Value.Split(new char[] { '/', ','}, StringSplitOptions.RemoveEmptyEntries);

                // Each side is parsed again with the shared source port added, using the
                // single-receiver patterns above; a leading "1" becomes the constant numerator.
                VnaParameter numerator = sp[0].StartsWith("1") ? Receiver(VnaReceiverType.None, (VnaPortDescription)0, (VnaPortDescription)0) : FromString(sp[0] + "," + sp[2]);
                VnaParameter denominator = FromString(sp[1] + "," + sp[2]);

                // Both sides must parse, or this dereferences null.
                return Ratio(numerator.NumRcv, numerator.NumPort, denominator.NumRcv, denominator.NumPort, denominator.SrcPort);
            }

            // could not interpret the parameter
            return null;
        }

        /// <summary>Copys a parameter.</summary>
        public static VnaParameter CopyParameter(VnaParameter p)
        {
            // A field-by-field copy, so changes to the copy do not affect the original.
            return new VnaParameter() { NumRcv = p.NumRcv, NumPort = p.NumPort, DenRcv = p.DenRcv, DenPort = p.DenPort, SrcPort = p.SrcPort };
        }

        /// <summary>Copys a parameter matrix.</summary>
        public static VnaParameter[,] CopyParameterMatrix(VnaParameter[,] p)
        {
            if (p != null)
            {
                int n = p.GetLength(0);
                int m = p.GetLength(1);

                VnaParameter[,] np = new VnaParameter[n, m];
                for (int i = 0; i < n; i++)
                    for (int j = 0; j < m; j++)
                        np[i, j] = CopyParameter(p[i, j]);

                return np;
            }
            else
                return null;
        }

        /// <summary>Converts a paramter matrix in an info string</summary>
        /// <param name="p">Parameter matrix</param>
        /// <returns>Information string about parameters</returns>
        public static string Info(VnaParameter[,] p)
        {
            if (p != null)
            {
                // Dimension 0 counts rows of measurements per source port.
                int rowCount = p.GetLength(0);
                int columnCount = p.GetLength(1);

                if (rowCount > 0 && columnCount > 0)
                {
                    // A single measurement is shown by its name.
                    if (rowCount == 1 && columnCount == 1)
                        return p[0, 0].Name;

                    if (rowCount == columnCount)
                    {
                        // check for s-parameters
                        bool isSParameterMatrix = true;
                        VnaPortDescription[] ps = new VnaPortDescription[rowCount];
                        for (int j = 0; j < rowCount; j++)
                        {
                            // The diagonal source ports give the port order that the rest of the
                            // checks test against.
                            ps[j] = p[j, j].SrcPort;
                        }
                        for (int j = 0; j < rowCount; j++)
                        {
                            for (int i = 0; i < columnCount; i++)
                            {
                                isSParameterMatrix &= p[i, j].IsSParameter;
                                isSParameterMatrix &= p[i, j].NumPort == ps[i];
                                isSParameterMatrix &= p[i, j].DenPort == ps[j];
                                if (!isSParameterMatrix)
                                    break;
                            }
                            if (!isSParameterMatrix)
                                break;
                        }
                        if (isSParameterMatrix)
                        {
                            string[] pstring = new string[rowCount];
                            for (int k = 0; k < rowCount; k++)
                                pstring[k] = ps[k].ToString();
                            string portList = string.Join(", ", pstring);

                            return "Sx,x Ports: " + portList;
                        }
                    }
                    else if (rowCount == 2 * columnCount - 1)
                    {
                        // Copy ports of diagonal elements
                        VnaPortDescription[] ps = new VnaPortDescription[columnCount];
                        for (int j = 0; j < columnCount; j++)
                        {
                            ps[j] = p[j, j].SrcPort;
                        }

                        // check whether params contains s-parameters and switch terms
                        // and whether params is really a s-parameter and switch term matrix
                        if (CompareParameterMatrices(p, SParameterMatrixAndSwitchTerms(ps)))
                            return "Sx,x and Switch Terms Ports: " + PortsToString(ps);                            
                    }
                    if (rowCount == columnCount + 1)
                    {
                        // Copy ports of diagonal elements
                        VnaPortDescription[] ps = new VnaPortDescription[columnCount];
                        for (int j = 0; j < columnCount; j++)
                        {
                            ps[j] = p[j, j].SrcPort;
                        }

                        if (CompareParameterMatrices(p, SParameterMatrixAndReferenceReceiver(ps)))
                            if (columnCount == 1)
                                return "S" + ps[0] + "," + ps[0] + " and Reference Receiver";
                            else
                                return "Sx,x and Reference Receiver Ports: " + PortsToString(ps);
                    }

                    // Both the reference-plus-switch-terms layout and the test-and-reference
                    // layout are 2n x n; they are tried in turn.
                    if (rowCount == 2 * columnCount)
                    {
                        // Copy ports of diagonal elements
                        VnaPortDescription[] ps = new VnaPortDescription[columnCount];
                        for (int j = 0; j < columnCount; j++)
                        {
                            ps[j] = p[j, j].SrcPort;
                        }
                        if (CompareParameterMatrices(p, SParameterMatrixReferenceReceiverAndSwitchTerms(ps)))
                            return "Sx,x, Reference Receiver and Switch Terms Ports: " + PortsToString(ps);
                    }
                    if (rowCount == 2 * columnCount)
                    {
                        // Copy ports of diagonal elements
                        VnaPortDescription[] ps = new VnaPortDescription[columnCount];
                        for (int j = 0; j < columnCount; j++)
                        {
                            ps[j] = p[j, j].SrcPort;
                        }
                        if (CompareParameterMatrices(p, TestAndReferenceReceivers(ps)))
                            if (columnCount == 1)
                                return "Test and Reference Receivers Port: " + ps[0];
                            else
                                return "Test and Reference Receivers Ports: " + PortsToString(ps);
                    }

                    // switch terms
                    if (rowCount == 2 && columnCount == 1)
                    {
                        VnaPortDescription port1 = p[0, 0].NumPort;
                        VnaPortDescription port2 = p[1, 0].NumPort;

                        if (p[0, 0].NumRcv == VnaReceiverType.a &&
                            p[0, 0].DenRcv == VnaReceiverType.b &&
                            p[0, 0].DenPort == port1 &&
                            p[0, 0].SrcPort == port2 &&
                            p[1, 0].NumRcv == VnaReceiverType.a &&
                            p[1, 0].DenRcv == VnaReceiverType.b &&
                            p[1, 0].DenPort == port2 &&
                            p[1, 0].SrcPort == port1
                            )
                            return "Switch Terms Ports: " + port1 + ", " + port2;
                    }

                    // half bridge
                    if (rowCount == 5 && columnCount == 4)
                    {
                        if (CompareParameterMatrices(p, SParameterMatrixAndSwitchTerms(new int[] { 1, 2, 3, 4 }, new int[] { 2, 1, 4, 3 })))
                            return "Sx,x and Switch Terms Ports: 1, 2 & 3, 4";
                        if (CompareParameterMatrices(p, SParameterMatrixAndSwitchTerms(new int[] { 1, 2, 3, 4 }, new int[] { 3, 4, 1, 2 })))
                            return "Sx,x and Switch Terms Ports: 1, 3 & 2, 4";
                        if (CompareParameterMatrices(p, SParameterMatrixAndSwitchTerms(new int[] { 1, 2, 3, 4 }, new int[] { 4, 3, 2, 1 })))
                            return "Sx,x and Switch Terms Ports: 1, 4 & 2, 3";
                    }

                    // half bridge reference receiver
                    if (rowCount == 6 && columnCount == 4)
                    {
                        if (CompareParameterMatrices(p, SParameterMatrixReferenceReceiverAndSwitchTerms(new int[] { 1, 2, 3, 4 }, new int[] { 2, 1, 4, 3 })))
                            return "Sx,x, Reference Receiver and Switch Terms Ports: 1, 2 & 3, 4";
                        if (CompareParameterMatrices(p, SParameterMatrixReferenceReceiverAndSwitchTerms(new int[] { 1, 2, 3, 4 }, new int[] { 3, 4, 1, 2 })))
                            return "Sx,x, Reference Receiver and Switch Terms Ports: 1, 3 & 2, 4";
                        if (CompareParameterMatrices(p, SParameterMatrixReferenceReceiverAndSwitchTerms(new int[] { 1, 2, 3, 4 }, new int[] { 4, 3, 2, 1 })))
                            return "Sx,x, Reference Receiver and Switch Terms Ports: 1, 4 & 2, 3";
                    }


                    // The dimensions were valid, but none of the known layouts matched.
                    return "Custom";
                }
            }
            return "Unknown";
        }

        private static string PortsToString(VnaPortDescription[] ports)
        {
            int columnCount = ports.Length;
            string[] pstring = new string[columnCount];
            for (int k = 0; k < columnCount; k++)
                pstring[k] = ports[k].ToString();
            string portList = string.Join(", ", pstring);
            return portList;
        }



        /// <summary>Compares two paremeter matrices.</summary>
        public static bool CompareParameterMatrices(VnaParameter[,] a, VnaParameter[,] b)
        {
            // Null or differently shaped matrices count as unequal; a null cell inside a matrix
            // throws.
            bool isEqual = false;

            if (a != null && b != null)
            {
                int d0a = a.GetLength(0);
                int d1a = a.GetLength(1);

                int d0b = b.GetLength(0);
                int d1b = b.GetLength(1);

                if (d0a == d0b && d1a == d1b)
                {
                    isEqual = true;
                    for (int d0 = 0; d0 < d0a; d0++)
                    {
                        for (int d1 = 0; d1 < d1a; d1++)
                        {
                            isEqual &= a[d0,d1].Equals(b[d0,d1]);

                            if (!isEqual)
                                break;
                        }

                        if (!isEqual)
                            break;
                    }
                }
            }

            return isEqual;
        }



        /// <summary>Returns the source ports present in the parameter matrix.</summary>
        /// <param name="p">Matrix of Vna parameters</param>
        /// <returns>List of parameter indices</returns>
        public static VnaPortDescription[] CommonPorts(VnaParameter[] p)
        {
            if (p != null)
            {
                List<VnaPortDescription> ports = new List<VnaPortDescription>();

                for (int i = 0; i < p.Length; i++)
                {
                    // Ports below zero are skipped, and numerator and denominator ports count only
                    // when their receiver is not None.
                    if (!ports.Contains(p[i].SrcPort) && p[i].SrcPort >= (VnaPortDescription)0)
                        ports.Add(p[i].SrcPort);

                    if (!ports.Contains(p[i].NumPort) && p[i].NumPort >= (VnaPortDescription)0 && p[i].NumRcv != VnaReceiverType.None)
                        ports.Add(p[i].NumPort);

                    if (!ports.Contains(p[i].DenPort) && p[i].DenPort >= (VnaPortDescription)0 && p[i].DenRcv != VnaReceiverType.None)
                        ports.Add(p[i].DenPort);
                }

                // The result is sorted and holds no duplicates; a null input gives an empty array.
                ports.Sort();

                return ports.ToArray();
            }

            return new VnaPortDescription[0];
        }

        /// <summary>Returns the number of different source ports in the parameter matrix.</summary>
        public static int NumberOfSourcePorts(VnaParameter[,] parameterMatrix)
        {
            List<VnaPortDescription> ports = new List<VnaPortDescription>();

            // A null matrix gives 0; a null cell throws.
            if (parameterMatrix != null)
                for (int i = 0; i < parameterMatrix.GetLength(0); i++)
                    for (int j = 0; j < parameterMatrix.GetLength(1); j++)
                    {
                        VnaPortDescription port = parameterMatrix[i, j].SrcPort;
                        if (!ports.Contains(port))
                            ports.Add(port);
                    }

            return ports.Count;
        }


        /// <summary>Returns the parameter matrix according to the content of the VnaData object. For example if
        /// all parameters are s-parameters, it reurns an n x n matrix.</summary>
        /// <param name="d">a vector values</param>
        /// <returns>matrix of vna paramters</returns>
        public static VnaParameter[,] ParameterMatrixFromVnaData<T>(VnaData<T> d) where T : Sellania.UncLib.Core.Interface.IRealNumber<T>, new()
        {

            VnaParameter[,] parameters;
            // A single measurement is wrapped as 1 x 1 and the ports are not looked at.
            if (d.ParameterData.Length == 1)
                parameters = new VnaParameter[,] { { d.ParameterData[0].Parameter } };
            else
            {
                // sort the ports
                VnaPortDescription[] ports = new VnaPortDescription[d.Ports.Length];
                Array.Copy(d.Ports, ports, d.Ports.Length);
                // The ports are sorted on a copy so that d.Ports is left untouched and the layout
                // is always in ascending port order.
                Array.Sort(ports);

                if (d.IsOnlySParamData)
                    parameters = VnaParameter.SParameterMatrix(ports);

                else if (d.IsOnlySwitchTerms)
                    parameters = VnaParameter.SwitchTerms(ports);

                else if (d.IsSParamDataReferenceReceiverAndSwitchTerms)
                    parameters = VnaParameter.SParameterMatrixReferenceReceiverAndSwitchTerms(ports);

                else if (d.IsSParamDataAndReferenceReceiver)
                    parameters = VnaParameter.SParameterMatrixAndReferenceReceiver(ports);

                else if (d.IsSParamDataAndSwitchTerms)
                    parameters = VnaParameter.SParameterMatrixAndSwitchTerms(ports);

                else if (d.IsSParamDataReferenceReceiverAndPowerSensor)
                    parameters = VnaParameter.SParameterReferenceReceiverAndPowerSensor(ports[0], ports[1]);

                else
                    parameters = VnaParameter.SParameterMatrix(ports);
            }

            return parameters;
        }

        #region IEquatable<VnaParameter> Members

        /// <summary>Returns true if both parameters describe the same measurement</summary>
        /// <param name="other">Parameter to compare with</param>
        /// <returns>True if equal</returns>
        public bool Equals(VnaParameter other)
        {
            if (this == null || other == null)
                return false;

            if (this.NumRcv==other.NumRcv)
                if (this.NumPort == other.NumPort || this.NumRcv == VnaReceiverType.None)
                    if (this.DenRcv==other.DenRcv)
                        if (this.DenPort == other.DenPort || this.DenRcv == VnaReceiverType.None)
                                return this.SrcPort == other.SrcPort;

            return false;
        }

        #endregion


        /// <summary>Returns a hash code based on the name</summary>
        /// <returns>hash code</returns>
        public override int GetHashCode()
        {
            // Name ignores the same ports that Equals ignores only in some cases, so objects that
            // compare equal can still produce different hash codes.
            return this.Name.GetHashCode();
        }
    }
}
