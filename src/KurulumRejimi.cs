using System.Threading.Channels;

namespace Caltavex.Kurucu;

/// <summary>
/// Kullanıcı arayüzünde tetiklenebilen eylemler.
/// </summary>
internal enum Eylem
{
    /// <summary>
    /// Yok stays first, so a default Eylem is no action.
    /// </summary>
    Yok,
    SihirbaziAc,
    UygulamayiAc,
    Kapat,
    YenidenDene,
    GunluguAc,
    AdresiKopyala,
    Kaldir,
    TamamenSec,
    TamamenOnayla,
    Geri,
    Vazgec,
    KurulumaDevam,
    KaldirmayaGec
}

/// <summary>
/// UI iş parçacığına gönderilen olay türü.
/// </summary>
/// <remarks>
/// The byte base keeps each queued event small; values above 255 would not fit.
/// </remarks>
internal enum OlayTuru : byte
{
    Satir,
    Asama,
    Adim,
    Sac,
    Engel,
    Uyari,
    HataOzeti,
    Not,
    Sihirbaz,
    GunlukYolu,
    Kaldirma,
    Yetki,
    Baslatiliyor,
    Gizle,
    Bitti
}
