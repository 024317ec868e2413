/*
 * Lets the user choose between dBuV and pC units: the stored flag is loaded from application
 * settings into a Data object used as the window's binding source, and Save writes it back before
 * closing.
 */
using System.Windows;

namespace Teddy
{
    public partial class Options_Menue : Window
    {
        private Data _da = new Data();

        public Options_Menue()
        {
            InitializeComponent();

            // Assigning through the property also sets Unite to match the stored flag.
            _da.dBisPushed = Properties.Settings.Default.dBuV_Unites;
            DataContext = _da;
        }
        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            Properties.Settings.Default.dBuV_Unites = _da.dBisPushed;
            Properties.Settings.Default.Save();
            Properties.Settings.Default.Reload();

            Close();
        }

        private void Exit_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }

    internal class Data
    {
        public Data()
        {
            this.Unite = "dBuV";
            _dBpushed = true;
        }
        public string Unite { get; set; }

        private bool _dBpushed;
        /// <summary>
        /// dBisPushed and pCisPushed share one field, so they are always opposites; e.g. setting
        /// pCisPushed true stores false and sets Unite to pC.
        /// </summary>
        public bool dBisPushed
        {
            get { return _dBpushed; }
            set
            {
                _dBpushed = value;
                if (_dBpushed)
                    this.Unite = "dBuV";
                else
                    this.Unite = "pC";

            }
        }
        public bool pCisPushed
        {
            get { return !_dBpushed; }
            set
            {
                _dBpushed = !value;
                if (_dBpushed)
                    this.Unite = "dBuV";
                else
                    this.Unite = "pC";
            }
        }
    }
}
