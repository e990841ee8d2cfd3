/*
 * Provides the start screen, which gates file opening on the license state and builds an open-file
 * filter from every format the parser factory reports. The chosen file is parsed on a background
 * thread while a cancelable progress dialog is shown. On success the document is stored in the
 * shared `GeoViewModel` and `ShowMap` is raised. `ShowMap` and `ShowExport` bubble up to the main
 * window, which switches the visible menu item. The buy-license button is hidden for full
 * versions.
 */
using GeoTransformerWPFApp.AppData;
using GeoTransformerWPFApp.Resources;
using GeoTransformerWPFApp.Models;
using Obvaria.GeoLibrary;
using Obvaria.GeoLibrary.GeoObjects;
using Microsoft.Win32;
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using MahApps.Metro.Controls;

namespace GeoTransformerWPFApp.Views
{
    public partial class HomeControl : UserControl
    {
        /// <summary>
        /// Bubble routing lets `MainWindow` handle these events with window-level handlers.
        /// </summary>
        public static readonly RoutedEvent ShowMapEvent = EventManager.RegisterRoutedEvent("ShowMap", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(HomeControl));
        public static readonly RoutedEvent ShowExportEvent = EventManager.RegisterRoutedEvent("ShowExport", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(HomeControl));
        /// <summary>
        /// Cleared after the first trial notice, so the hint appears only once per instance of this
        /// control.
        /// </summary>
        private bool ShowTrialHint = true;

        public HomeControl()
        {
            InitializeComponent();
            SetBuyLicenseButton();
        }


        private void SetBuyLicenseButton()
        {
            LicenseStatus licenseStatus = CheckLicense.GetCheckLicenseInstance().GetActualLicenseStatus();
            // The button is hidden only for a full version; `Visibility.Hidden` keeps its layout
            // space reserved.
            if (licenseStatus.Fullversion)
            {
                buttonBuyLicense.Visibility = Visibility.Hidden;
            }
        }

        private void btnBuyLicense_Click(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start("https://www.geo-vendor.example/geotransformer-lizenz.php");
        }

