// Stand-in for the map application (see README): no map is drawn. It prints, and shows, the
// -URL it was started with.
using System;
using System.Windows.Forms;

static class Program
{
    static void Main(string[] args)
    {
        int i = Array.IndexOf(args, "-URL");
        string url = i >= 0 && i + 1 < args.Length ? args[i + 1] : "";
        Console.WriteLine("Map: " + url);
        MessageBox.Show(url, "Map");
    }
}
