/*
 * Checks Metin's wording rules and stage tables. OnKontrolUyarisi turns each raw pre-check line
 * into a sentence, or into null for a line that needs no warning. The installation and removal
 * tables must each cover 0 to 0.99 with no gaps and give every stage a label and a positive
 * estimate.
 */
namespace Caltavex.Kurucu.Tests;

public class MetinTestleri
{
    /// <summary>
    /// Known subjects get full sentences. An unknown subject keeps only its text before the first
    /// semicolon, and a line with no colon stays as it is.
    /// </summary>
    [Theory]
    [InlineData("Tarayici: yok", null)]
    [InlineData("Saat dilimi: Etc/UTC: UTC+00:00", "Saat dilimi Türkiye değil (Etc/UTC): belge ve rapor saatleri kayar, otomatik güncelleme gece yerine başka bir saatte kurulur.")]
    [InlineData("Saat dilimi: Etc/UTC", "Saat dilimi Türkiye değil: belge ve rapor saatleri kayar, otomatik güncelleme gece yerine başka bir saatte kurulur.")]
    [InlineData("Cloudflare tuneli (TCP 7844): kapali", "Sunucudan dışarıya 7844 portu kapalı: telefonlar internetten bağlanamaz. Barındırma firmasından TCP ve UDP 7844’ü açmasını isteyin.")]
    [InlineData("Cloudflare tuneli (TCP 7844): tek bolge", "Cloudflare’a yalnız bir bölgeden bağlanılabiliyor: tünel yedeksiz çalışır.")]
    [InlineData("Disk C: bulunamadi", "C: sürücüsü bulunamadı.")]
    [InlineData("Genel (public) IP: dinleme http://127.0.0.1:5080 ve 0.0.0.0", "Mevcut kurulum bütün ağ kartlarından dinliyor ve kartta genel IP var: API internete açık olabilir. appsettings.json’da BindUrl’i http://127.0.0.1:5080 yapın.")]
    [InlineData("Genel (public) IP: dinleme 0.0.0.0", "Mevcut kurulum bütün ağ kartlarından dinliyor ve kartta genel IP var: API internete açık olabilir. appsettings.json’da BindUrl’i http://127.0.0.1:<port> yapın.")]
    [InlineData("Port 8080: baska servis", "8080 portunu tutan servis doğrulanamadı; çalışan Gümrah API güncelleniyor sayıldı.")]
    [InlineData("SQL TCP/IP MIKRO: kapali", "SQL Server örneği MIKRO için TCP/IP kapalı: başka bir makineden bağlanılamaz (SQL Server Configuration Manager’dan açılır).")]
    [InlineData("SQL ornegi MIKRO: CONCAT_WS yok", "SQL Server örneği MIKRO 2016 sürümü: çalışır, ama e-İrsaliye için SQL Server 2017 ya da yenisi gerekir.")]
    [InlineData("SQL ornegi MIKRO: surum okunamadi", "SQL Server örneği MIKRO: sürümü okunamadı.")]
    [InlineData("SQL ornegi MIKRO: 2014: eski", "SQL Server örneği MIKRO eski: 2014. Mikro bu örnekteyse kurulum sihirbazın 2. adımında durur; en az SQL Server 2016 SP1 gerekir.")]
    [InlineData("Bilinmeyen konu: ilk; ikinci -- ucuncu", "Bilinmeyen konu: ilk")]
    [InlineData("Yalniz konu", "Yalniz konu")]
    public void On_kontrol_satirini_cumleye_cevirir(string satir, string? beklenen)
    {
        Assert.Equal(beklenen, Metin.OnKontrolUyarisi(satir));
    }

    [Fact]
    public void Uzun_bilinmeyen_satir_160_karakterde_kesilir()
    {
        // "Konu: " plus 300 x is 306 characters; it is cut to 160 and an ellipsis is added, giving
        // 161.
        string uyari = Metin.OnKontrolUyarisi("Konu: " + new string('x', 300))!;

        Assert.Equal(161, uyari.Length);
        Assert.EndsWith("…", uyari);
    }

    /// <summary>
    /// Names the two stage tables, so each table is checked by the same test.
    /// </summary>
    public static TheoryData<string> Tablolar => ["kurulum", "kaldirma"];

    [Theory]
    [MemberData(nameof(Tablolar))]
    public void Asamalar_sifirdan_0_99_a_kesintisiz_uzanir(string ad)
    {
        // The table's values are read in enumeration order and treated as stage order.
        var tablo = (ad == "kurulum" ? Metin.Asamalar : Metin.KaldirmaAsamalari).Values.ToList();

        Assert.Equal(0.00, tablo[0].Bas);
        Assert.Equal(0.99, tablo[^1].Bit);
        // Each stage must start where the previous one ends, so the bar never jumps back or skips.
        for (int i = 1; i < tablo.Count; i++) Assert.Equal(tablo[i - 1].Bit, tablo[i].Bas);
        Assert.All(tablo, a => Assert.True(a.TahminSn > 0 && a.Etiket.Length > 0));
    }
}
