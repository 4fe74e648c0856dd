/*
 * Checks with xUnit theories how MevcutKurulum compares installed and package versions and
 * displays the installed one.
 */
namespace Caltavex.Kurucu.Tests;

public class SurumTestleri
{
    /// <summary>
    /// Expected: suffixes after - or + are dropped, so 1.2-rc1 equals 1.2.0+abc; one-part or
    /// non-numeric versions give Bilinmiyor.
    /// </summary>
    [Theory]
    [InlineData("1.2-rc1", "1.2.0+abc", nameof(SurumKiyasi.Ayni))]
    [InlineData("1.9.0", "1.10.0", nameof(SurumKiyasi.Eski))]
    [InlineData("2.0.0.7", "1.99.99", nameof(SurumKiyasi.Yeni))]
    [InlineData("1", "1.0.0", nameof(SurumKiyasi.Bilinmiyor))]
    [InlineData("1.0.0", "1.x", nameof(SurumKiyasi.Bilinmiyor))]
    public void Mevcut_kurulum_paketle_ilk_uc_hanesiyle_kiyaslanir(string kurulu, string paket, string beklenen)
    {
        Assert.Equal(beklenen, new MevcutKurulum(kurulu, paket).Kiyas.ToString());
    }

    /// <summary>
    /// Two parts pad to 4.1.0; unreadable text shows empty.
    /// </summary>
    [Theory]
    [InlineData("4.1.2.9-beta", "4.1.2")]
    [InlineData("4.1", "4.1.0")]
    [InlineData("surum yok", "")]
    public void Kurulu_surum_uc_haneyle_gosterilir(string kurulu, string beklenen)
    {
        Assert.Equal(beklenen, new MevcutKurulum(kurulu, "1.0.0").KuruluGosterim);
    }
}
