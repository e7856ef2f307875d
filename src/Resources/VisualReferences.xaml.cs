using System.Windows;

namespace TormeNex.Resources
{
    public partial class VisualReferences : ResourceDictionary
    {
    }
}
