namespace Caltavex.Kurucu;

/// <summary>
/// Sunucuda zaten kurulu olan uygulamayla, yeni kurulacak olanın karşılaştırılması.
/// </summary>
/// <param name="Kurulu">Kurulu sürüm.</param>
/// <param name="Paket">Kurulacak paketin sürümü.</param>
internal sealed record MevcutKurulum(string Kurulu, string Paket)
{
    /// <summary>Kurulu ile Paket sürümlerinin karşılaştırması.</summary>
    public SurumKiyasi Kiyas => Program.SurumKarsilastir(Kurulu, Paket);

    /// <summary>Kurulu sürümün üç haneli gösterimi; çözülemezse boş.</summary>
    public string KuruluGosterim => Program.UcluSurum(Kurulu)?.ToString() ?? "";
}
