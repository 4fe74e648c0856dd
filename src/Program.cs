using System.Globalization;
using System.Text;

namespace Caltavex.Kurucu;

/// <summary>
/// Kurucunun girişi: kurulumun olay satırlarını standart girdiden okur, günlüğe yazar ve
/// pencerede ya da "--konsol" ile konsolda gösterir.
/// </summary>
internal static class Program
{
    /// <summary>
    /// Set by the reader thread when a Bitti event passes; the process exits with it.
    /// </summary>
    private static volatile string? _bitisKodu;

    [STAThread]
    private static int Main(string[] args)
    {
        using Gunluk? gunluk = Gunluk.Ac("");
        KurulumPenceresi? pencere = null;
        IOlayAlici alici;
        if (args.Contains("--konsol"))
        {
            alici = new GunlukluAlici(KonsolAlici.Ornek, gunluk);
        }
        else
        {
            Gorsel.Baslat();
            pencere = new KurulumPenceresi(gunluk?.Yol);
            alici = new GunlukluAlici(pencere, gunluk);
        }

        Thread okuyucu = new(() => Oku(alici)) { IsBackground = true };
        okuyucu.Start();
        if (pencere is null)
        {
            okuyucu.Join();
        }
        else
        {
            // GetMessageW gives -1 on error and 0 on WM_QUIT, so only a positive result goes on.
            while (Yerel.GetMessageW(out Yerel.MSG mesaj, IntPtr.Zero, 0, 0) > 0)
            {
                if (Yerel.IsDialogMessageW(pencere.Hwnd, ref mesaj)) continue;
                Yerel.TranslateMessage(ref mesaj);
                Yerel.DispatchMessageW(ref mesaj);
            }
        }
        return CikisKodu(_bitisKodu);
    }

    /// <summary>
    /// Every line goes through Olay.Coz; a line it rejects is passed on as a plain line. When input
    /// ends without a Bitti event, Bitti(1) is sent so the receivers still see a finish.
    /// </summary>
    private static void Oku(IOlayAlici alici)
    {
        using StreamReader girdi = new(Console.OpenStandardInput(), new UTF8Encoding(false));
        while (girdi.ReadLine() is { } satir)
        {
            Olay olay = Olay.Coz(satir, out Olay cozulen) ? cozulen : Olay.Satir(satir);
            if (olay.Tur == OlayTuru.Bitti) _bitisKodu = olay.A;
            alici.Gonder(olay);
        }
        if (_bitisKodu is null)
        {
            Olay bitti = Olay.Bitti(1);
            _bitisKodu = bitti.A;
            alici.Gonder(bitti);
        }
    }

    /// <summary>
    /// A Bitti code that is not a whole number, or no Bitti at all, counts as a failure (1).
    /// </summary>
    internal static int CikisKodu(string? kod) =>
        int.TryParse(kod, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out int sayi) ? sayi : 1;

    /// <summary>
    /// Sürüm metninin ilk üç hanesi: üçüncü hane yoksa 0 sayılır, "-" ya da "+" sonrası yok
    /// sayılır; okunamazsa null.
    /// </summary>
    internal static Version? UcluSurum(string surum)
    {
        string[] parcalar = surum.Trim().Split('-', '+')[0].Split('.');
        if (parcalar.Length < 2) return null;
        int[] haneler = new int[3];
        for (int i = 0; i < Math.Min(3, parcalar.Length); i++)
            if (!int.TryParse(parcalar[i], NumberStyles.None, CultureInfo.InvariantCulture, out haneler[i]))
                return null;
        return new Version(haneler[0], haneler[1], haneler[2]);
    }

    /// <summary>Kurulu sürümü paketin sürümüyle ilk üç hanesine göre karşılaştırır.</summary>
    internal static SurumKiyasi SurumKarsilastir(string kurulu, string paket)
    {
        if (UcluSurum(kurulu) is not { } k || UcluSurum(paket) is not { } p) return SurumKiyasi.Bilinmiyor;
        int fark = k.CompareTo(p);
        return fark == 0 ? SurumKiyasi.Ayni : fark < 0 ? SurumKiyasi.Eski : SurumKiyasi.Yeni;
    }
}
