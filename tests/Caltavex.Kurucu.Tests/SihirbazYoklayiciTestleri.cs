/*
 * Checks SihirbazYoklayici.Durum against a one-shot loopback server. 2xx and 3xx statuses give 1
 * and 404 gives 0. A malformed status, a closed port, or a non-local or non-http address gives -1.
 * The request line and Host header are checked as well.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Caltavex.Kurucu.Tests;

public class SihirbazYoklayiciTestleri
{
    /// <summary>A loopback listener that answers one request with the given status line.</summary>
    private static int Yokla(string durumSatiri, string ad = "127.0.0.1")
    {
        using TcpListener dinleyici = new(IPAddress.Loopback, 0);
        dinleyici.Start();
        int port = ((IPEndPoint)dinleyici.LocalEndpoint).Port;
        Task<string> istek = Task.Run(() =>
        {
            using TcpClient istemci = dinleyici.AcceptTcpClient();
            NetworkStream akis = istemci.GetStream();
            byte[] tampon = new byte[1024];
            // One read of up to 1024 bytes is enough for the request line and Host header compared
            // below.
            string okunan = Encoding.ASCII.GetString(tampon, 0, akis.Read(tampon));
            akis.Write(Encoding.ASCII.GetBytes(durumSatiri + "\r\nContent-Length: 0\r\n\r\n"));
            return okunan;
        });
        int sonuc = SihirbazYoklayici.Durum("http://" + ad + ":" + port + "/kurulum?anahtar=k", 5000);
        // The Host header names localhost even when the address used 127.0.0.1.
        Assert.StartsWith("GET /kurulum?anahtar=k HTTP/1.1\r\nHost: localhost:" + port, istek.Result);
        return sonuc;
    }

    [Theory]
    [InlineData("HTTP/1.1 200 OK", 1)]
    [InlineData("HTTP/1.1 302 Found", 1)]
    [InlineData("HTTP/1.1 404 Not Found", 0)]
    [InlineData("HTTP/1.1 500 Internal Server Error", -1)]
    [InlineData("HTTP/1.1 20", -1)]
    public void Durum_satirini_yorumlar(string durumSatiri, int beklenen)
    {
        Assert.Equal(beklenen, Yokla(durumSatiri));
    }

    [Fact]
    public void Localhost_adi_da_geri_donus_adresine_baglanir()
    {
        Assert.Equal(1, Yokla("HTTP/1.0 204 No Content", "localhost"));
    }

    [Fact]
    public void Dinleyen_yoksa_erisilemedi_der()
    {
        using TcpListener dinleyici = new(IPAddress.Loopback, 0);
        dinleyici.Start();
        int port = ((IPEndPoint)dinleyici.LocalEndpoint).Port;
        // The port is freed, so the connection is refused.
        dinleyici.Stop();

        Assert.Equal(-1, SihirbazYoklayici.Durum("http://127.0.0.1:" + port + "/", 2000));
    }

    [Theory]
    [InlineData("http://sihirbaz.example/")]
    [InlineData("https://127.0.0.1/")]
    [InlineData("adres degil")]
    public void Yerel_http_olmayan_adrese_gitmez(string adres)
    {
        // A non-local host, https and a non-address all give -1.
        Assert.Equal(-1, SihirbazYoklayici.Durum(adres, 500));
    }
}
