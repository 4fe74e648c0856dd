/*
 * Checks the session log. Gizle hides key values and long token-like words but keeps short ones.
 * Two logs opened with the same suffix in the same second get different names. GunlukluAlici logs
 * most events, skips sub-steps and forwards every event unchanged, even without a log.
 */
namespace Caltavex.Kurucu.Tests;

public class GunlukTestleri
{
    /// <summary>
    /// Records forwarded events in arrival order.
    /// </summary>
    private sealed class Kaydedici : IOlayAlici
    {
        public readonly List<Olay> Olaylar = [];
        public void Gonder(Olay olay) => Olaylar.Add(olay);
    }

    [Fact]
    public void Anahtar_ve_belirtec_gizlenir_kisa_belirtec_kalir()
    {
        // The value after anahtar= is hidden even with percent escapes, while the other parameter
        // and the short word stay.
        Assert.Equal("http://x/?anahtar=<gizli>&b=1 <token> eyJkisa",
            Gunluk.Gizle("http://x/?anahtar=Ab_9%2F-z&b=1 eyJhbGciOiJIUzI1NiJ9== eyJkisa"));
    }

    [Fact]
    public void Ayni_saniyedeki_ikinci_gunluk_numarali_ad_alir_ve_ilki_ezilmez()
    {
        string ek = "-test-" + Guid.NewGuid().ToString("N");
        // Retries up to five times when the two opens fall in different seconds; on the sixth try
        // the assertion runs anyway.
        for (int deneme = 0; ; deneme++)
        {
            using Gunluk ilk = Gunluk.Ac(ek)!, ikinci = Gunluk.Ac(ek)!;
            ilk.Yaz("ilk");
            // Yol[..^4] strips ".log", so "…X.log" is expected to become "…X-1.log" for the second
            // log.
            if (ikinci.Yol != ilk.Yol[..^4] + "-1.log" && deneme < 5) continue;
            Assert.Equal(ilk.Yol[..^4] + "-1.log", ikinci.Yol);
            Assert.StartsWith(Path.Combine(Path.GetTempPath(), "BriraVia-"), ilk.Yol);
            // Disposing first makes the written line readable from the file.
            ilk.Dispose();
            Assert.EndsWith("  ilk", File.ReadAllText(ilk.Yol).TrimEnd());
            File.Delete(ilk.Yol);
            File.Delete(ikinci.Yol);
            return;
        }
    }

    [Fact]
    public void Gunluklu_alici_yazar_adimi_yazmaz_ve_her_olayi_iletir()
    {
        Kaydedici sonraki = new();
        string yol;
        using (Gunluk gunluk = Gunluk.Ac("-test-" + Guid.NewGuid().ToString("N"))!)
        {
            GunlukluAlici alici = new(sonraki, gunluk);
            Olay[] olaylar = [Olay.Asama("dosyalar"), new Olay(OlayTuru.Adim, "Dosya 1 / 5"),
                new Olay(OlayTuru.Sihirbaz), new Olay(OlayTuru.Sac, "acik"), Olay.Bitti(0)];
            foreach (Olay olay in olaylar) alici.Gonder(olay);
            Assert.Equal(olaylar, sonraki.Olaylar);
            yol = gunluk.Yol;
        }
        // Each line's first ten characters are dropped so that only the message part is compared.
        string[] satirlar = File.ReadAllLines(yol).Select(s => s[10..]).ToArray();
        File.Delete(yol);

        // The Adim event writes nothing, and an address-less Sihirbaz event logs a placeholder.
        Assert.Equal(["---- asama: dosyalar", "---- sihirbaz: (adres alinamadi)",
            "---- akilli uygulama denetimi: acik", "---- cikis kodu: 0"], satirlar);
    }

    [Fact]
    public void Gunluk_yoksa_olaylar_yine_iletilir()
    {
        Kaydedici sonraki = new();

        new GunlukluAlici(sonraki, null).Gonder(Olay.Satir("satir"));

        Assert.Equal([Olay.Satir("satir")], sonraki.Olaylar);
    }
}
