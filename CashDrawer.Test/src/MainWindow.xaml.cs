/*
 * Runs a test window for a USB cash drawer: a combo box picks drawer 0 to 7, a button opens it,
 * and a one-second timer polls its status. Every path ends in RefreshStatus, which turns the
 * returned DrawerStatus into a French label and an LED color. All handlers share one
 * UsbCashDrawer, whose DrawerNumber is changed in place when the selection changes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Timers;
using CashDrawer.Core;

namespace CashDrawer.Test
{
    /// <summary>
    /// Logique d'interaction pour MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        private readonly UsbCashDrawer _driver;
        private readonly Timer _timer;

        public MainWindow()
        {
            InitializeComponent();

            // The driver must exist before InitCombobox runs, because it reads the status. It
            // starts on drawer 0 to match the combo box default.
            _driver = new UsbCashDrawer(0);

            // This runs before SelectionChanged is subscribed, so setting the default index raises
            // no handler call.
            InitCombobox();

            // Check for drawer number changes
            drawerNumberComboBox.SelectionChanged += DrawerNumberComboBox_SelectionChanged;

            // Timer for status update
            _timer = new Timer(1000);
            _timer.Elapsed += Timer_Elapsed;
            _timer.Start();
            
        }

        private void InitCombobox()
        {
            // Populate combobox with drawer numbers 0 to 7
            for (int i = 0; i < 8; i++)
            {
                drawerNumberComboBox.Items.Add(i);
            }

            // Default is drawer 0
            drawerNumberComboBox.SelectedIndex = 0;


            // The selection handler is not attached yet, so the initial status has to be read and
            // shown here.
            DrawerStatus drawerStatus = _driver.GetStatus();
            RefreshStatus(drawerStatus);
        }


        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // System.Timers.Timer raises Elapsed on a thread-pool thread, so the driver read and
                // the brush and text updates are marshalled to the UI thread, where the click and
                // selection handlers also call the driver; touching the controls directly would throw.
                this.status.Dispatcher.Invoke(() =>
                {
                    DrawerStatus status = _driver.GetStatus();

                    // Status led
                    RefreshStatus(status);

                });

            }
            catch (Exception ex)
            {
                // Dispatcher.Invoke rethrows exceptions raised inside the delegate, so a GetStatus
                // failure reaches this catch.
                MessageBox.Show(ex.Message, Title, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void DrawerNumberComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // The items are boxed ints, so the cast unboxes the drawer number. The driver is
                // switched before the status is read, so the display shows the new drawer.
                _driver.DrawerNumber = (int)drawerNumberComboBox.SelectedItem;
                DrawerStatus status = _driver.GetStatus();
                RefreshStatus(status);

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Title, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void OpenDrawer_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Open returns the resulting status, so no separate GetStatus call is needed.
                DrawerStatus status = _driver.Open();
                RefreshStatus(status);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Title, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void RefreshStatus(DrawerStatus status)
        {
            // The status parameter hides the TextBlock field of the same name, so this.status is
            // needed to reach the control.
            this.status.Text = GetStatusText(status);
            statusLed.Fill = GetStatusColor(status);
        }

        private String GetStatusText(DrawerStatus status)
        {
            switch (status)
            {
                case DrawerStatus.NotConnected: return "Non connecté";
                case DrawerStatus.Closed: return "Fermé";
                case DrawerStatus.Open: return "Ouvert";
                case DrawerStatus.WasAlreadyOpen: return "Etait déjà ouvert";
                // Values outside the four named cases format as their enum name, or as their
                // number if undefined.
                default: return string.Format("Etat inconnu : {0}", status);
            }
        }

        private Brush GetStatusColor(DrawerStatus status)
        {
            switch (status)
            {
                case DrawerStatus.NotConnected: return new SolidColorBrush(Colors.Gray);
                case DrawerStatus.Closed: return new SolidColorBrush(Colors.Blue ); // Indicate closed and ready for use
                case DrawerStatus.Open: return new SolidColorBrush(Colors.LimeGreen); // Indicate open
                case DrawerStatus.WasAlreadyOpen: return new SolidColorBrush(Colors.Orange);
                // A new brush is created on each call, and red marks any status without its own
                // case.
                default: return new SolidColorBrush(Colors.Red);
            }
        }


    }
}
