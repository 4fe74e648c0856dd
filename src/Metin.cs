/*
 * Turns preflight lines into user-facing Turkish warnings and holds the fixed stage tables and
 * topic lists the setup uses. Known topics are matched exactly, variable topics by prefix, and
 * everything else falls through to a shortened copy of the raw line. Each stage table maps a stage
 * code to a label, a start and end value and an estimated duration in seconds.
 */
using System.Text.RegularExpressions;

namespace Caltavex.Kurucu;

/// <summary>
/// Kurulumun metin yardımcıları: ön kontrol uyarılarının okunur hale getirilmesi ve aşama etiketleri.
/// </summary>
internal static class Metin
{
    // Önkontrol satırı "Konu: gövde" biçimindedir; bilinen konular kullanıcıya uygun bir cümleye çevrilir,
    // uyarı gerektirmeyen konular için null döner, bilinmeyenler kısaltılarak olduğu gibi gösterilir.
    public static string? OnKontrolUyarisi(string satir)
    {
        // Splits at the first ": ". Because ayrac must be above 0, a line with no separator, or
        // one starting with it, becomes a topic with an empty body; for example, "Bellek: 1,6 GB
        // bos" gives "Bellek" and "1,6 GB bos".
        int ayrac = satir.IndexOf(": ", StringComparison.Ordinal);
        string ad = ayrac > 0 ? satir[..ayrac] : satir;
        string govde = ayrac > 0 ? satir[(ayrac + 2)..] : "";
        switch (ad)
        {
            // These topics need no warning, so null is returned.
            case "Akilli Uygulama Denetimi": case "Tarayici": case "Calistirma ilkesi":
            case "Yonetici yetkisi":
                return null;
            case "Saat dilimi":
                // Text before the body's first colon is shown in parentheses, so the body "Pacific
                // Standard Time: UTC-08:00" adds " (Pacific Standard Time)". With no colon, or one
                // at position 0, nothing is added.
                int ikiNokta = govde.IndexOf(':');
                string dilim = ikiNokta > 0 ? " (" + govde[..ikiNokta] + ")" : "";
                return "Saat dilimi Türkiye değil" + dilim + ": belge ve rapor saatleri kayar, otomatik güncelleme gece yerine başka bir saatte kurulur.";
            case "Cloudflare tuneli (TCP 7844)":
                // The word "kapali" in the body picks the closed-port sentence; any other body
                // means only one region answered.
                return govde.Contains("kapali", StringComparison.Ordinal)
                    ? "Sunucudan dışarıya 7844 portu kapalı: telefonlar internetten bağlanamaz. Barındırma firmasından TCP ve UDP 7844’ü açmasını isteyin."
                    : "Cloudflare’a yalnız bir bölgeden bağlanılabiliyor: tünel yedeksiz çalışır.";
            case "Oturum turu":
                return "Çok kullanıcılı sunucu: kurulumu, güncellemeyi ve kaldırmayı yönetici hesabıyla yapın.";
            case "Bellek":
                return "Sunucuda boş bellek az (2 GB’tan az): API ve SQL Server yavaş çalışabilir.";
            case "Disk C":
                // A body containing "bulunamadi" means the drive is missing; otherwise space is
                // low.
                return govde.Contains("bulunamadi", StringComparison.Ordinal)
                    ? "C: sürücüsü bulunamadı."
                    : "C: sürücüsünde boş alan az: uygulama ve güncellemeler için en az 5 GB gerekir.";
            case "Genel (public) IP":
                Match adres = Regex.Match(govde, @"http://127\.0\.0\.1:\d+", RegexOptions.CultureInvariant);
                return "Mevcut kurulum bütün ağ kartlarından dinliyor ve kartta genel IP var: API internete açık olabilir. "
                    + "appsettings.json’da BindUrl’i " + (adres.Success ? adres.Value : "http://127.0.0.1:<port>") + " yapın.";
            case "Guvenlik duvari":
                return "Güvenlik duvarı profili kapalı: API internete açık olabilir.";
            case "Cloudflared":
                return "Sunucuda başka bir Cloudflare tüneli var: Gümrah tüneli kendiliğinden kurulamaz, temsilcinize danışın.";
            case "SQL Server":
                return "Bu sunucuda SQL Server yok: Mikro başka bir sunucudaysa oraya erişim açık olmalı.";
            case "Proxy":
                return "Kullanıcı proxy’si tanımlı: API servisi onu kullanmaz, sunucunun internete doğrudan çıkışı olmalı.";
            case "Saat":
                return "Sunucunun saati kaymış: lisans doğrulaması bozulabilir, saat eşitlemesini kontrol edin.";
            case "api.cloudflare.com:443":
                return "api.cloudflare.com’a erişilemiyor: tünel kurulumu başarısız olabilir.";
            case "Server Core":
                return "Sunucuda masaüstü deneyimi yok: kurulum sihirbazı bu sunucuda açılamaz.";
            default:
                // Topics with a variable tail are matched by prefix, and the tail is cut off by
                // the prefix length. "Port 5080" gives "5080"; "SQL TCP/IP " and "SQL ornegi " are
                // both 11 characters long.
                if (ad.StartsWith("Port ", StringComparison.Ordinal))
                    return ad[5..] + " portunu tutan servis doğrulanamadı; çalışan Gümrah API güncelleniyor sayıldı.";
                if (ad.StartsWith("SQL TCP/IP ", StringComparison.Ordinal))
                    return "SQL Server örneği " + ad[11..] + " için TCP/IP kapalı: başka bir makineden bağlanılamaz (SQL Server Configuration Manager’dan açılır).";
                if (ad.StartsWith("SQL ornegi ", StringComparison.Ordinal))
                {
                    string orn = ad[11..];
                    // Checked in order: a body mentioning CONCAT_WS marks a 2016 instance, a body
                    // starting with "surum okunamadi" an unreadable version, and anything else an
                    // old version, quoting the body's text before its first ": ".
                    if (govde.Contains("CONCAT_WS", StringComparison.Ordinal))
                        return "SQL Server örneği " + orn + " 2016 sürümü: çalışır, ama e-İrsaliye için SQL Server 2017 ya da yenisi gerekir.";
                    if (govde.StartsWith("surum okunamadi", StringComparison.Ordinal))
                        return "SQL Server örneği " + orn + ": sürümü okunamadı.";
                    int kesim = govde.IndexOf(": ", StringComparison.Ordinal);
                    return "SQL Server örneği " + orn + " eski" + (kesim > 0 ? ": " + govde[..kesim] : "") + ". Mikro bu örnekteyse kurulum sihirbazın 2. adımında durur; en az SQL Server 2016 SP1 gerekir.";
                }
                if (ad.StartsWith("https://paketler.example", StringComparison.Ordinal))
                    return "paketler.example’a ulaşılamıyor: kurulum sürer ama otomatik güncelleme paket indiremez; sunucunun HTTPS çıkışını kontrol edin.";
                // Unmatched topics fall through to the shortened raw line below, including listed
                // ones with no case here, such as "SQL kontrolu".
                break;
        }
        // Drops the body's tail after "; " and then after " -- ", each only when found past
        // position 0; for example, "x; y -- z" becomes "x".
        string ozet = govde;
        string[] fazlalik = ["; ", " -- "];
        foreach (string artik in fazlalik)
        {
            int aralik = ozet.IndexOf(artik, StringComparison.Ordinal);
            if (aralik > 0) ozet = ozet[..aralik];
        }
        string satirOzeti = ad + (ozet.Length > 0 ? ": " + ozet : "");
        // Lines over 160 characters are cut to their first 160 plus an ellipsis, 161 in all.
        return satirOzeti.Length <= 160 ? satirOzeti : satirOzeti[..160] + "…";
    }

