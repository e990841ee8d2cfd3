/*
 * Checks an e-mail and licence key at the licence service and shows the service's answer in a
 * MahApps dialog over the main window. The view binds to an AccountModel, which is replaced after
 * every answered check so that the bindings show the state as it then stands. A failed call leaves
 * the model as it was and shows the error's message instead.
 */
using GeoTransformerWPFApp.AppData;
using GeoTransformerWPFApp.Models;
using GeoTransformerWPFApp.Resources;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using System;
using System.Windows;
using System.Windows.Controls;

namespace GeoTransformerWPFApp.Views
{
    /// <summary>
    /// Shows the licence state and checks an e-mail and key at the licence service.
    /// </summary>
    public partial class AccountControl : UserControl
    {
        public AccountControl()
        {
            InitializeComponent();
            DataContext = new AccountModel();
        }

        private async void btnCheckLicense_Click(object sender, RoutedEventArgs e)
        {
            MetroWindow metroWindow = Application.Current.MainWindow as MetroWindow;
            try
            {
                LicenseCheckResult result = await CheckLicense.GetCheckLicenseInstance().IsLicenseKeyValidAtServer(email.Text, licensekey.Text);
                DataContext = new AccountModel();
                await DialogManager.ShowMessageAsync(metroWindow, Text.account_license_check, result.Message);
            }
            catch (Exception ex)
            {
                await DialogManager.ShowMessageAsync(metroWindow, Text.error_occured, ex.Message);
            }
        }
    }
}
