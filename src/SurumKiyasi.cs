namespace Caltavex.Kurucu;

/// <summary>
/// İki sürümün karşılaştırılmasının sonucu.
/// </summary>
internal enum SurumKiyasi
{
    Ayni,
    Eski,
    Yeni,
    /// <summary>
    /// Bilinmiyor covers versions that cannot be compared.
    /// </summary>
    Bilinmiyor
}
