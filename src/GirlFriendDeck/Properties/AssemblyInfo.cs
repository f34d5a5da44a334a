using System.Windows;

// Themes/Generic.xaml holds the default styles of the controls that override their style key.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
