/*
 * Keeps license state in a JSON file named info.dat, resolved through LocalAppData, and checks
 * keys against a license server. One CheckLicense instance, handed out by GetCheckLicenseInstance,
 * reads and rewrites the whole Licensedata record on every access. LicenseStatus wraps a snapshot
 * of that record and derives trial and full-version flags from it. IsLicenseKeyValidAtServer first
 * stores the entered email and key as not yet valid, then posts them and stores the server's
 * verdict and expiry date. The trial clock starts when a fresh record is created.
 */
using Newtonsoft.Json;
using NLog;
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace GeoTransformerWPFApp.AppData
{
    /// <summary>
    /// Singleton: the constructor is private, so instances come only from GetCheckLicenseInstance.
    /// </summary>
    class CheckLicense
    {

        private static readonly string LICENSE_SERVER = "https://license-service.example/api/GeoTransformerLicenseCheck";
        private static readonly string FUNCTION_KEY = "<license-function-key>";

        private static readonly Logger sLogger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Guards the lazy creation of checkLicense so that concurrent first callers share one
        /// instance; only instance creation runs under this lock.
        /// </summary>
        private static readonly object lockObject = new object();

        private static readonly string DATA_FILENAME = "info.dat";

        private static CheckLicense checkLicense = null;
        private CheckLicense()
        {

        }

        public static CheckLicense GetCheckLicenseInstance()
        {
            lock (lockObject)
            {
                sLogger.Debug("going to ask for instance");
                if (checkLicense == null)
                {
                    sLogger.Debug("going to create a new instance");
                    checkLicense = new CheckLicense();
                }
                return checkLicense;
            }
        }

        /// <summary>
        /// Each call rereads the file, so the returned status is a snapshot; later writes do not
        /// change a LicenseStatus that was already returned.
        /// </summary>
        public LicenseStatus GetActualLicenseStatus()
        {
            LicenseStatus status = new LicenseStatus(GetLicensedata());
            return status;
        }

        /// <summary>
        /// Posts email, key and the running assembly version. On success it saves Valid and Until
        /// and returns the server result; on a non-success status it logs and throws. Errors raised
        /// by PostAsync itself reach the caller.
        /// </summary>
        public async Task<LicenseCheckResult> IsLicenseKeyValidAtServer(string email, string key)
        {
            var CheckLicenseData = new
            {
                email = email,
                licensekey = key,
                version = GetActualLicenseStatus().Assemblyversion
            };

            // The new credentials are saved with IsValidkey false before the request, so if the
            // call fails or throws, the stored record no longer counts as a full version until a
            // later check succeeds.
            UpdateLicenseData(email, key);

            String json = JsonConvert.SerializeObject(CheckLicenseData);

            HttpContent content = new StringContent(json, System.Text.Encoding.UTF8, "application/json");

            HttpClient httpClient = new HttpClient();
            httpClient.DefaultRequestHeaders.Add("x-functions-key", FUNCTION_KEY);

            HttpResponseMessage response = await httpClient.PostAsync(ServerAddress.Of(LICENSE_SERVER), content);

            if (response.IsSuccessStatusCode)
            {
                var result = JsonConvert.DeserializeObject<LicenseCheckResult>(response.Content.ReadAsStringAsync().Result);
                // Until is stored as ValidUntil; Fullversion needs both Valid true and Until not
                // yet passed.
                UpdateLicenseData(result.Valid, result.Until);
                return result;
            }
            else
            {
                sLogger.Warn("Http Return code for License check was " + response.StatusCode);
                throw new Exception("Oops, something went wrong during the license check " + response.StatusCode);
            }
        }

        /// <summary>
        /// Replaces the stored email and key and marks the key as unvalidated; Starttime and
        /// ValidUntil are kept from the existing record.
        /// </summary>
        private void UpdateLicenseData(string email, string key)
        {
            Licensedata lc = GetLicensedata();
            lc.Email = email;
            lc.Licensekey = key;
            lc.IsValidkey = false;
            lc.Lastvalidation = DateTime.Now;
            WriteLicenseData(lc);
        }

        /// <summary>
        /// Records the server verdict; the email and key written earlier stay as they are.
        /// </summary>
        private void UpdateLicenseData(bool isvalid, DateTime ValidUntil)
        {
            Licensedata lc = GetLicensedata();
            lc.IsValidkey = isvalid;
            lc.Lastvalidation = DateTime.Now;
            lc.ValidUntil = ValidUntil;
            WriteLicenseData(lc);
        }

        /// <summary>
        /// Creates and saves a fresh record when the file is missing, when its JSON cannot be
        /// parsed, or when it deserializes to null, so callers never get null. A fresh record
        /// restarts the trial, because Starttime is set to now. Only JsonException is caught; file
        /// access errors propagate.
        /// </summary>
        private Licensedata GetLicensedata()
        {
            string filepath = GetLicensePath();

            if (!File.Exists(filepath))
            {
                sLogger.Debug("going to write l file");
                WriteLicenseData(CreateLicensedata());
            }

            Licensedata result = null;
            try
            {
                result = JsonConvert.DeserializeObject<Licensedata>(File.ReadAllText(filepath));
            }
            catch (JsonException)
            {
                sLogger.Warn("stored license data could not be read");
            }

            if (result == null)
            {
                result = CreateLicensedata();
                WriteLicenseData(result);
            }

            return result;
        }

        /// <summary>
        /// Lastvalidation at DateTime.MinValue marks a record that was never checked; ValidUntil
        /// keeps its default DateTime.MinValue, so Fullversion is false.
        /// </summary>
        private Licensedata CreateLicensedata()
        {
            Licensedata lcd = new Licensedata();
            lcd.Starttime = DateTime.Now;
            lcd.Lastvalidation = DateTime.MinValue;
            lcd.IsValidkey = false;
            return lcd;
        }

        /// <summary>
        /// Overwrites the whole file with the serialized record on each call.
        /// </summary>
        private void WriteLicenseData(Licensedata lc)
        {
            sLogger.Debug("writing new lc data");

            string filepath = GetLicensePath();

            File.WriteAllText(filepath, JsonConvert.SerializeObject(lc));
        }

        private string GetLicensePath()
        {
            return LocalAppData.GetFullPathForFile(DATA_FILENAME);
        }
    }

    /// <summary>
    /// Shape of the server's JSON reply; Message is not read in this file.
    /// </summary>
    class LicenseCheckResult
    {
        public bool Valid { get; set; }

        public string Message { get; set; }
        public DateTime Until { get; set; }
    }

    /// <summary>
    /// Each property reads DateTime.Now when called, so results can change between calls while
    /// License stays the same.
    /// </summary>
    class LicenseStatus
    {

        /// <summary>
        /// Trial length in days, compared inclusively with the days since Starttime: 31.0 days
        /// still counts as trial, 31.1 does not.
        /// </summary>
        private static readonly double TRIAL_PERIOD = 31;
        private static readonly Logger sLogger = LogManager.GetCurrentClassLogger();

        public LicenseStatus(Licensedata licensedata)
        {
            License = licensedata;
        }

        public Licensedata License { get; set; }

        /// <summary>
        /// True when either a trial or a valid key applies; Trialversion returns false whenever
        /// Fullversion is true, so the two never both hold.
        /// </summary>
        public bool Valid
        {
            get
            {
                if (Trialversion || Fullversion)
                {
                    sLogger.Debug("has a valid license");
                    return true;
                }
                else
                {
                    sLogger.Debug("has no valid license");
                    return false;
                }
            }
        }



        public bool Trialversion
        {
            get
            {
                if (Fullversion)
                {
                    return false;
                }

                // Uses fractional TotalDays, so 10 days and 12 hours gives 10.5.
                TimeSpan ts = DateTime.Now.Subtract(License.Starttime);
                sLogger.Trace("Timespan in days: " + ts.TotalDays);
                if (ts.TotalDays <= TRIAL_PERIOD)
                    return true;
                else
                    return false;
            }
        }

        public bool Fullversion
        {
            get
            {
                // IsValidkey alone is not enough: ValidUntil must not be earlier than the current
                // local time, so the key stops counting right after that moment.
                if (License.IsValidkey && License.ValidUntil >= DateTime.Now)
                {
                    sLogger.Debug("got valid license key");
                    return true;
                }
                sLogger.Debug("got no valid license key");
                return false;
            }
        }

        public string Assemblyversion
        {
            get
            {
                return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
        }

    }

    /// <summary>
    /// Persisted record; the property names become the JSON property names in the data file.
    /// </summary>
    [Serializable()]
    class Licensedata
    {
        public string Licensekey { get; set; }
        public string Email { get; set; }
        public DateTime Starttime { get; set; }
        public bool IsValidkey { get; set; }
        public DateTime Lastvalidation { get; set; }
        public DateTime ValidUntil { get; set; }

    }
}
