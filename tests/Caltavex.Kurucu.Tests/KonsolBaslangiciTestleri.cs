/*
 * Runs the built program with --konsol as a child dotnet process and feeds it encoded lines on
 * standard input. It then checks the exit code, the console text and the single log left in a
 * fresh temp folder.
 */
using System.Diagnostics;
using System.Text;

namespace Caltavex.Kurucu.Tests;

/// <summary>
/// The console start as a user runs it: the built program, fed on standard input, with its own
/// temp folder so the session log it leaves can be read.
/// </summary>
public class KonsolBaslangiciTestleri
{
    private static (int Kod, string Cikti, string Gunluk) Calistir(params string[] satirlar)
    {
        string gecici = Directory.CreateTempSubdirectory("kurucu-").FullName;
        ProcessStartInfo bilgi = new("dotnet")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            StandardInputEncoding = new UTF8Encoding(false),
            StandardOutputEncoding = Encoding.UTF8
        };
        bilgi.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Caltavex.Kurucu.dll"));
        bilgi.ArgumentList.Add("--konsol");
        // On Unix, .NET's temp path follows TMPDIR, so the session log lands in this folder.
        bilgi.Environment["TMPDIR"] = gecici;
        using Process surec = Process.Start(bilgi)!;
        foreach (string satir in satirlar) surec.StandardInput.WriteLine(satir);
        // Closing the input ends the program's reader loop, which then finishes the run.
        surec.StandardInput.Close();
        // All output is read before waiting for exit.
        string cikti = surec.StandardOutput.ReadToEnd();
        Assert.True(surec.WaitForExit(30000));
        // Exactly one log file must exist, so a second log would fail here.
        string gunluk = File.ReadAllText(Assert.Single(Directory.GetFiles(gecici, "BriraVia-*.log")));
        return (surec.ExitCode, cikti, gunluk);
    }

    [Fact]
    public void Satirlari_basar_gunluge_gizleyerek_yazar_ve_Bitti_koduyla_cikar()
    {
        // Each line is "kind|color|text", and "14||3" is a Bitti with code 3, which becomes the
        // exit code. The stage and wizard lines go only to the log, and the line that is not
        // encoded passes as a plain line.
        var (kod, cikti, gunluk) = Calistir(
            "0|Green|Kurulum başladı", "1||paket", "kodlanmamış satır",
            "8||http://127.0.0.1:5000/?anahtar=s1rr1", "0||belirteç eyJhbGciOiJIUzI1NiJ9abcdef", "14||3");

        Assert.Equal(3, kod);
        // The console text keeps the token-like word, while the log hides it.
        Assert.Equal("Kurulum başladı\nkodlanmamış satır\nbelirteç eyJhbGciOiJIUzI1NiJ9abcdef\n", cikti.ReplaceLineEndings("\n"));
        Assert.Contains("---- asama: paket", gunluk);
        Assert.Contains("kodlanmamış satır", gunluk);
        // The key value in the wizard address is masked in the log.
        Assert.Contains("---- sihirbaz: http://127.0.0.1:5000/?anahtar=<gizli>", gunluk);
        Assert.Contains("belirteç <token>", gunluk);
        Assert.DoesNotContain("s1rr1", gunluk);
        Assert.Contains("---- cikis kodu: 3", gunluk);
    }

    [Fact]
    public void Bitti_gelmeden_biten_girdi_1_koduyla_biter()
    {
        // With no Bitti line, the input runs out and the reader supplies Bitti(1).
        var (kod, cikti, gunluk) = Calistir("0||tek satır");

        Assert.Equal(1, kod);
        Assert.Equal("tek satır\n", cikti.ReplaceLineEndings("\n"));
        Assert.Contains("---- cikis kodu: 1", gunluk);
    }
}
