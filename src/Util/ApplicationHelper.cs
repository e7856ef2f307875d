/*
 * Static readers over Application.Current, so they need a running Application.
 */
using System.Windows;
using TormeNex.Entities;

namespace TormeNex.Util
{
    /// <summary>
    /// Reads what App stored in Application.Properties at startup, and the string resources.
    /// </summary>
    public class ApplicationHelper
    {
        public static bool IsUpdateMode()
        {
            // Calling Equals on the constant means a missing APP_MODE entry, which reads as null,
            // gives false.
            return Constants.UPDATE_MODE.Equals(Application.Current.Properties[Constants.APP_MODE]);
        }

        public static string GetAppPreviousVersion()
        {
            // This is null outside update mode, or when App got too few arguments.
            return Application.Current.Properties[Constants.PREVIOUS_VERSION] as string;
        }

        public static string GetAppCurrentVersion()
        {
            return Application.Current.Properties[Constants.CURRENT_VERSION] as string;
        }

        public static string FindResource(string key)
        {
            return Application.Current.TryFindResource(key) as string;
        }
    }
}
