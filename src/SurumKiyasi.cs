namespace Caltavex.Kurucu;

/// <summary>
/// İki sürümün karşılaştırılmasının sonucu.
/// </summary>
internal enum SurumKiyasi
{
    /// <summary>
    /// Bilinmiyor covers versions that cannot be compared.
    /// </summary>
    Ayni,
    Eski,
    Yeni,
    Bilinmiyor
}
