using System;

namespace Examples
{
    /// <summary>
    /// Plays the caller of each part: mono Examples.exe &lt;part number&gt; [arguments of that part's example].
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            switch (args.Length > 0 ? args[0] : "")
            {
                case "001": Example001.Run(args); return 0;
                case "002": Example002.Run(args); return 0;
                case "003": Example003.Run(args); return 0;
                case "004": Example004.Run(args); return 0;
                case "005": Example005.Run(args); return 0;
                case "006": Example006.Run(args); return 0;
                default:
                    Console.WriteLine("usage: mono Examples.exe <part number 001-006> [arguments]");
                    return 1;
            }
        }
    }
}
