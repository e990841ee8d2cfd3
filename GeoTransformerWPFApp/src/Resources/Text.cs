/*
 * The program's texts. The views reach them through x:Static, so the class and its members are
 * public. sweep_route_result and found_results are format strings for the numbers the code puts in.
 */
namespace GeoTransformerWPFApp.Resources
{
    /// <summary>
    /// Every member is a read-only property that returns a fixed English literal, so no text
    /// changes with the culture; a new text for a view needs a new public static property here.
    /// </summary>
    public static class Text
    {
        public static string account_license_check { get { return "Licence check"; } }
        public static string converted_route_to_track { get { return "The route was converted into a track."; } }
        public static string converted_track_into_route { get { return "The track was converted into a route."; } }
        /// <summary>
        /// Used as the title of the error dialogs in the views, with the exception's message as the
        /// body.
        /// </summary>
        public static string error_occured { get { return "An error occurred"; } }
        /// <summary>
        /// String.Format fills {0} and {1} by position, so 12 and 40 give "Found 12 POIs of 40
        /// results."; a literal brace in this text would have to be doubled.
        /// </summary>
        public static string found_results { get { return "Found {0} POIs of {1} results."; } }
        public static string home_open_file { get { return "Open file"; } }
        public static string home_please_buy_a_license { get { return "The trial period is over. Please buy a licence to open files."; } }
        public static string home_please_wait { get { return "Please wait while the file is read."; } }
        public static string home_trial_hint { get { return "Trial version"; } }
        public static string home_trial_hint_text { get { return "You are using the trial version, which can be used for 31 days."; } }
        public static string info { get { return "Info"; } }
        public static string info_from_server { get { return "Info from the server"; } }
        public static string linestring_cutted { get { return "The line was cut in two."; } }
        public static string no_result_found { get { return "No result found."; } }
        public static string please_wait { get { return "Please wait..."; } }
        public static string routes { get { return "Routes"; } }
        public static string search_at_route { get { return "Search at route"; } }
        /// <summary>
        /// Has one placeholder: with 7 the text reads "7 route points were swept."
        /// </summary>
        public static string sweep_route_result { get { return "{0} route points were swept."; } }
        public static string tracks { get { return "Tracks"; } }
        public static string waypoints { get { return "Waypoints"; } }
    }
}
