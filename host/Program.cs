// The host: starts the game at the menu (or the build index given) and reads typed commands, one a line.
using System;
using System.Globalization;
using UnityEngine.Advertisements;

/// <summary>
/// This is the command loop that feeds typed lines to Driver until "quit" or the end of input.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // A first argument that is not an integer throws here, before the loop and outside its
        // error handling.
        Driver.start(args.Length > 0 ? int.Parse(args[0]) : 0);
        Console.WriteLine("ready: tap NAME | hold N | drag NAME X Y | click NAME | slide NAME VALUE | type NAME TEXT | key escape | wait N | ad finished|skipped|failed | show [NAME] | quit");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // This splits into at most two parts, the command word and the rest, so names and text
            // keep their inner spaces.
            string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            // Blank lines are skipped.
            if (words.Length == 0) continue;
            string rest = words.Length > 1 ? words[1] : "";
            try
            {
                switch (words[0])
                {
                    case "tap": Driver.tap(rest); break;
                    case "hold": Driver.hold(int.Parse(rest)); break;
                    case "drag":
                        // The drag name may not contain spaces. Missing coordinates raise
                        // IndexOutOfRangeException, which is reported below.
                        string[] d = rest.Split(' ');
                        Driver.drag(d[0], number(d[1]), number(d[2]));
                        break;
                    case "click": Driver.click(rest); break;
                    case "slide":
                        // Splitting at the last space lets the name contain spaces: "slide Music
                        // Volume 0.5" gives name "Music Volume" and value 0.5. With no space, cut
                        // is -1 and Substring throws ArgumentOutOfRangeException, an
                        // ArgumentException.
                        int cut = rest.LastIndexOf(' ');
                        Driver.slide(rest.Substring(0, cut), number(rest.Substring(cut + 1)));
                        break;
                    case "type":
                        // The first word is the name and everything after it is the text, which
                        // may be empty.
                        string[] t = rest.Split(' ', 2);
                        Driver.type(t[0], t.Length > 1 ? t[1] : "");
                        break;
                    // Any key other than "escape" is silently ignored.
                    case "key": if (rest == "escape") Driver.escape(); break;
                    case "wait": Driver.wait(int.Parse(rest)); break;
                    // Matching is case-insensitive, and an unknown result name throws
                    // ArgumentException.
                    case "ad": Advertisement.result = Enum.Parse<ShowResult>(rest, true); break;
                    // Without a name, show prints every root of the scene.
                    case "show": Console.Write(Driver.show(rest.Length > 0 ? rest : null)); break;
                    case "quit": return;
                    default: Console.WriteLine("unknown command: " + words[0]); break;
                }
            }
            catch (Exception ex) when (ex is ArgumentException || ex is FormatException || ex is IndexOutOfRangeException)
            {
                Console.WriteLine("error: " + ex.Message);
            }
        }
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse with a dot whatever the machine's locale.
    /// </summary>
    private static float number(string s) => float.Parse(s, CultureInfo.InvariantCulture);
}
