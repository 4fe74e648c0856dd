/*
 * Checks Olay's line form: Kodla writes kind, color and text split by '|', and Coz reads it back
 * or rejects lines that do not fit.
 */
namespace Caltavex.Kurucu.Tests;

public class OlayTestleri
{
    [Fact]
    public void Kodlanan_olay_aynen_cozulur_A_daki_satir_sonlari_bosluk_olur()
    {
        // CR and LF each become a space; the pipe survives because the text is the last field.
        string satir = new Olay(OlayTuru.HataOzeti, "a|b\r\nc", "Red").Kodla();

        Assert.Equal("6|Red|a|b  c", satir);
        Assert.True(Olay.Coz(satir, out Olay olay));
        Assert.Equal(new Olay(OlayTuru.HataOzeti, "a|b  c", "Red"), olay);
    }

    /// <summary>
    /// Plain text, a single separator, a non-number, a signed number and kind 15 all fail; kind 14
    /// is accepted.
    /// </summary>
    [Theory]
    [InlineData("duz metin")]
    [InlineData("1|paket")]
    [InlineData("x||a")]
    [InlineData("+1||a")]
    [InlineData("15||a")]
    public void Olay_olmayan_satiri_reddeder(string satir)
    {
        Assert.False(Olay.Coz(satir, out Olay olay));
        Assert.Equal(default, olay);
    }
}
