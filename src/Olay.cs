using System.Globalization;

namespace Caltavex.Kurucu;

/// <summary>Kurulumun ürettiği bir olay.</summary>
internal readonly record struct Olay(OlayTuru Tur, string A = "", string B = "")
{
    /// <param name="renk">Satırın konsol rengi; yoksa renk değiştirilmez.</param>
    public static Olay Satir(string metin, System.ConsoleColor? renk = null) => new(OlayTuru.Satir, metin, renk?.ToString() ?? "");

    /// <summary>
    /// The stage code travels in A with B empty.
    /// </summary>
    public static Olay Asama(string kod) => new(OlayTuru.Asama, kod);

    /// <summary>
    /// The exit code is written with invariant culture so it can be read back unchanged.
    /// </summary>
    public static Olay Bitti(int kod) => new(OlayTuru.Bitti, kod.ToString(CultureInfo.InvariantCulture));

    /// <summary>Olayı tek satırlık "tür|B|A" biçimine kodlar; A'daki satır sonları boşluğa çevrilir.</summary>
    public string Kodla() => string.Concat((byte)Tur, "|", B, "|", A.Replace('\r', ' ').Replace('\n', ' '));

    /// <summary>
    /// Reverses Kodla: fields are type, B, A. Only B is checked for '|'; A is the final split
    /// segment and may contain '|'. Type numbers outside 0..14 or with a sign or spaces are
    /// rejected, and olay is default on failure.
    /// </summary>
    public static bool Coz(string satir, out Olay olay)
    {
        olay = default;
        string[] s = satir.Split('|', 3);
        if (s.Length != 3 || !int.TryParse(s[0], NumberStyles.None, CultureInfo.InvariantCulture, out int no)
            || no is < 0 or > (int)OlayTuru.Bitti || s[1].Contains('|')) return false;
        olay = new Olay((OlayTuru)no, s[2], s[1]);
        return true;
    }
}