    /// <summary>
    /// Uninstall stages keyed by stage code. Bas and Bit run contiguously from 0.00 to 0.99, each
    /// stage starting where the previous one ends, and TahminSn adds up to 52 seconds.
    /// </summary>
    public static readonly IReadOnlyDictionary<string, (string Etiket, double Bas, double Bit, double TahminSn)> KaldirmaAsamalari = new Dictionary<string, (string, double, double, double)>(StringComparer.Ordinal)
    {
        ["kaldir-hazirlik"] = ("Kaldırma hazırlanıyor…", 0.00, 0.12, 6),
        ["kaldir-durdurma"] = ("Servis ve otomatik güncelleme durduruluyor…", 0.12, 0.42, 15),
        ["kaldir-tunel"] = ("Tünel kaldırılıyor…", 0.42, 0.54, 6),
        ["kaldir-sql"] = ("SQL temizleniyor…", 0.54, 0.64, 10),
        ["kaldir-dosyalar"] = ("Dosyalar kaldırılıyor…", 0.64, 0.92, 12),
        ["kaldir-son"] = ("Kaldırma tamamlanıyor…", 0.92, 0.99, 3)
    };

    /// <summary>
    /// Setup stages with the same layout: the ranges chain from 0.00 to 0.99, and TahminSn totals
    /// 68 seconds.
    /// </summary>
    public static readonly IReadOnlyDictionary<string, (string Etiket, double Bas, double Bit, double TahminSn)> Asamalar = new Dictionary<string, (string, double, double, double)>(StringComparer.Ordinal)
    {
        ["paket"] = ("Kurulum dosyaları doğrulanıyor…", 0.00, 0.08, 6),
        ["onkontrol"] = ("Sunucu denetleniyor (ön kontrol)…", 0.08, 0.24, 12),
        ["hazirlik"] = ("Klasörler ve izinler hazırlanıyor…", 0.24, 0.34, 6),
        ["dosyalar"] = ("Dosyalar kopyalanıyor…", 0.34, 0.54, 10),
        ["servis"] = ("Windows servisi kuruluyor…", 0.54, 0.64, 6),
        ["baslat"] = ("Servis başlatılıyor…", 0.64, 0.70, 4),
        ["guncelleyici"] = ("Otomatik güncelleme kuruluyor…", 0.70, 0.82, 10),
        ["dogrulama"] = ("Servisin yanıt vermesi bekleniyor…", 0.82, 0.92, 8),
        ["son"] = ("Kurulum tamamlanıyor…", 0.92, 0.99, 6)
    };

