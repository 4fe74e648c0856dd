/*
 * Shows an installation or removal run in a native Win32 window. Gonder, called on the reader
 * thread, queues each event in a channel and posts WmApp. The window procedure then drains the
 * queue on the UI thread, passes each event to Isle and calls Yenile once. Isle updates the stage,
 * sub-step, box lists and finish state, and Yerlestir turns these into text, boxes, the bar, the
 * details link and up to three buttons. A 33 ms timer repaints the bar area until Bitti arrives.
 * Bitir then freezes the bar and, after a successful run with a wizard address, starts a worker
 * probe whose result returns as WmSihirbazDurumu and picks the buttons.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading.Channels;

namespace Caltavex.Kurucu;

using static Yerel;

/// <summary>
/// Kurulum penceresi: kurulumun olaylarını aşama etiketi, çubuk, kutular ve ayrıntılarla
/// gösterir; bitişte sonuca göre düğmeler sunar.
/// </summary>
internal sealed class KurulumPenceresi : CaltavexPenceresi, IOlayAlici
{
    /// <summary>
    /// Registered in the constructor and passed to CreateWindowExW, so both calls must use this
    /// same name.
    /// </summary>
    private const string SinifAdi = "CaltavexKurulumPenceresi";
    /// <summary>
    /// Timer id shared by SetTimer in the constructor and KillTimer on WmDestroy.
    /// </summary>
    private const nuint CubukZamanlayici = 1;

    /// <summary>
    /// Posted by the wizard probe's worker thread, with the probe's result in wParam.
    /// </summary>
    private const uint WmSihirbazDurumu = WmApp + 1;

    /// <summary>
    /// GovdeRengi colors warning and note lines, HataRengi colors error-summary lines, and the last
    /// two color the bar after a success or a failure.
    /// </summary>
    private const uint GovdeRengi = 0x5B3A0A, HataRengi = 0x7F1D1D, Yesil = 0x16A34A, Kirmizi = 0xDC2626;

    /// <summary>
    /// Events are written on the reader thread and read only on the UI thread.
    /// </summary>
    private readonly Channel<Olay> _kuyruk = Channel.CreateUnbounded<Olay>(new UnboundedChannelOptions { SingleReader = true });
    /// <summary>
    /// Held in a field so the delegate stays reachable while the native window class keeps the
    /// function pointer made from it.
    /// </summary>
    private readonly PencereYordami _yordam;
    /// <summary>
    /// Module handle of the running executable, used to register the class, create the window and
    /// rebuild resources on a DPI change.
    /// </summary>
    private readonly nint _ornek;
    /// <summary>
    /// Session log path from Program; GunlukYolu falls back to it when the installation names no
    /// log of its own.
    /// </summary>
    private readonly string? _oturumGunlugu;

    /// <summary>
    /// Set by a Kaldirma event; it selects the removal stage table and texts, so that event must
    /// come before any stage events.
    /// </summary>
    private bool _kaldirma;
    private string _durum = "Kurulum başlatılıyor…";
    private string _altAdim = "";
    /// <summary>
    /// Label, bar start and end fractions and estimated seconds of the current known stage; while
    /// null the bar is indeterminate.
    /// </summary>
    private (string Etiket, double Bas, double Bit, double TahminSn)? _asama;
    /// <summary>
    /// Stopwatch reading in milliseconds when the current stage began; CubukDurumu measures the
    /// elapsed time from here.
    /// </summary>
    private long _asamaBaslangic;
    /// <summary>
    /// Each list holds lines with their colors, and Kutular shows each non-empty list as its own
    /// box.
    /// </summary>
    private readonly List<(string Metin, uint Renk)> _uyarilar = [], _hataSatirlari = [], _notlar = [];
    private bool _sac;
    /// <summary>
    /// The blocking message, the wizard address and the log path named by the installation; each
    /// stays null until its event arrives.
    /// </summary>
    private string? _engel, _sihirbaz, _gunlukYolu;
    /// <summary>
    /// Exit code once Bitti has been handled; null while the run is going on.
    /// </summary>
    private int? _bitti;
    /// <summary>
    /// Bar fraction at the moment of finishing, kept so a failed run's red bar stays where it
    /// stopped.
    /// </summary>
    private double _durduguOran;

    /// <summary>
    /// The last wizard probe result (see SihirbazYoklayici.Durum); null while a probe runs.
    /// </summary>
    private int? _sihirbazDurumu;
    /// <summary>
    /// Toggled by the details link (control id 110); Yerlestir shows or hides the details box from
    /// it.
    /// </summary>
    private bool _ayrintiAcik;
    /// <summary>
    /// Button i is drawn on _dugmeHwnd[i] and answers command id 101 + i; the first entry is drawn
    /// bold.
    /// </summary>
    private (string Metin, Eylem Eylem)[] _dugmeler = [];

    public KurulumPenceresi(string? oturumGunlugu)
    {
        _oturumGunlugu = oturumGunlugu;
        // A null module name gives the handle of the executable that started the process.
        _ornek = GetModuleHandleW(IntPtr.Zero);
        // The delegate must exist before the class structure below takes a function pointer from
        // it.
        _yordam = Yordam;
        WNDCLASSEXW sinif = new()
        {
            cbSize = (uint)Marshal.SizeOf<WNDCLASSEXW>(),
            lpfnWndProc = Marshal.GetFunctionPointerForDelegate(_yordam),
            hInstance = _ornek,
            hCursor = LoadCursorW(IntPtr.Zero, IdcArrow),
            lpszClassName = Marshal.StringToHGlobalUni(SinifAdi)
        };
        RegisterClassExW(ref sinif);
        // Width and height are 0 here; Boyutla sizes the window later, after Yerlestir has worked
        // out the content height.
        _hwnd = CreateWindowExW(PencereEkStili, SinifAdi, "Gümrah API Kurulumu", PencereStili,
            CwUsedefault, CwUsedefault, 0, 0, IntPtr.Zero, IntPtr.Zero, _ornek, IntPtr.Zero);
        // The DPI is read before resources and controls are built, so they are created for this
        // monitor.
        _dpi = GetDpiForWindow(_hwnd);
        KaynaklariKur(_ornek);
        DenetimleriKur(_ornek, "Ayrıntılar");
        // An edit box takes only about 32K characters by default; zero lifts that limit, so a long
        // installation's later lines still reach the details box.
        SendMessageW(_ayrintiKutusu, EmSetlimittext, IntPtr.Zero, IntPtr.Zero);
        DwmAyarla();
        Yerlestir();
        Boyutla(ortala: true);
        ShowWindow(_hwnd, SwShownormal);
        UpdateWindow(_hwnd);
        // The bar is repainted about 30 times a second so stage progress and the shine move
        // smoothly.
        SetTimer(_hwnd, CubukZamanlayici, 33, IntPtr.Zero);
    }

    /// <summary>Called on the reader thread: the event is queued for the UI thread.</summary>
    public void Gonder(Olay olay)
    {
        // An unbounded channel that is never completed accepts each write, so no event is lost.
        // Several posts may be handled by one drain, and a later post then finds an empty queue.
        _kuyruk.Writer.TryWrite(olay);
        PostMessageW(_hwnd, WmApp, IntPtr.Zero, IntPtr.Zero);
    }

    /// <summary>
    /// The finish code and the removal flag choose the title. For example, _bitti = 3 with
    /// _kaldirma = false gives the failed-installation title, and null means the run is still
    /// going.
    /// </summary>
    private string Baslik => (_bitti, _kaldirma) switch
    {
        (null, false) => "Gümrah API kuruluyor",
        (null, true) => "Gümrah API kaldırılıyor",
        (0, false) => "Kurulum tamamlandı",
        (0, true) => "Kaldırma tamamlandı",
        (_, false) => "Kurulum tamamlanamadı",
        (_, true) => "Kaldırma tamamlanamadı"
    };

    /// <summary>The log that "Günlüğü aç" opens: the installation's own if it named one.</summary>
    private string? GunlukYolu => _gunlukYolu ?? _oturumGunlugu;

    // ---------- Olaylar ----------------------------------------------------------------

    private void Isle(Olay olay)
    {
        // Runs only on the UI thread, from the WmApp drain, so the fields need no locking.
        switch (olay.Tur)
        {
            case OlayTuru.Asama:
                var tablo = _kaldirma ? Metin.KaldirmaAsamalari : Metin.Asamalar;
                // An unknown code is shown as it is, and the bar keeps the last known stage.
                if (tablo.TryGetValue(olay.A, out var asama))
                {
                    _asama = asama;
                    _asamaBaslangic = _saat.ElapsedMilliseconds;
                    _durum = asama.Etiket;
                }
                else _durum = olay.A;
                // Every stage event clears the sub-step, so a sub-step never outlives its stage.
                _altAdim = "";
                break;
            case OlayTuru.Adim: _altAdim = olay.A; break;
            case OlayTuru.Satir: AyrintiEkle(olay.A); break;
            case OlayTuru.Uyari:
                // Lines that OnKontrolUyarisi maps to null are dropped, for example a plain
                // "Tarayici: yok" line.
                if (Metin.OnKontrolUyarisi(olay.A) is { } uyari) _uyarilar.Add((uyari, GovdeRengi));
                break;
            case OlayTuru.Sac: _sac = true; break;
            case OlayTuru.Engel: _engel = olay.A; break;
            case OlayTuru.HataOzeti: _hataSatirlari.Add((olay.A, HataRengi)); break;
            case OlayTuru.Not: _notlar.Add((olay.A, GovdeRengi)); break;
            case OlayTuru.Sihirbaz: _sihirbaz = olay.A; break;
            case OlayTuru.GunlukYolu: _gunlukYolu = olay.A; break;
            case OlayTuru.Kaldirma:
                _kaldirma = true;
                _durum = "Kaldırma başlatılıyor…";
                break;
            // The code text goes through CikisKodu, so a missing or non-integer code counts as
            // failure 1.
            case OlayTuru.Bitti: Bitir(Program.CikisKodu(olay.A)); break;
        }
    }

    /// <summary>
    /// Adds a line to the end of the details box.
    /// </summary>
    private unsafe void AyrintiEkle(string satir)
    {
        // The caret goes to the end and the line replaces the empty selection there, so earlier
        // lines are kept and the box scrolls to the new one.
        nint uzunluk = SendMessageW(_ayrintiKutusu, WmGettextlength, IntPtr.Zero, IntPtr.Zero);
        SendMessageW(_ayrintiKutusu, EmSetsel, uzunluk, uzunluk);
        // A separator goes in only when the box already has text, so the first line does not start
        // with a blank line. The pinned pointer is valid for the synchronous SendMessageW.
        fixed (char* metin = (uzunluk == 0 ? "" : "\r\n") + satir)
            SendMessageW(_ayrintiKutusu, EmReplacesel, IntPtr.Zero, (nint)metin);
    }

    private void Bitir(int kod)
    {
        // The ratio is read before _bitti is set, so a failed run's bar stops where it was.
        _durduguOran = CubukDurumu().Oran;
        // From here on CubukDurumu returns the fixed finish state instead of the timed stage
        // progress.
        _bitti = kod;
        _altAdim = "";
        if (kod != 0)
        {
            _durum = "Çıkış kodu " + kod.ToString(System.Globalization.CultureInfo.InvariantCulture)
                + ": ayrıntılar günlükte.";
            _dugmeler = [("Günlüğü aç", Eylem.GunluguAc), ("Kapat", Eylem.Kapat)];
            return;
        }
        _durum = _kaldirma ? "Bütün kaldırma adımları tamamlandı." : "Bütün kurulum adımları tamamlandı.";
        _dugmeler = [("Kapat", Eylem.Kapat)];
        // The probe runs only after a success that reported a wizard address.
        if (!string.IsNullOrEmpty(_sihirbaz)) Yokla();
    }

    /// <summary>
    /// The probe can wait for seconds, so it runs on a worker thread and posts its result back;
    /// meanwhile only "Kapat" is offered.
    /// </summary>
    private void Yokla()
    {
        // Null hides the unreachable box until a new result arrives.
        _sihirbazDurumu = null;
        _dugmeler = [("Kapat", Eylem.Kapat)];
        // The address and handle are copied to locals so the worker thread reads no fields.
        string adres = _sihirbaz!;
        nint hwnd = _hwnd;
        // The probe result travels in wParam and is handled on the UI thread as WmSihirbazDurumu.
        Task.Run(() => PostMessageW(hwnd, WmSihirbazDurumu, SihirbazYoklayici.Durum(adres), IntPtr.Zero));
    }

    private void SihirbazSonucu(int durum)
    {
        _sihirbazDurumu = durum;
        // Durum 1 means the wizard answered, so it can be opened. Any other result, such as 0 or
        // -1, offers a retry instead.
        _dugmeler = durum == 1
            ? [("Sihirbazı aç", Eylem.SihirbaziAc), ("Adresi kopyala", Eylem.AdresiKopyala), ("Kapat", Eylem.Kapat)]
            : [("Yeniden dene", Eylem.YenidenDene), ("Adresi kopyala", Eylem.AdresiKopyala), ("Kapat", Eylem.Kapat)];
        Yenile();
    }

    private void Uygula(Eylem eylem)
    {
        switch (eylem)
        {
            case Eylem.SihirbaziAc: KabuktaAc(_sihirbaz); break;
            case Eylem.GunluguAc: KabuktaAc(GunlukYolu); break;
            case Eylem.AdresiKopyala: Kopyala(_sihirbaz ?? ""); break;
            case Eylem.YenidenDene:
                // Yokla resets the buttons but does not refresh, so Yenile follows it here to show
                // only "Kapat" during the retry.
                Yokla();
                Yenile();
                break;
            // Destroying the window leads to WmDestroy, whose PostQuitMessage ends the message
            // loop in Main.
            case Eylem.Kapat: DestroyWindow(_hwnd); break;
        }
    }

    /// <summary>
    /// Opens a URL or file with its associated handler. Dispose releases only the Process object,
    /// not the started program, and a null result is allowed.
    /// </summary>
    private static void KabuktaAc(string? hedef)
    {
        if (string.IsNullOrEmpty(hedef)) return;
        // A missing handler must not take the window down with it.
        try { Process.Start(new ProcessStartInfo(hedef) { UseShellExecute = true })?.Dispose(); }
        catch (Exception e) when (e is System.ComponentModel.Win32Exception or InvalidOperationException) { }
    }

    /// <summary>
    /// Puts text on the clipboard as Unicode text.
    /// </summary>
    private unsafe void Kopyala(string metin)
    {
        // If the clipboard cannot be opened, nothing is copied. After a successful open, the
        // finally block closes it on every path, including the early return.
        if (!OpenClipboard(_hwnd)) return;
        try
        {
            EmptyClipboard();
            // Room for the text plus a terminating null: a 10-character address takes 22 bytes.
            nint bellek = GlobalAlloc(GmemMoveable, (nuint)((metin.Length + 1) * sizeof(char)));
            if (bellek == IntPtr.Zero) return;
            char* hedef = (char*)GlobalLock(bellek);
            metin.AsSpan().CopyTo(new Span<char>(hedef, metin.Length));
            hedef[metin.Length] = '\0';
            GlobalUnlock(bellek);
            // On success the clipboard owns the memory; on failure it is freed here.
            if (SetClipboardData(CfUnicodetext, bellek) == IntPtr.Zero) GlobalFree(bellek);
        }
        finally { CloseClipboard(); }
    }

    // ---------- Çubuk ------------------------------------------------------------------

    protected override CubukGorunumu CubukDurumu()
    {
        if (_bitti is { } kod)
            return kod == 0 ? new(CubukKipi.Dolu, 1, Yesil) : new(CubukKipi.Dolu, _durduguOran, Kirmizi);
        if (_asama is not { } a) return new(CubukKipi.Belirsiz);
        // The bar moves from Bas toward Bit over TahminSn and then waits. For Bas 0.2, Bit 0.5,
        // TahminSn 10 and 4 s elapsed, it shows 0.2 + 0.3 * 0.4 = 0.32. After 10 s it holds at 0.5
        // until the next stage.
        double gecen = (_saat.ElapsedMilliseconds - _asamaBaslangic) / 1000.0;
        return new(CubukKipi.Dolu, a.Bas + (a.Bit - a.Bas) * Math.Min(1, gecen / a.TahminSn), Yesil, Parilti: true);
    }

    // ---------- Yerleşim ---------------------------------------------------------------

    protected override void Yerlestir()
    {
        // Every layout rebuilds the text and shape lists from scratch from the current state.
        _metinler.Clear();
        _sekiller.Clear();
        nint dc = GetDC(_hwnd);
        try
        {
            // Content sits between two 32-unit margins of a 560-unit-wide layout. Every size
            // passes through S.
            int x = S(32), w = S(560) - 2 * x, y = S(24);
            _logoAlan = Dikdortgen(x, y, S(232), S(48));
            y += S(48) + S(20);
            // Yaz returns the bottom of the wrapped text, so each block starts below the previous
            // one.
            y = Yaz(dc, Baslik, _yBaslik, 0x1F2328, x, w, y) + S(10);
            y = Yaz(dc, _durum, _yDurum, 0x1F2328, x, w, y) + S(2);
            y = Yaz(dc, _altAdim, _yAlt, 0x57606A, x, w, y) + S(12);
            _cubukAlan = Dikdortgen(x, y, w, S(8));
            y += S(8) + S(20);

            // Boxes are stacked in the order Kutular yields them, with a 12-unit gap.
            foreach (var (kutu, kural) in Kutular())
                y = KutuYerlestir(dc, kutu, x, w, y, kural) + S(12);

            int baglantiEn = S(4) + Genislik(dc, _yBaglanti, "Ayrıntılar") + S(8) + S(4) + S(6);
            MoveWindow(_ayrintiDugmesi, x - S(4), y, baglantiEn, S(24), true);
            ShowWindow(_ayrintiDugmesi, SwShow);
            y += S(24);

            // The details box gives way first when the window would not fit on the screen. It is
            // sized while closed too, so the lines added meanwhile wrap and scroll at its width.
            int dugmeSirasi = _dugmeler.Length > 0 ? S(16) + S(32) : 0;
            // Whatever height is left under the screen limit is clamped between 60 and 160 units.
            // For example, 100 units left gives 100, 200 gives 160 and 20 gives 60.
            int ayrintiBoy = Math.Max(S(60), Math.Min(S(160), EnFazlaIstemciBoyu() - y - S(6) - dugmeSirasi - S(24)));
            MoveWindow(_ayrintiKutusu, x, y + S(6), w, ayrintiBoy, true);
            ShowWindow(_ayrintiKutusu, _ayrintiAcik ? SwShow : SwHide);
            if (_ayrintiAcik) y += S(6) + ayrintiBoy;

            // Buttons sit right-aligned in their given order; the first one is the primary.
            int[] enler = new int[_dugmeler.Length];
            for (int i = 0; i < enler.Length; i++)
                enler[i] = Math.Max(S(96), Genislik(dc, i == 0 ? _yDugmeKalin : _yDugme, _dugmeler[i].Metin) + S(32));
            // The first button's left edge right-aligns the row. Widths 96 and 120 with one 8-unit
            // gap start it at x + w - 224.
            int bx = x + w - enler.Sum() - S(8) * Math.Max(0, enler.Length - 1);
            // All three button windows are visited so that buttons beyond the current list are
            // hidden.
            for (int i = 0; i < 3; i++)
            {
                if (i < enler.Length)
                {
                    MoveWindow(_dugmeHwnd[i], bx, y + S(16), enler[i], S(32), true);
                    bx += enler[i] + S(8);
                }
                ShowWindow(_dugmeHwnd[i], i < enler.Length ? SwShow : SwHide);
            }
            // The computed content height, which the window's size is based on.
            _istemciBoy = y + dugmeSirasi + S(24);
        }
        finally { ReleaseDC(_hwnd, dc); }
    }

    /// <summary>
    /// Measures the text wrapped at width w, queues it for painting, and returns the y just below
    /// it.
    /// </summary>
    private int Yaz(nint dc, string metin, nint yazi, uint renk, int x, int w, int y)
    {
        int boy = Olc(dc, yazi, metin, w);
        MetinEkle(Dikdortgen(x, y, w, boy), metin, yazi, renk, Dt.Left | Dt.Top | Dt.NoPrefix | Dt.WordBreak);
        return y + boy;
    }

    /// <summary>
    /// Boxes come in a fixed order: success, wizard unreachable, blocked, Sac notice, error
    /// summary, warnings, notes. The overflow texts take the count of hidden lines in place of {0}.
    /// </summary>
    private IEnumerable<(Kutu, SatirKurali)> Kutular()
    {
        if (_bitti == 0)
        {
            yield return (new Kutu
            {
                Baslik = _kaldirma ? "Gümrah API bu sunucudan kaldırıldı" : "Gümrah API kuruldu ve çalışıyor",
                Simge = SimgeTuru.Tamam,
                Govde = string.IsNullOrEmpty(_sihirbaz) ? null : "Kurulum sihirbazı: " + Gunluk.Gizle(_sihirbaz),
                Dipnot = GunlukYolu is null ? null : "Günlük: " + GunlukYolu
            }, new SatirKurali(0));
            // Null (probe running) and 1 (reachable) add no box; 0 and -1 both show the retry
            // hint.
            if (_sihirbazDurumu is 0 or -1)
                yield return (new Kutu
                {
                    Baslik = "Kurulum sihirbazına henüz ulaşılamıyor",
                    Simge = SimgeTuru.Bilgi,
                    Govde = "Servis açılırken biraz sürebilir. Birkaç saniye sonra “Yeniden dene”ye basın."
                }, new SatirKurali(0));
        }
        if (_engel is not null)
            yield return (new Kutu { Baslik = "Kurulum engellendi", Hata = true, Simge = SimgeTuru.Hata, Govde = _engel },
                new SatirKurali(0));
        if (_sac)
            yield return (new Kutu
            {
                Baslik = "Akıllı Uygulama Denetimi açık",
                Simge = SimgeTuru.Bilgi,
                Govde = "Denetim, kurulumun dosyalarını engelliyor. Kapatıp kurulumu yeniden başlatın:",
                Adimlar = Metin.SacAdimlari
            }, new SatirKurali(0));
        if (_hataSatirlari.Count > 0)
            yield return (new Kutu { Baslik = "Hata özeti", Hata = true, Simge = SimgeTuru.Hata, Satirlar = _hataSatirlari },
                new SatirKurali(150, KonsolSatirlari: true, Tasma: "… ve {0} satır daha"));
        if (_uyarilar.Count > 0)
            yield return (new Kutu { Baslik = "Ön kontrol uyarıları", Simge = SimgeTuru.Uyari, Satirlar = _uyarilar },
                new SatirKurali(150, Tasma: "… ve {0} uyarı daha"));
        if (_notlar.Count > 0)
            yield return (new Kutu { Baslik = "Notlar", Simge = SimgeTuru.Bilgi, Satirlar = _notlar },
                new SatirKurali(120, Tasma: "… ve {0} not daha"));
    }

    // ---------- Pencere yordamı --------------------------------------------------------

    private unsafe nint Yordam(nint hwnd, uint msg, nint wp, nint lp)
    {
        switch (msg)
        {
            case WmPaint:
            {
                nint hdc = BeginPaint(hwnd, out PAINTSTRUCT ps);
                Boya(hdc);
                EndPaint(hwnd, ref ps);
                return 0;
            }
            case WmErasebkgnd:
                // Returning 1 skips erasing the background, because Boya paints the whole area in
                // WmPaint.
                return 1;
            case WmNotify:
            {
                NMCUSTOMDRAW* cizim = (NMCUSTOMDRAW*)lp;
                if (cizim->hdr.code != NmCustomdraw || cizim->dwDrawStage != CddsPrepaint) break;
                // Only buttons that have an entry in _dugmeler are custom-drawn; other
                // notifications fall through to default handling.
                int sira = Array.IndexOf(_dugmeHwnd, cizim->hdr.hwndFrom);
                if (sira >= 0 && sira < _dugmeler.Length)
                {
                    DugmeCiz(cizim->hdc, cizim->rc, cizim->uItemState, sira == 0, _dugmeler[sira].Metin);
                    // Skipping default drawing leaves only what DugmeCiz drew.
                    return CdrfSkipdefault;
                }
                if (cizim->hdr.idFrom == 110)
                {
                    BaglantiCiz(cizim->hdc, cizim->rc, cizim->uItemState, "Ayrıntılar", _ayrintiAcik);
                    return CdrfSkipdefault;
                }
                break;
            }
            case WmCommand:
            {
                // Only clicks (notification code 0 in the high word) act; the details box's
                // own notifications pass by.
                int kimlik = (int)(wp & 0xFFFF);
                if (((wp >> 16) & 0xFFFF) != 0) break;
                // Ids 101 to 103 map to button indexes 0 to 2, and an id beyond the current button
                // count is ignored.
                if (kimlik is >= 101 and <= 103 && kimlik - 101 < _dugmeler.Length)
                {
                    Uygula(_dugmeler[kimlik - 101].Eylem);
                    return 0;
                }
                if (kimlik == 110)
                {
                    _ayrintiAcik = !_ayrintiAcik;
                    Yenile();
                    return 0;
                }
                break;
            }
            case WmCtlcoloredit:
            case WmCtlcolorstatic:
                // Only the details box gets these colors; the returned brush paints its
                // background.
                if (lp != _ayrintiKutusu) break;
                SetBkColor(wp, Cref(0xF6F8FA));
                SetTextColor(wp, Cref(0x1F2328));
                return _ayrintiFirca;
            case WmTimer:
                // Only the bar moves, and only until the finish.
                if (_bitti is null)
                {
                    RECT alan = _cubukAlan;
                    InvalidateRect(hwnd, &alan, false);
                }
                return 0;
            case WmDpichanged:
                // The new DPI is in the low word of wParam.
                _dpi = (uint)(wp & 0xFFFF);
                KaynaklariKur(_ornek);
                Yenile();
                return 0;
            case WmApp:
                while (_kuyruk.Reader.TryRead(out Olay olay)) Isle(olay);
                Yenile();
                return 0;
            case WmSihirbazDurumu:
                // The int cast restores a negative result such as -1 from wParam.
                SihirbazSonucu((int)wp);
                return 0;
            case WmDestroy:
                // Stops the bar timer, releases resources, and ends the message loop in Main.
                KillTimer(hwnd, CubukZamanlayici);
                KaynaklariBirak();
                PostQuitMessage(0);
                return 0;
        }
        return DefWindowProcW(hwnd, msg, wp, lp);
    }
}
