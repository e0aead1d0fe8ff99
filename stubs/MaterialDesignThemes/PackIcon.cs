// Stand-in for MaterialDesignThemes.Wpf.PackIcon of the MaterialDesignThemes package: a plain control that holds the icon kind and draws nothing.
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://materialdesigninxaml.net/winfx/xaml/themes", "MaterialDesignThemes.Wpf")]

namespace MaterialDesignThemes.Wpf
{
    public class PackIcon : Control
    {
        public PackIconKind Kind { get; set; }
    }

    public enum PackIconKind
    {
        AccessPointNetwork,
        AccessPointNetworkOff,
        ApplicationExportOutline,
        ApplicationImportOutline,
        ArrowRightBoldBoxOutline,
        ForumOutline
    }
}