        /// <summary>
        /// Open file for editing
        /// </summary>
        /// <param name="sender">Control element</param>
        /// <param name="e">RoutedEventArgs that are created with this event</param>
        private async void btnOpenFile_Click(object sender, RoutedEventArgs e)
        {
            LicenseStatus licenseStatus = CheckLicense.GetCheckLicenseInstance().GetActualLicenseStatus();
            // Without a valid license a message is shown and the method returns before any file
            // dialog opens.
            if (!licenseStatus.Valid)
            {                
                await MahApps.Metro.Controls.Dialogs.DialogManager.ShowMessageAsync(GetMainWindow() as MahApps.Metro.Controls.MetroWindow,
                                GeoTransformerWPFApp.Resources.Text.account_license_check,
                                GeoTransformerWPFApp.Resources.Text.home_please_buy_a_license);
                return;
            }
            if (licenseStatus.Trialversion && ShowTrialHint)
            {
                await MahApps.Metro.Controls.Dialogs.DialogManager.ShowMessageAsync(GetMainWindow() as MahApps.Metro.Controls.MetroWindow,
                                GeoTransformerWPFApp.Resources.Text.home_trial_hint, 
                                GeoTransformerWPFApp.Resources.Text.home_trial_hint_text);
                ShowTrialHint = false;
            }
            OpenFileDialog dialog = new OpenFileDialog();
            var formatDescriptions = ParserFactory.getAvailableFormats();
            // For the formats "gpx" and "kml" the filter becomes "Supported Formats|*.gpx;*.kml;";
            // with no formats it is just "Supported Formats|".
            StringBuilder filterString = new StringBuilder();
            filterString.Append("Supported Formats|");
            foreach(FormatDescription formatDescription in formatDescriptions)
            {
                filterString.Append("*.");
                filterString.Append(formatDescription.Fileextension);
                filterString.Append(";");
            }
            dialog.Filter = filterString.ToString();
            // `ShowDialog` returns `bool?`, so comparing with `true` treats both `false` and
            // `null` as "no file chosen".
            if (dialog.ShowDialog() == true)
            {
                string filename = dialog.FileName;
                Stream fileStream = dialog.OpenFile();

                // The DataContext must be a `GeoViewModel`; it is read before the awaits below.
                GeoViewModel model = (GeoViewModel)this.DataContext;

                var progressDialog = await MahApps.Metro.Controls.Dialogs.DialogManager.ShowProgressAsync(GetMainWindow() as MahApps.Metro.Controls.MetroWindow,
                                GeoTransformerWPFApp.Resources.Text.home_open_file,
                                GeoTransformerWPFApp.Resources.Text.home_please_wait,
                                false);
                // Cancelling only closes the dialog; the background parse keeps running, and its
                // result is dropped at the `IsCanceled` check.
                progressDialog.SetCancelable(true);
                progressDialog.Canceled += ProgressDialog_Canceled;
                progressDialog.SetIndeterminate();
                GeoDocument geoDoc;
                try
                {
                    // An exception thrown inside the `Task.Run` in `ParseData` resurfaces at this
                    // await and is caught below.
                    geoDoc = await ParseData(filename, fileStream);
                }
                catch (Exception ex)
                {
                    // an unreadable file closes the progress dialog and is reported
                    if (progressDialog.IsOpen)
                    {
                        await progressDialog.CloseAsync();
                    }
                    await MahApps.Metro.Controls.Dialogs.DialogManager.ShowMessageAsync(GetMainWindow() as MahApps.Metro.Controls.MetroWindow, GeoTransformerWPFApp.Resources.Text.error_occured, ex.Message);
                    return;
                }
                // The dialog may already have been closed by `ProgressDialog_Canceled`, so it is
                // closed only if still open.
                if (progressDialog.IsOpen)
                {
                    await progressDialog.CloseAsync();
                }
                // After a cancel, a successfully parsed document is discarded and the view stays
                // on the home screen.
                if (!progressDialog.IsCanceled)
                {
                    model.GeoDoc = geoDoc;
                    RaiseEvent(new RoutedEventArgs() { RoutedEvent = ShowMapEvent, Source = this });
                }
            }
        }

        /// <summary>
        /// Closes the progress dialog when the user cancels; the close is started but not awaited.
        /// </summary>
        private void ProgressDialog_Canceled(object sender, EventArgs e)
        {
            (sender as MahApps.Metro.Controls.Dialogs.ProgressDialogController).CloseAsync();
        }

        private void btnShowMap_Click(object sender, RoutedEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs() { RoutedEvent = ShowMapEvent, Source = this });
        }

        private void btnExport_Click(object sender, RoutedEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs() { RoutedEvent = ShowExportEvent, Source = this });
        }

        public event RoutedEventHandler ShowMap
        {
            add { AddHandler(ShowMapEvent, value); }
            remove { RemoveHandler(ShowMapEvent, value); }
        }

        public event RoutedEventHandler ShowExport
        {
            add { AddHandler(ShowExportEvent, value); }
            remove { RemoveHandler(ShowExportEvent, value); }
        }

        /// <summary>
        /// Runs `ParserFactory.Parse` on a thread-pool thread so the UI stays responsive. The
        /// captured result is returned once the task completes, and any exception propagates to the
        /// caller.
        /// </summary>
        private async Task<GeoDocument> ParseData(string filename, Stream filestream)
        {
            GeoDocument geoDoc = null;
            await Task.Run(() =>
            {
                geoDoc = ParserFactory.Parse(filename, filestream);
            });
            return geoDoc;
        }
        
        /// <summary>
        /// Takes the first window in the application's window collection as the dialog owner;
        /// callers cast it with `as`, giving null if it is not a `MetroWindow`.
        /// </summary>
        private static Window GetMainWindow()
        {
            return Application.Current.Windows[0];
        }
    }
}
