using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Globalization;

namespace Teddy
{
    public class Read_old_PD_data
    {

        //********************************************************************************************************************
        public static int Read_Test_File(string fileName, PD_Data Data)
        {
            //this function reads a test file
            //file structur type:
            int structur_version = 0;
            uint test_file_actual_pulse = 0;

            if (Data.Data != null)//if the variable constructed
            {
                Data.Data.Clear();
            }

            Data.Data = new List<PD_Cycle>(); //create a class array to save the PD(PD_Dat_Cycle)

            if (fileName == "")
                return -1;

            try
            {
                using var fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                using var br = new BinaryReader(fileStream);

                //********************************************************************************************************************

                var FileHeader = new string(br.ReadChars(10));

                // The first 10 characters pick the format. The later checks win if more than one
                // tag matches, and each format fixes the charge resolution that scales the
                // calibration factor.
                if (FileHeader.Contains("WDSP 1.2"))       //file type 1
                {
                    structur_version = 1;
                    Data.resolution = 8;
                }

                if (FileHeader.Contains("PD-REC.1"))
                {
                    structur_version = 1;
                    Data.resolution = 8;
                }

                if (FileHeader.Contains("TEDY2 16"))       //file type 2
                {
                    structur_version = 3;
                    Data.resolution = 10;
                }

                if (FileHeader.Contains("TEDY3 17"))       //file type 3
                {
                    structur_version = 4;
                    Data.resolution = 10;
                }

                if (FileHeader.Contains("TEDY4 20"))       //file type 4
                {
                    structur_version = 5;
                    Data.resolution = 12;
                }

                // An unknown tag leaves version 0. Neither header block is then skipped, so pulses
                // are read from offset 10 with the one-byte cycle counter and the signed charge of
                // case 0. The key is awaited only where a console can give one.
                if (structur_version == 0)
                {
                    Console.WriteLine(" Problem: Filetype not recognised!!!!!!!!!!!!!!!!!!!!");
                    if (!Console.IsInputRedirected) Console.ReadKey();
                }

                //*************************************************************************
                double m = 0;
                Data.Max_Voltage = 0;
                // Large start value so that the first average that counts always becomes the
                // minimum.
                Data.Min_Voltage = 10000000;
                ulong counter_test = 0;
                //*************************************************************************
                //*************************************************************************

                if (structur_version == 1)
                {
                    // The inception and extinction voltages are taken from this header text. When
                    // both are not found, both are reset to zero rather than keeping a single
                    // value.
                    FileHeader = new string(br.ReadChars(502)); //Header
                    if (2 != Find_Daten_TE_Einsatz(FileHeader, out Data.TE_Einsatz, out Data.TE_Aussatz))
                    {
                        Data.TE_Einsatz = 0.0;
                        Data.TE_Aussatz = 0.0;
                    }

                    br.ReadBytes(34);
                    br.ReadUInt32();
                    br.ReadBytes(24); //Header
                    if (br.ReadUInt16() != 1)
                    {
                        MessageBox.Show(" Attention Multi Ramge or old FPGA File :  Not Supported!");
                        return (-1);
                    }
                    br.ReadBytes(6);
                    Single aliquote = br.ReadSingle();
                    double full_scale = br.ReadDouble();
                    // Charge factor for format 1 uses 128 as divisor, format 3 and above use 64.
                    // With aliquote 1, full scale 100 and resolution 8 this gives 6.25.
                    Data.Calibration_factor_Charge = aliquote * full_scale * Data.resolution / 128;
                    br.ReadBytes(2);
                    aliquote = br.ReadSingle();
                    full_scale = br.ReadDouble();
                    // Dividing by 1.414213 turns a peak value into RMS. For example, 1 times
                    // 141.4213 gives 100 kV per count.
                    Data.Calibration_factor_Voltage = aliquote * full_scale / 1.414213; //kv
                    Data.dB_Scale = true;
                }

                //*************************************************************************
                if (structur_version > 2)
                {
                    br.ReadChars(10); //var FileHeader
                    br.ReadChars(12); //var CustomerPS
                    br.ReadChars(10); //var UserLogin
                    br.ReadChars(502);//var testparameter
                    br.ReadUInt16();
                    br.ReadUInt16();//var Headrest
                    br.ReadInt32();
                    br.ReadInt32(); //var coherence

                    br.ReadUInt16(); //Board_Aufbau->FrequenzCali, Eichung der Basisfrequenz
                    br.ReadUInt16(); //var setVolt
                    br.ReadSingle(); //var UFreq,(floatUFreq * 2.0 * PI, (float)PI)
                    br.ReadUInt16();//var MaxBurst, Nur gleiche Bursts(ja oder nein)
                    br.ReadSingle();//var BypassBurst,
                    br.ReadUInt16();//var SincPerCycl,
                    br.ReadUInt16();//var SincPerCycl,
                    br.ReadUInt16();//var SincPerCycl,

                    br.ReadUInt16();//var AufLoes,
                    br.ReadUInt16();//var Cycl,

                    // A non-zero range field means a multi-range recording, which this reader
                    // cannot decode.
                    if (br.ReadUInt16() != 0)
                    {
                        MessageBox.Show(" Attention Multi Range or old FPGA File :  Not Supported yet!");
                        return (-1);
                    }
                    br.ReadUInt16(); //x-Log

                    Data.LOGARITHMIC_DECADES = br.ReadDouble();
                    br.ReadUInt16();

                    br.ReadBytes(18);
                    Single ladungs_aliquote = BitConverter.ToSingle(br.ReadBytes(4), 0);
                    double ladungs_voll_skala = BitConverter.ToDouble(br.ReadBytes(8), 0);
                    Data.Calibration_factor_Charge = ladungs_aliquote * ladungs_voll_skala * Data.resolution / 64;

                    // A zero aliquote would make every charge zero, so the full scale alone is
                    // used instead.
                    if (Data.Calibration_factor_Charge == 0)
                        Data.Calibration_factor_Charge = ladungs_voll_skala;
                    br.ReadUInt16();//  Board_Aufbau->Funktion * 2 + 512,  8 Bit Addresse  1. Genaue Spannung, 2. Kurven Fenster, 4. Rohdata 
                    br.ReadUInt16();//  Board_Aufbau->UBereich + 256, 1. Geben Bereich!!!! von 0 - 100 that fuer jeden Kreis ???

                    ladungs_aliquote = BitConverter.ToSingle(br.ReadBytes(4), 0);
                    ladungs_voll_skala = BitConverter.ToDouble(br.ReadBytes(8), 0);
                    Data.Calibration_factor_Voltage = ladungs_aliquote * ladungs_voll_skala / 1.414213;//aus macht Effektivwert
                    if (Data.Calibration_factor_Voltage == 0)
                        Data.Calibration_factor_Voltage = 0.7071070623732069;
                    Data.dB_Scale = true;

                }

                var no_e = 0;
                ushort max_Q = 0;

                // Stops where less than a cycle header (7 bytes, 24 from format 3 on) is left, so
                // that a trailing block shorter than a cycle header is not read as a cycle.
                while (fileStream.Position <= (fileStream.Length - (structur_version < 3 ? 7 : 24)) && (no_e == 0))
                {
                    ushort cycles_counter = 0;
                    // Formats 1 and 0 store the cycle counter in one byte, and the newer formats
                    // store it in two.
                    if (structur_version < 3)
                        cycles_counter = br.ReadByte();
                    else
                        cycles_counter = br.ReadUInt16();

                    var curr_cycle_test_voltage = br.ReadUInt16();
                    br.ReadUInt16();
                    var no_of_pulses_per_cycle = br.ReadUInt16();
                    // Newer formats carry eight more words per cycle header, which are skipped.
                    if (structur_version > 2)
                    {
                        br.ReadUInt16();
                        br.ReadUInt16();
                        br.ReadUInt16();
                        br.ReadUInt16();
                        br.ReadUInt16();
                        br.ReadUInt16();
                        br.ReadUInt16();
                        br.ReadUInt16();
                    }

                    //*************************************************************************
                    //*************************************************************************
                    // A pulse takes 3 bytes in formats 0 to 2 and 4 bytes from format 3 on.
                    if (fileStream.Position <= (fileStream.Length - no_of_pulses_per_cycle * (structur_version < 3 ? 3 : 4)))
                    {
                        test_file_actual_pulse += cycles_counter;//passed_cycles;
                        counter_test++;
                        PD_Cycle pd_cycle = new PD_Cycle
                        {
                            Pulses = new List<PD_Puls>() //PD_Cyc is a list of sub class(PD_Puls) of PD
                        };

                        ushort qQ = 0;
                        ushort phil = 0;


                        // This only warns: the pulses are still read and kept.
                        if (no_of_pulses_per_cycle > 1000)
                        {
                            MessageBox.Show("unplausieble Daten: ia >1000");
                        }

                        for (var i = 0; i < no_of_pulses_per_cycle; i++)
                        {
                            PD_Puls pd_pulse = new PD_Puls();
                            switch (structur_version)
                            {
                                case 0:

                                    // A negative byte keeps its low 7 bits, so -1 (0xFF) gives 127
                                    // and not 1.
                                    sbyte qh = br.ReadSByte();
                                    if (qh > 0)
                                        qQ = (ushort)qh;
                                    else
                                        qQ = (ushort)(qh & 0x7f);
                                    phil = br.ReadUInt16();
                                    break;
                                case 1:
                                    qQ = br.ReadByte();
                                    phil = br.ReadUInt16();
                                    break;
                                case 2:
                                    sbyte q = br.ReadSByte();
                                    if (q < 0)
                                        qQ = (ushort)(-q);
                                    else
                                        qQ = (ushort)q;
                                    phil = br.ReadUInt16();
                                    break;
                                default:
                                    qQ = br.ReadUInt16();
                                    phil = br.ReadUInt16();
                                    break;
                            }

                            pd_pulse.q = qQ;
                            pd_pulse.phi = phil;

                            pd_cycle.Pulses.Add(pd_pulse);//add actual Pulse (pd_puls) at the end of List(pd) of current cycle(pd_cyc)
                            if (qQ > max_Q)
                                max_Q = qQ;
                        }

                        pd_cycle.No_Pulses = pd_cycle.Pulses.Count;
                        pd_cycle.passed_cycles = cycles_counter;//add cycle counter
                        pd_cycle.Voltage = curr_cycle_test_voltage;
                        Data.Data.Add(pd_cycle);//|| add act cycle to List(Pd) of instance PD
                        // Exponential average with weight 0.05. For example, from m = 100, a cycle
                        // at 120 gives 101. The first 100 cycles are skipped so that the start
                        // from zero does not set the extremes.
                        m = 0.95 * m + 0.05 * pd_cycle.Voltage;
                        if (m > Data.Max_Voltage && counter_test > 100)
                            Data.Max_Voltage = m;
                        if (m < Data.Min_Voltage && counter_test > 100)
                            Data.Min_Voltage = m;
                    }
                    else
                    {
                        no_e = 1;
                    }
                }

                //*************************************************************************
                //*************************************************************************
                //*************************************************************************
                //*************************************************************************
                Data.Name = fileName;
                // With 100 cycles or fewer no average counted, so there is no minimum either.
                if (counter_test <= 100) Data.Min_Voltage = 0;
                // The extremes are stored in raw units until here. The scaling is done once, after
                // all cycles are read.
                Data.Max_Voltage *= Data.Calibration_factor_Voltage;
                Data.Min_Voltage *= Data.Calibration_factor_Voltage;
                Data.TE_Einsatz /= 1.414213; //in Volt RMS
                Data.TE_Aussatz /= 1.414213; //in Volt RMS
                // For files with a .kon extension, the inception and extinction voltages come from
                // the measured voltage, not from the header. If the voltage spread is more than 10
                // %, the minimum is set to 90 % of the maximum.
                if (string.Equals(Path.GetExtension(fileName), ".kon", StringComparison.OrdinalIgnoreCase))
                {
                    if (((Data.Max_Voltage - Data.Min_Voltage) / Data.Max_Voltage) > .1) //wennn es keine geschalteten Daten gibt
                        Data.Min_Voltage = Data.Max_Voltage * 0.9;
                    Data.TE_Einsatz = Data.Min_Voltage;
                    Data.TE_Aussatz = Data.Min_Voltage;

                }


            }
            catch (Exception except)
            {
                // End of stream is expected on a truncated file. The data read so far is then kept
                // and the version is returned.
                if (except is not EndOfStreamException)
                {
                    MessageBox.Show(except.Message);
                    return -1;
                }
            }

            return structur_version;
        }


