/*
 * Copies the current license status from the shared license check into bindable properties once,
 * when the model is created. The setters do not raise PropertyChanged, so a change shows in the
 * view only when OnPropertyChanged is called with that property's name.
 */
using GeoTransformerWPFApp.AppData;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace GeoTransformerWPFApp.Models
{
    class AccountModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public string Email { get; set; }
        public string Licensekey { get; set; }
        public DateTime Validuntil { get; set; }
        public bool Trialversion { get; set; }
        public bool Fullversion { get; set; }

        public AccountModel()
        {
            // Takes a single snapshot, so later license changes are not reflected here.
            LicenseStatus actualLicense = CheckLicense.GetCheckLicenseInstance().GetActualLicenseStatus();
            Email = actualLicense.License.Email;
            Licensekey = actualLicense.License.Licensekey;
            Trialversion = actualLicense.Trialversion;
            Fullversion = actualLicense.Fullversion;
            Validuntil = actualLicense.License.ValidUntil;
        }

        protected void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the event is null, and nothing is raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
