/*
 * Saves the document of the GeoViewModel in the DataContext in the format picked from the list.
 * The format's id gives the extension for the save dialog and then selects the writer in
 * ExporterFactory.Export. After a successful write the control raises ShowHomeEvent, which bubbles
 * up to its parents. Any error while writing shows its message in a dialog, and then the event is
 * not raised.
 */
using GeoTransformerWPFApp.Models;
using GeoTransformerWPFApp.Resources;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using Microsoft.Win32;
using Obvaria.GeoLibrary;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace GeoTransformerWPFApp.Views
{
    /// <summary>
    /// Offers the formats that can hold the document and saves it in the chosen one.
    /// </summary>
    public partial class ExportControl : UserControl
    {
        public static readonly RoutedEvent ShowHomeEvent = EventManager.RegisterRoutedEvent("ShowHome", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ExportControl));

        public ExportControl()
        {
            InitializeComponent();
        }

        private async void btnSave_Click(object sender, RoutedEventArgs e)
        {
            FormatDescription format = formats.SelectedItem as FormatDescription;
            if (format == null)
            {
                return;
            }
            string extension = ExporterFactory.getFileExtension(format.Id);
            SaveFileDialog dialog = new SaveFileDialog();
            // With Name "GPX" and extension "gpx" the filter is "GPX|*.gpx": the dialog shows the
            // part before the bar and filters the files by the pattern after it.
            dialog.Filter = format.Name + "|*." + extension;
            dialog.DefaultExt = extension;
            if (dialog.ShowDialog() == true)
            {
                try
                {
                    using (Stream stream = dialog.OpenFile())
                    {
                        ExporterFactory.Export(((GeoViewModel)DataContext).GeoDoc, stream, format.Id);
                    }
                    RaiseEvent(new RoutedEventArgs() { RoutedEvent = ShowHomeEvent, Source = this });
                }
                catch (Exception ex)
                {
                    await DialogManager.ShowMessageAsync(Application.Current.MainWindow as MetroWindow, Text.error_occured, ex.Message);
                }
            }
        }
    }
}
