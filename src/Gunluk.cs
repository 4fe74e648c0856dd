/*
 * Keeps a per-session log file in the temp folder, prefixing each line with the local time and
 * masking key values and token-like strings. Ac is the only way to get an instance and gives null
 * on failure, so callers hold a nullable log. Yaz and Dispose share one lock, so lines from
 * several threads don't interleave and the writer is not closed mid-write.
 */
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace Caltavex.Kurucu;

/// <summary>Oturum günlüğü: geçici klasörde, zaman damgalı ve anahtarları gizlenmiş satırlar.</summary>
internal sealed class Gunluk : IDisposable
{
    private readonly StreamWriter _yazici;
    private readonly object _kilit = new();

    public string Yol { get; }

    private Gunluk(string yol, StreamWriter yazici)
    {
        Yol = yol;
        _yazici = yazici;
    }

    public static string Gizle(string s) => TokenDeseni.Replace(AnahtarDeseni.Replace(s, "$1<gizli>"), "<token>");

    public static Gunluk? Ac(string ek)
    {
        try
        {
            string taban = Path.Combine(Path.GetTempPath(),
                "BriraVia-" + DateTime.Now.ToString("yyyyMMdd-HHmmss", CultureInfo.InvariantCulture) + ek);
            // Tries up to 20 names: the bare base, then base-1 to base-19. CreateNew fails on an
            // existing file, and the filtered catch moves on to the next name; any other error
            // ends in null.
            for (int sira = 0; sira < 20; sira++)
            {
                string yol = taban + (sira == 0 ? "" : "-" + sira.ToString(CultureInfo.InvariantCulture)) + ".log";
                try
                {
                    FileStream akis = new(yol, FileMode.CreateNew, FileAccess.Write, FileShare.Read);
                    return new Gunluk(yol, new StreamWriter(akis, new UTF8Encoding(true)) { AutoFlush = true });
                }
                catch (IOException) when (File.Exists(yol)) { }
            }
        }
        catch { }
        return null;
    }

    public void Yaz(string satir)
    {
        lock (_kilit)
        {
            // Write errors are swallowed, including writes after Dispose, so logging never fails
            // the caller.
            try { _yazici.WriteLine(DateTime.Now.ToString("HH:mm:ss", CultureInfo.InvariantCulture) + "  " + Gizle(satir)); }
            catch { }
        }
    }

    public void Dispose()
    {
        lock (_kilit)
        {
            try { _yazici.Dispose(); }
            catch { }
        }
    }

    private static readonly Regex AnahtarDeseni = new(@"(anahtar=)[A-Za-z0-9_%-]+", RegexOptions.CultureInvariant);
    private static readonly Regex TokenDeseni = new(@"eyJ[A-Za-z0-9+/_=-]{16,}", RegexOptions.CultureInvariant);
}
