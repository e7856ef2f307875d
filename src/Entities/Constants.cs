/*
 * Shared string constants: the app-mode key with its two values, Install and Update, plus a flow
 * switch and two version keys.
 */
namespace TormeNex.Entities
{
    public class Constants
    {
        public const string APP_MODE = "AppMode";
        public const string INSTALL_MODE = "Install";
        public const string UPDATE_MODE = "Update";

        public const string UPDATE_FLOW = "/updateFlow";
        public const string PREVIOUS_VERSION = "PreviousVersion";
        public const string CURRENT_VERSION = "CurrentVersion";

    }
}
