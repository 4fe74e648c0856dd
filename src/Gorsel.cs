namespace Caltavex.Kurucu;

/// <summary>
/// Pencereden bağımsız görsel altyapı: ortak denetimler ve GDI+.
/// </summary>
internal static class Gorsel
{
    /// <summary>
    /// Zero means GDI+ is not running; the token is only kept when GdiplusStartup succeeds, so
    /// later calls can retry after a failure.
    /// </summary>
    private static nint _belirtec;

    /// <summary>
    /// Ortak denetimleri ve GDI+ altyapısını açar; her çağrı tek seferdir.
    /// </summary>
    public static void Baslat()
    {
        // A nonzero token means both setups already ran, so repeat calls return at once.
        if (_belirtec != nint.Zero)
        {
            return;
        }

        Yerel.INITCOMMONCONTROLSEX ortak = new()
        {
            dwSize = 8,
            dwICC = 0x4000
        };
        Yerel.InitCommonControlsEx(ref ortak);

        Yerel.GdiplusStartupInput girdi = new() { GdiplusVersion = 1 };
        if (Yerel.GdiplusStartup(out _belirtec, ref girdi, nint.Zero) != 0)
        {
            // A failed start leaves the token zero, so the next call tries again.
            _belirtec = nint.Zero;
        }
    }
}
