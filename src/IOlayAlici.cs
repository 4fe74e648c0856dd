namespace Caltavex.Kurucu;

/// <summary>
/// Olayları alan tarafın yüzü.
/// </summary>
internal interface IOlayAlici
{
    /// <summary>
    /// Bir olayı alıcıya gönderir.
    /// </summary>
    /// <param name="olay">İletilecek olay.</param>
    void Gonder(Olay olay);
}
