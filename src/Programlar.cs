/*
 * Event receivers and a loopback HTTP probe. GunlukluAlici logs each event kind with its own
 * prefix and then always forwards to the wrapped receiver, so it can sit in front of KonsolAlici,
 * which prints only Satir events and reads B as a console colour name. SihirbazYoklayici.Durum
 * opens a raw TCP connection, sends a minimal GET and classifies the reply through DurumSatiri.
 */
namespace Caltavex.Kurucu;

/// <summary>Satır olaylarını konsola, varsa rengiyle basar.</summary>
internal sealed class KonsolAlici : IOlayAlici
{
    private readonly object _kilit = new();

    public void Gonder(Olay olay)
    {
        if (olay.Tur != OlayTuru.Satir) return;
        lock (_kilit)
        {
            ConsoleColor? onceki = null;
            // Colour is applied only when B parses as a ConsoleColor and output is not redirected.
            // onceki is set only after the change succeeds, so the restore runs only when the
            // colour really changed.
            if (olay.B.Length > 0 && Enum.TryParse(olay.B, out ConsoleColor renk) && !Console.IsOutputRedirected)
                try { ConsoleColor simdiki = Console.ForegroundColor; Console.ForegroundColor = renk; onceki = simdiki; } catch { }
            Console.WriteLine(olay.A);
            if (onceki is { } eski) try { Console.ForegroundColor = eski; } catch { }
        }
    }

    /// <summary>
    /// A shared instance, so every caller goes through the same lock.
    /// </summary>
    public static readonly KonsolAlici Ornek = new();
}

/// <summary>Olayları oturum günlüğüne yazar ve sonraki alıcıya iletir.</summary>
internal sealed class GunlukluAlici(IOlayAlici ileri, Gunluk? gunluk) : IOlayAlici
{
    public void Gonder(Olay olay)
    {
        switch (olay.Tur)
        {
            case OlayTuru.Satir:    gunluk?.Yaz(olay.A); break;
            case OlayTuru.Asama:    gunluk?.Yaz("---- asama: " + olay.A); break;
            case OlayTuru.Sac:      gunluk?.Yaz("---- akilli uygulama denetimi: " + olay.A); break;
            case OlayTuru.Sihirbaz:
                gunluk?.Yaz("---- sihirbaz: " + (olay.A.Length == 0 ? "(adres alinamadi)" : Gunluk.Gizle(olay.A)));
                break;
            case OlayTuru.Bitti:    gunluk?.Yaz("---- cikis kodu: " + olay.A); break;
            // Adim events are not logged but are still forwarded below.
            case OlayTuru.Adim: break;
        }
        // Forwarding happens even when gunluk is null, so a missing log never stops events.
        ileri.Gonder(olay);
    }
}

/// <summary>Yerel sihirbaz adresine HTTP isteği atıp durum satırını yorumlar.</summary>
internal static class SihirbazYoklayici
{
    /// <summary>1: yanıt 2xx/3xx, 0: 404, -1: erişilemedi ya da başka bir yanıt.</summary>
    internal static int Durum(string adres, int zamanAsimiMs = 3000)
    {
        if (!Uri.TryCreate(adres, UriKind.Absolute, out Uri? uri) || uri.Scheme != Uri.UriSchemeHttp
            || uri.Host is not ("localhost" or "127.0.0.1")) return -1;
        try
        {
            using System.Net.Sockets.Socket soket = new(
                System.Net.Sockets.AddressFamily.InterNetwork,
                System.Net.Sockets.SocketType.Stream,
                System.Net.Sockets.ProtocolType.Tcp)
            {
                ReceiveTimeout = zamanAsimiMs,
                SendTimeout = zamanAsimiMs
            };
            IAsyncResult baglan = soket.BeginConnect(System.Net.IPAddress.Loopback, uri.Port, null, null);
            // Socket timeouts don't cover connecting, so the wait handle bounds it; on timeout, -1
            // is returned and the using disposes the socket.
            if (!baglan.AsyncWaitHandle.WaitOne(zamanAsimiMs)) return -1;
            soket.EndConnect(baglan);
            string istek = "GET " + uri.PathAndQuery + " HTTP/1.1\r\nHost: localhost:" + uri.Port
                + "\r\nUser-Agent: BriraVia\r\nConnection: close\r\n\r\n";
            soket.Send(System.Text.Encoding.ASCII.GetBytes(istek));
            byte[] tampon = new byte[256];
            int n = 0;
            // Yalnızca durum satırı lazım: ilk satır sonu görülünce okuma biter
            while (n < tampon.Length && (n == 0 || Array.IndexOf(tampon, (byte)0x0A, 0, n) < 0))
            {
                // A receive timeout throws SocketException, which the catch turns into -1.
                int okunan = soket.Receive(tampon, n, tampon.Length - n, System.Net.Sockets.SocketFlags.None);
                if (okunan <= 0) break;
                n += okunan;
            }
            return DurumSatiri(System.Text.Encoding.ASCII.GetString(tampon, 0, n));
        }
        catch (Exception e) when (e is System.Net.Sockets.SocketException or ObjectDisposedException
            or InvalidOperationException or IOException) { return -1; }
    }

    internal static int DurumSatiri(string yanit)
    {
        int bosluk = yanit.IndexOf(' ');
        // Requires an "HTTP/" prefix, a space and three characters after it. "HTTP/1.1 302 Found"
        // gives 302, hence 1; "HTTP/1.1 404" gives 0; "HTTP/1.1 500" gives -1.
        if (!yanit.StartsWith("HTTP/", StringComparison.Ordinal) || bosluk < 0 || yanit.Length < bosluk + 4)
            return -1;
        if (!int.TryParse(yanit.AsSpan(bosluk + 1, 3), System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out int kod))
            return -1;
        return kod == 404 ? 0 : kod is >= 200 and < 400 ? 1 : -1;
    }
}
