/*
 * Main window that owns one PD_Data object and hands that same instance to the measurement, chart
 * and Classification windows it opens. The constructor fills Data with defaults and user settings.
 * Open reads a binary file into Data on a worker thread. Save first derives voltage limits from
 * the cycles and then writes Data in a binary layout that the reader follows field by field. Files
 * with a different leading string go to Read_old_PD_data. Each child window is placed over the
 * content area, and most chart and classification items require more than 10 loaded cycles.
 */
using System.Diagnostics;
using System.IO;
using System.Windows;

namespace Teddy
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {   
        /// <summary>
        /// Shared with every window opened from the menu, so a file load or a measurement replaces
        /// what those windows see.
        /// </summary>
        public PD_Data Data;
        /// <summary>
        /// Set only once, in MainWindow_Loaded; resizing the window does not update it.
        /// </summary>
        public double width;
        public double height;

        public MainWindow()
        {
            InitializeComponent();
            this.WindowState = WindowState.Maximized;
            // ActualWidth and ActualHeight are only meaningful after layout, so they are captured
            // in the Loaded event rather than here.
            this.Loaded += MainWindow_Loaded;

            Data = new PD_Data();
            Data.Data = new List<PD_Cycle>();
            Data.Name = "";
            Data.Date = "";
            // Both calibration factors come from the user settings at startup. A loaded file later
            // overwrites them with the values stored in it.
            Data.Calibration_factor_Charge = Properties.Settings.Default.CalibrationFaktorCharge;
            Data.Calibration_factor_Voltage = Properties.Settings.Default.CalibrationFaktorVoltage;

            // dB_Scale decides the unit label: true gives "dBuV", false gives "pC".
            Data.dB_Scale = Properties.Settings.Default.dBuV_Unites;
            if (Data.dB_Scale) { Data.Unite = "dBuV"; }
            else { Data.Unite = "pC"; }

            Data.resolution = 12;

            Data.LOGARITHMIC_DECADES = Constants.LOGARITHMIC_DECADES;
            // Starting at 0 keeps TE_Einsatz below 1, which lets WriteListOfListsToFile fill it
            // and TE_Aussatz from the measured voltages on the first save.
            Data.TE_Einsatz = 0;
            Data.TE_Aussatz = 0;
            Data.Max_Voltage = 0;
            Data.Min_Voltage = 0;

            // Runs a hidden cmd.exe that uses subst to map drive X: to a local folder.
            ProcessStartInfo infocomand = new ProcessStartInfo()
            {
                WindowStyle = ProcessWindowStyle.Hidden,
                FileName = "cmd.exe",
                Arguments = @"/c subst X: ""C:\Users\user1\Documents\Visual Studio 2019\Projects"""
            };
            // Process.Start is neither awaited nor checked, so the constructor continues at once
            // whether or not the mapping succeeds.
            Process.Start(infocomand);
        }

        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            width = ActualWidth;
            height = ActualHeight;
        }

        # region file_system

        /// <summary>
        /// The file is read on a worker thread so the progress bar can show; the bar is hidden
        /// again once the read finishes or fails.
        /// </summary>
        private async void MenueItemOpen_Click(object sender, RoutedEventArgs e)

        {
            Microsoft.Win32.OpenFileDialog ofd = new Microsoft.Win32.OpenFileDialog();
            // Offers the .nte, .ote and .kon extensions plus all files. ReadListOfListsFromFile
            // decides the actual format from the file's leading string, not from the extension.
            ofd.Filter = "TE files (*.nte; *.ote; *.kon)|*.nte;*.ote;*.kon| All files (*.*)|*.*";
            ofd.Title = "Please select an Filname to store the data.";
            ofd.DefaultExt = "nte";
            ofd.ValidateNames = true;

            // ShowDialog returns a nullable bool, so a cancelled dialog (false) and a null result
            // both skip loading.
            if (ofd.ShowDialog(this) == true)

            {
                LoadingProgressBar.Visibility = Visibility.Visible; // Show the progress bar

                // Asynchronously read the list of lists from the file
                try
                {
                    // The read runs on the thread pool and fills the shared Data there. Any
                    // exception it throws is rethrown at this await and shown in the message box.
                    await Task.Run(() => ReadListOfListsFromFile(Data, ofd.FileName));
                }
                catch (Exception ex) { MessageBox.Show(ex.Message); }

                LoadingProgressBar.Visibility = Visibility.Hidden; // Hide the progress bar
            }
        }

        private void MenueItemSave_Click(object sender, RoutedEventArgs e)
        {
            Save_file();
        }

        public void Save_file()
        {
            // Only null is rejected. An empty list passes and is saved as a file with zero cycles.
            if (Data.Data != null)
            {
                Microsoft.Win32.SaveFileDialog sfd = new Microsoft.Win32.SaveFileDialog();
                sfd.Filter = "new TE files (*.nte)|*.nte";
                sfd.Title = "Please select an Filname to store the data.";
                sfd.DefaultExt = "nte";
                sfd.ValidateNames = true;

                if (sfd.ShowDialog(this) == true)
                {
                    LoadingProgressBar.Visibility = Visibility.Visible; // Show the progress bar

                    // Write the list of lists to the file
                    try
                    {
                        // Runs synchronously on the UI thread, unlike the load.
                        WriteListOfListsToFile(Data, sfd.FileName);
                    }
                    catch (Exception ex) { MessageBox.Show(ex.Message); }

                    LoadingProgressBar.Visibility = Visibility.Hidden; // Hide the progress bar
                }
            }
            else { MessageBox.Show(" No data Measured yet"); }
        }

        private void MenueItemMeasure_Click(object sender, RoutedEventArgs e)
        {
            // The unit settings are re-read before each measurement, so a change in the settings
            // since startup applies to the next run.
            Data.dB_Scale = Properties.Settings.Default.dBuV_Unites;
            Data.resolution = 12;
            if (Data.dB_Scale) { Data.Unite = "dBuV"; }
            else { Data.Unite = "pC"; }

            MeasurementWindow measurementWindow = new MeasurementWindow(Data, this);
            // The window is shown only when its myserialPort is set. Otherwise it is constructed
            // but never displayed.
            if  (measurementWindow is not null && measurementWindow.myserialPort is not null) { 
             measurementWindow.Owner = this;
            // Puts the child window's top edge at the content area, below the main window's upper
            // part. Example: Top 0, ActualHeight 1080 and a content area 1000 high give Top 80 and
            // Height 1000. Every chart and classification handler below uses the same placement.
            measurementWindow.Top = this.Top + this.ActualHeight - ContentArea.ActualHeight;
            measurementWindow.Left = this.Left;
            measurementWindow.Width = this.Width;
            measurementWindow.Height = ContentArea.ActualHeight;

          
            measurementWindow.Show();
            }
        }

        #endregion file_system

        #region Barcharts

        private void MenueItemPRPD_Click(object sender, RoutedEventArgs e)
        {
            // More than 10 cycles are required. With exactly 10, the message is shown instead of
            // the chart.
            if (Data.Data.Count > 10)
            {
                // The integer passed to PRPD_Window selects what it draws: 1 here, 3 for PRPT and
                // 2 for DQDT.
                PRPD_Window PRPD_Wind = new PRPD_Window(Data, 1);
                PRPD_Wind.Owner = this;
                PRPD_Wind.Top = this.Top + this.ActualHeight - ContentArea.ActualHeight;
                PRPD_Wind.Left = this.Left;
                PRPD_Wind.Width = this.Width;
                PRPD_Wind.Height = ContentArea.ActualHeight;
                PRPD_Wind.Show();
            }
            else
            {
                MessageBox.Show(" No data Measured or loaded yet");
            }
        }

        private void MenueItemPRPT_Click(object sender, RoutedEventArgs e)
        {
            if (Data.Data.Count > 10)
            {
                PRPD_Window PRPD_Wind = new PRPD_Window(Data, 3);
                PRPD_Wind.Owner = this;
                PRPD_Wind.Top = this.Top + this.ActualHeight - ContentArea.ActualHeight;
                PRPD_Wind.Left = this.Left;
                PRPD_Wind.Width = this.Width;
                PRPD_Wind.Height = ContentArea.ActualHeight;
                PRPD_Wind.Show();
            }
            else
            {
                MessageBox.Show(" No data Measured or loaded yet");
            }
        }

        private void MenueItemDQDT_Click(object sender, RoutedEventArgs e)
        {
            if (Data.Data.Count > 10)
            {
                PRPD_Window PRPD_Wind = new PRPD_Window(Data, 2);
                PRPD_Wind.Owner = this;
                PRPD_Wind.Top = this.Top + this.ActualHeight - ContentArea.ActualHeight;
                PRPD_Wind.Left = this.Left;
                PRPD_Wind.Width = this.Width;
                PRPD_Wind.Height = ContentArea.ActualHeight;
                PRPD_Wind.Show();
            }
            else
            {
                MessageBox.Show(" No data Measured or loaded yet");
            }
        }

        private void MenueItemQU_Click(object sender, RoutedEventArgs e)
        {
            if (Data.Data.Count > 10)
            {
                // Only this handler catches exceptions thrown while building or showing its
                // window, and reports them in a message box.
                try
                {
                    Graph_Window Graph_Wind = new Graph_Window(Data, true);
                    Graph_Wind.Owner = this;
                    Graph_Wind.Top = this.Top + this.ActualHeight - ContentArea.ActualHeight;
                    Graph_Wind.Left = this.Left;
                    Graph_Wind.Width = this.Width;
                    Graph_Wind.Height = ContentArea.ActualHeight;
                    Graph_Wind.Show();
                }
                catch(Exception ex) {
                    MessageBox.Show(ex.Message);
                }
            }
            else
            {
                MessageBox.Show(" No data Measured or loaded yet");
            }
        }

        private void MenueItemQT_Click(object sender, RoutedEventArgs e)
        {
            if (Data.Data.Count > 10)
            {
                Graph_Window Graph_Wind = new Graph_Window(Data, false);
                Graph_Wind.Owner = this;
                Graph_Wind.Top = this.Top + this.ActualHeight - ContentArea.ActualHeight;
                Graph_Wind.Left = this.Left;
                Graph_Wind.Width = this.Width;
                Graph_Wind.Height = ContentArea.ActualHeight;
                Graph_Wind.Show();
            }
            else
            {
                MessageBox.Show(" No data Measured or loaded yet");
            }
        }

        private void MenueItemRootCause_Click(object sender, RoutedEventArgs e)
        {
            if (Data.Data.Count > 10)
            {
                // Classification takes a mode number. This root-cause item passes 1, and the
                // handlers below pass 2, 3, 5 and 4.
                Classification Classification_Wind = new Classification(Data, 1);
                Classification_Wind.Owner = this;
                Classification_Wind.Top = this.Top + this.ActualHeight - ContentArea.ActualHeight;
                Classification_Wind.Left = this.Left;
                Classification_Wind.Width = this.Width;
                Classification_Wind.Height = ContentArea.ActualHeight;
                Classification_Wind.Show();
            }
            else
            {
                MessageBox.Show(" No data Measured or loaded yet");
            }
        }

        private void MenueItemVoltage_Click(object sender, RoutedEventArgs e)
        {
            // Unlike the root-cause item, this handler has no cycle-count check, so the window
            // opens even with no data. The same holds for the training and cross-validation items.
            Classification Classification_Wind = new Classification(Data, 2);
            Classification_Wind.Owner = this;
            Classification_Wind.Top = this.Top + this.ActualHeight - ContentArea.ActualHeight;
            Classification_Wind.Left = this.Left;
            Classification_Wind.Width = this.Width;
            Classification_Wind.Height = ContentArea.ActualHeight;
            Classification_Wind.Show();
        }

        private void MenueItemTrain_Classification_Click(object sender, RoutedEventArgs e)
        {
            Classification Classification_Wind = new Classification(Data, 3);
            Classification_Wind.Owner = this;
            Classification_Wind.Top = this.Top + this.ActualHeight - ContentArea.ActualHeight;
            Classification_Wind.Left = this.Left;
            Classification_Wind.Width = this.Width;
            Classification_Wind.Height = ContentArea.ActualHeight;
            Classification_Wind.Show();
        }

        private void MenueItemCrossValidateClassification_Click(object sender, RoutedEventArgs e)
        {
            Classification Classification_Wind = new Classification(Data, 5);
            Classification_Wind.Owner = this;
            Classification_Wind.Top = this.Top + this.ActualHeight - ContentArea.ActualHeight;
            Classification_Wind.Left = this.Left;
            Classification_Wind.Width = this.Width;
            Classification_Wind.Height = ContentArea.ActualHeight;
            Classification_Wind.Show();
        }

        private void MenueItemCrossValidatePrediction_Click(object sender, RoutedEventArgs e)
        {
            Classification Classification_Wind = new Classification(Data, 4);
            Classification_Wind.Owner = this;
            Classification_Wind.Top = this.Top + this.ActualHeight - ContentArea.ActualHeight;
            Classification_Wind.Left = this.Left;
            Classification_Wind.Width = this.Width;
            Classification_Wind.Height = ContentArea.ActualHeight;
            Classification_Wind.Show();
        }

        private void MenueItem_Options_Click(object sender, RoutedEventArgs e)
        {
            // Opened without an owner or any placement, unlike the other windows.
            var optionswind = new Options_Menue();
            optionswind.Show();
        }

        #endregion Barcharts

        /// <summary>
        /// Updates Max_Voltage, Min_Voltage and possibly TE_Einsatz and TE_Aussatz in Data before
        /// the file is opened. A write that fails afterwards still leaves those fields changed.
        /// </summary>
        private void WriteListOfListsToFile(PD_Data Data, string filePath)
        {
            // Calculate meassurement Parameters:
            double max_val = 0;
            // Starts high so the first calibrated voltage above 2 becomes the minimum. Values of 2
            // or less never count. If no value exceeds 2, Min_Voltage is stored as 1000000, which
            // exceeds max_val and skips the onset rule below. Example: calibrated voltages 1.5 and
            // 50 give max 50 and min 50.
            double min_val = 1000000;
            foreach (PD_Cycle item in Data.Data)
            {
                // Each cycle's raw voltage is multiplied by Calibration_factor_Voltage. The limits
                // are therefore in calibrated units, while the per-cycle Voltage is written
                // uncalibrated.
                double value = (item.Voltage) * Data.Calibration_factor_Voltage;
                if (value > max_val) { max_val = value; }
                if (value < min_val && value > 2) { min_val = value; }
            }
            Data.Max_Voltage = max_val;
            Data.Min_Voltage = min_val;
            // The onset and extinction values are filled in only when no onset of at least 1 is
            // set yet, a minimum was found and the spread is under 20 %. Example: calibrated
            // voltages 10 and 11 give (11-10)/10 = 0.1, so both become 10. Voltages 10 and 15
            // give 0.5 and leave them unchanged.
            if (Data.TE_Einsatz < 1 && min_val <= max_val && (max_val - min_val) / min_val < 0.2)
            { Data.TE_Einsatz = min_val; Data.TE_Aussatz = min_val; }

            // schreiben
            using (FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                using (BinaryWriter writer = new BinaryWriter(fs))
                {
                    // Format marker. BinaryWriter writes strings with a length prefix, and
                    // ReadListOfListsFromFile compares this exact text to choose between this
                    // layout and the older reader.
                    writer.Write("new PD Dataformat 2024");

                    // The stored name is replaced by the target file name on every save.
                    Data.Name = Path.GetFileName(filePath);
                    writer.Write(Data.Name);
                    // Only a null date is replaced, with the current time formatted by the local
                    // culture.
                    if (Data.Date == null) { Data.Date = DateTime.Now.ToString(); }
                    writer.Write(Data.Date);
                    // Field order and types here define the file layout.
                    // ReadListOfListsFromFile reads them back in the same order, so both must
                    // change together.
                    writer.Write(Data.Calibration_factor_Charge);
                    writer.Write(Data.Calibration_factor_Voltage);
                    writer.Write(Data.Unite);
                    writer.Write(Data.dB_Scale);
                    // Written as Int32 because the reader uses ReadInt32 for it.
                    writer.Write(Data.resolution);
                    writer.Write(Data.TE_Einsatz);
                    writer.Write(Data.TE_Aussatz);
                    writer.Write(Data.Max_Voltage);
                    writer.Write(Data.Min_Voltage);

                    // Written as Int32 and read back with ReadInt32 as the number of cycle records
                    // that follow.
                    writer.Write(Data.Data.Count); // Schreibe die Anzahl der Listen in der äußeren Liste

                    foreach (PD_Cycle innerList in Data.Data)
                    {
                        // This count, not No_Pulses, tells the reader how many q/phi pairs follow.
                        // No_Pulses is stored separately and is not checked against it.
                        writer.Write(innerList.Pulses.Count); // Schreibe die Anzahl der Elemente in der inneren Liste
                        writer.Write(innerList.No_Pulses);
                        writer.Write(innerList.Voltage);

                        foreach (PD_Puls item in innerList.Pulses)
                        {
                            // The reader takes q and phi back as UInt16 each, so the written
                            // values must stay two-byte unsigned for the layout to line up.
                            writer.Write(item.q);
                            writer.Write(item.phi);
                        }
                    }

                    fs.Flush(); // Flush buffered data to the file
                }
            }
        }

        private void ReadListOfListsFromFile(PD_Data Data, string filePath)
        {
            // FileShare.Read lets other readers open the file while it is being parsed.
            using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                using (BinaryReader reader = new BinaryReader(fs))
                {
                    // Clears the existing cycles before anything is read. A file that fails
                    // partway leaves Data with the header fields read so far and whatever cycles
                    // were added up to that point.
                    if (Data.Data != null) { Data.Data.Clear(); }
                    var versioncode = reader.ReadString();

                    // Any other leading string is treated as the older format, and the whole load
                    // is handed to Read_old_PD_data.Read_Test_File by file path.
                    if (versioncode != "new PD Dataformat 2024") // = old file view old functions
                    {
                        Read_old_PD_data.Read_Test_File(filePath, Data);
                        return;
                    }
                    Data.Name = reader.ReadString();
                    Data.Date = reader.ReadString();
                    Data.Calibration_factor_Charge = reader.ReadDouble();
                    Data.Calibration_factor_Voltage = reader.ReadDouble();
                    Data.Unite = reader.ReadString();
                    Data.dB_Scale = reader.ReadBoolean();
                    Data.resolution = reader.ReadInt32();
                    Data.TE_Einsatz = reader.ReadDouble();
                    Data.TE_Aussatz = reader.ReadDouble();
                    Data.Max_Voltage = reader.ReadDouble();
                    Data.Min_Voltage = reader.ReadDouble();

                    // A new list replaces the cleared one, so any code still holding the old list
                    // reference sees an empty list rather than the loaded cycles.
                    Data.Data = new List<PD_Cycle>();
                    int outerListCount = reader.ReadInt32(); // Lese die Anzahl der Listen in der äußeren Liste

                    // Each cycle record in the file is a 16-byte header (Int32 pulse count, Int32
                    // No_Pulses, Double voltage) followed by 4 bytes per pulse. Example: a cycle
                    // with 3 pulses takes 16 + 12 = 28 bytes.
                    for (int i = 0; i < outerListCount; i++)
                    {
                        PD_Cycle A_Cycle = new PD_Cycle();
                        A_Cycle.Pulses = new List<PD_Puls>();

                        int innerListCount = reader.ReadInt32(); // Lese die Anzahl der Elemente in der inneren Liste
                        A_Cycle.No_Pulses = reader.ReadInt32();
                        A_Cycle.Voltage = reader.ReadDouble();

                        for (int j = 0; j < innerListCount; j++)
                        {
                            PD_Puls pd_puls = new PD_Puls();
                            pd_puls.q = reader.ReadUInt16();
                            pd_puls.phi = reader.ReadUInt16();
                            A_Cycle.Pulses.Add(pd_puls);
                        }
                        Data.Data.Add(A_Cycle);
                    }
                }
            }
        }

        public void DisableMenu()
        {
            // Disables the whole main menu at once, so every menu item is blocked together until
            // EnableMenu is called.
            MainMenu.IsEnabled = false;
        }

        public void EnableMenu()
        {
            this.MainMenu.IsEnabled = true;
        }
    }
}
