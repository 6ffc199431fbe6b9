// Stand-in for Prime31's Etcetera plug-in, which no registry serves: showWebPage would open a page
// inside the app; this one says what it was asked to open.
public static class EtceteraBinding
{
    public static void showWebPage(string url, bool showControls)
    {
        System.Console.WriteLine("EtceteraBinding.showWebPage " + url);
    }
}