        //**********************************************************************
        //  Lesen Der TE-Einsatz und TE-Aussatz Daten aus der Kommentarzeile in kV!!!!!!!!!!
        public static int Find_Daten_TE_Einsatz(string hKomText, out double teEinsatz, out double teAussatz)
        {
            teEinsatz = 0.0;
            teAussatz = 0.0;

            // Finde die Position des Schlüsselworts "Einsetzspannung:" im Kommentartext
            int posEinsatz = hKomText.IndexOf("Einsetzspannung: ");
            if (posEinsatz == -1)
                return 0;

            // Verschiebe die Position um die Länge des Schlüsselworts
            posEinsatz += "Einsetzspannung: ".Length;

            // Finde die Position des nächsten Leerzeichens nach dem Schlüsselwort
            int endPosEinsatz = hKomText.IndexOf(' ', posEinsatz);
            if (endPosEinsatz == -1) // Falls kein Leerzeichen gefunden wird, setze die Endposition auf das Ende des Kommentartexts
                endPosEinsatz = hKomText.Length;

            // Extrahiere den numerischen Teil der Einsetzspannung und konvertiere ihn in kV
            string einsetzText = hKomText.Substring(posEinsatz, endPosEinsatz - posEinsatz).Trim();
            teEinsatz = double.Parse(einsetzText, CultureInfo.InvariantCulture);

            // Finde die Position des Schlüsselworts "Aussetzspannung:" im Kommentartext
            int posAussatz = hKomText.IndexOf("Aussetzspannung: ");
            if (posAussatz == -1)
                return 1;

            // Verschiebe die Position um die Länge des Schlüsselworts
            posAussatz += "Aussetzspannung: ".Length;

            // Finde die Position des nächsten Leerzeichens nach dem Schlüsselwort
            int endPosAussatz = hKomText.IndexOf(' ', posAussatz);
            if (endPosAussatz == -1) // Falls kein Leerzeichen gefunden wird, setze die Endposition auf das Ende des Kommentartexts
                endPosAussatz = hKomText.Length;

            // Extrahiere den numerischen Teil der Aussetzspannung und konvertiere ihn in kV
            string aussetzText = hKomText.Substring(posAussatz, endPosAussatz - posAussatz).Trim();
            teAussatz = double.Parse(aussetzText, CultureInfo.InvariantCulture);

            return 2;
        }

        //**********************************************************************
    }
}
