using System.ComponentModel;
using System.IO;
using System.IO.Ports;
using System.Windows;

namespace Teddy
{
    /// <summary>
    /// Interaction logic for MeasurementWindow.xaml
    /// </summary>
    public partial class MeasurementWindow : Window
    {
        /// <summary>
        /// Stays null when no serial port is listed; MainWindow then does not show the window.
        /// </summary>
        public SerialPort? myserialPort;
        private PD_Data Data;
        private MainWindow Main;
        private bool measuring = false;

        public MeasurementWindow(PD_Data Dat, MainWindow main)
        {
            InitializeComponent();
            Data = Dat;
            Main = main;

            string[] ports = SerialPort.GetPortNames();
            if (ports.Length == 0)
            {
                MessageBox.Show(" No serial port found");
                return;
            }
            myserialPort = new SerialPort(ports[0], 115200);
            ShowState();
        }

        private void ShowState()
        {
            PortState.Text = myserialPort!.PortName + "    " + Data.Data.Count + " cycles measured";
        }

        /// <summary>
        /// Measures into the shared list, so Save and the diagrams see the measured set once
        /// measuring has stopped.
        /// </summary>
        private async void Start_Click(object sender, RoutedEventArgs e)
        {
            if (measuring) return;

            // A measurement starts a new set, with the header that MainWindow gives a new set.
            Data.Data.Clear();
            Data.Name = "";
            Data.Date = DateTime.Now.ToString();
            Data.Calibration_factor_Charge = Properties.Settings.Default.CalibrationFaktorCharge;
            Data.Calibration_factor_Voltage = Properties.Settings.Default.CalibrationFaktorVoltage;
            Data.TE_Einsatz = 0;
            Data.TE_Aussatz = 0;
            Data.Max_Voltage = 0;
            Data.Min_Voltage = 0;
            myserialPort!.Open();
            myserialPort.Write("S"); // start
            measuring = true;
            Main.DisableMenu();
            ShowState();

            try
            {
                await Task.Run(() => Read_Cycles());
            }
            catch (Exception ex)
            {
                // Closing the port on Stop ends the read with an exception; only a failure while
                // still measuring is reported.
                if (measuring)
                {
                    MessageBox.Show(ex.Message);
                    Stop_Measuring();
                }
            }
        }

        /// <summary>
        /// Reads cycle records in the layout of one cycle of the newest old-format recordings
        /// (see Read_old_PD_data.Read_Test_File, structur_version > 2), little-endian.
        /// </summary>
        private void Read_Cycles()
        {
            BinaryReader reader = new BinaryReader(myserialPort!.BaseStream);
            while (measuring)
            {
                PD_Cycle pd_cycle = new PD_Cycle { Pulses = new List<PD_Puls>() };
                pd_cycle.passed_cycles = reader.ReadUInt16();
                pd_cycle.Voltage = reader.ReadUInt16();
                reader.ReadUInt16();
                var no_of_pulses_per_cycle = reader.ReadUInt16();
                reader.ReadBytes(16); // eight unused words

                for (var i = 0; i < no_of_pulses_per_cycle; i++)
                {
                    PD_Puls pd_pulse = new PD_Puls();
                    pd_pulse.q = reader.ReadUInt16();
                    pd_pulse.phi = reader.ReadUInt16();
                    pd_cycle.Pulses.Add(pd_pulse);
                }
                pd_cycle.No_Pulses = pd_cycle.Pulses.Count;

                Dispatcher.Invoke(() =>
                {
                    Data.Data.Add(pd_cycle);
                    ShowState();
                });
            }
        }

        private void Stop_Measuring()
        {
            if (!measuring) return;
            measuring = false;
            myserialPort!.Write("E"); // end
            myserialPort.Close();
            Main.EnableMenu();
        }

        private void Stop_Click(object sender, RoutedEventArgs e)
        {
            Stop_Measuring();
        }

        private void Window_Closing(object? sender, CancelEventArgs e)
        {
            Stop_Measuring();
        }
    }
}
