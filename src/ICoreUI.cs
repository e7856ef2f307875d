/*
 * Declares the page-closed callback type and an interface exposing the main window.
 */
namespace TormeNex
{
    public delegate void PageClosedEventHandler();
}

namespace TormeNex.Pages
{
    public interface ICoreUI
    {
        MainWindow Actual { get; }
    }
}