    /// <summary>Ön kontrolün bilinen uyarı konuları.</summary>
    public static readonly string[] BilinenUyariKonulari =
        ["Akilli Uygulama Denetimi", "Tarayici", "Calistirma ilkesi", "Yonetici yetkisi",
         "Server Core", "Saat dilimi", "Oturum turu", "Bellek", "Disk C", "Genel (public) IP", "Guvenlik duvari",
         "Cloudflared", "SQL Server", "Proxy", "Saat", "Cloudflare tuneli (TCP 7844)",
         "api.cloudflare.com:443",
         "SQL kontrolu", "SQL TCP portu", "SQL baglantisi", "SQL yetkisi",
         "model uyumluluk seviyesi", "Mikro veritabani", "Mikro uyumluluk seviyesi"];

    /// <summary>Önekle gelen, sonunda değişken bölüm olan uyarı konuları.</summary>
    public static readonly string[] DegiskenUyariOnekleri =
        ["Port ", "SQL TCP/IP ", "SQL ornegi ", "https://paketler.example/"];

    /// <summary>Akıllı Uygulama Denetimi'ni kapatma adımları.</summary>
    public static readonly string[] SacAdimlari =
        ["Başlat menüsünden “Windows Güvenliği” uygulamasını açın.",
         "“Uygulama ve tarayıcı denetimi” › “Akıllı Uygulama Denetimi ayarları”na gidin.",
         "“Kapalı”yı seçin (onay sorulursa “Evet”)."];
}
