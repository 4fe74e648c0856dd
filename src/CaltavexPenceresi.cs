/*
 * Base class for windows that lay out text, rounded boxes and vector icons into two lists at
 * layout time, then replay those lists in a double-buffered paint. Yenile calls the derived
 * Yerlestir, which fills _metinler and _sekiller (directly or through MetinEkle and KutuYerlestir)
 * and sets _istemciBoy; if that height changed, Boyutla resizes the window, and the window and its
 * buttons are then invalidated. KaynaklariKur builds the DPI-scaled fonts, brushes, logo and icons
 * from the current _dpi, so it has to run again after _dpi changes, and KaynaklariBirak frees
 * them. Boya draws shapes, logo and progress bar through GDI+ and all text through GDI, while
 * DugmeCiz and BaglantiCiz paint owner-drawn buttons the same way.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Caltavex.Kurucu;

using static Yerel;

/// <summary>
/// Pencerelerin ortak kabuğu: denetimler, yazılar ve simgeler aynı düzende yerleşir.
/// Simgelerin tamamı vektör olarak çizilir.
/// </summary>
internal abstract class CaltavexPenceresi
{
    /// <summary>
    /// Pixel widths of the embedded logo images, in ascending order; LogoYukle takes the first one
    /// at least as wide as S(232), so the order matters. Example: at 144 DPI the target is 348 and
    /// logo-348.png is loaded.
    /// </summary>
    private static readonly int[] LogoGenislikleri = [232, 290, 348, 406, 464, 580, 696];

    /// <summary>
    /// The window's style flags. Boyutla and EnFazlaIstemciBoyu measure the frame with them, so a
    /// derived window must be created with them too.
    /// </summary>
    protected const uint PencereStili = WS_OVERLAPPEDWINDOW & ~(WS_MAXIMIZEBOX | WS_SIZEBOX) | WS_CLIPCHILDREN,
        PencereEkStili = WS_EX_APPWINDOW | WS_EX_CONTROLPARENT;

    /// <summary>
    /// Starts at 96, so S returns its input unchanged until a derived window sets the real DPI.
    /// </summary>
    protected uint _dpi = 96;
    /// <summary>
    /// Three push buttons with control IDs 101 to 103, created by DenetimleriKur; Yenile and
    /// KaynaklariKur walk all three slots and skip empty ones where they check.
    /// </summary>
    protected readonly nint[] _dugmeHwnd = new nint[3];
    /// <summary>
    /// Font handles, recreated by every KaynaklariKur call and deleted by YazilariBirak.
    /// MetinParcasi entries store these handles, so text laid out before a font rebuild keeps the
    /// old handles until Yerlestir runs again.
    /// </summary>
    protected nint _yDurum, _yAlt, _yBaslik, _ySoruBaslik, _yGovde, _yKutuBaslik, _yKutu, _yDipnot;
    protected nint _yDugme, _yDugmeKalin, _yBaglanti, _yBaglantiAlti, _yRozet, _ySurum, _yGirdi;
    protected nint _yMono;
    /// <summary>
    /// The two brushes do not depend on DPI, so KaynaklariKur creates them only once.
    /// </summary>
    protected nint _beyazFirca, _ayrintiFirca;
    protected nint _ayrintiDugmesi, _ayrintiKutusu;
    /// <summary>
    /// Rebuilt on each layout. Boya draws shapes in list order, so a later shape covers an earlier
    /// one, and all text is drawn after every shape.
    /// </summary>
    protected readonly List<MetinParcasi> _metinler = [];
    protected readonly List<Sekil> _sekiller = [];
    /// <summary>
    /// Rectangle the logo bitmap is stretched into, and the rectangle of the progress bar; both are
    /// set by the derived layout.
    /// </summary>
    protected RECT _logoAlan;
    protected RECT _cubukAlan;
    /// <summary>
    /// Client height in pixels produced by Yerlestir; Boyutla adds the frame to it to get the
    /// window height.
    /// </summary>
    protected int _istemciBoy;
    /// <summary>
    /// _logoAkis is the COM stream the logo bitmap was decoded from; it stays alive as long as
    /// _logo and is released after it in LogoBirak.
    /// </summary>
    private nint _logo, _logoAkis, _ikonBuyuk, _ikonKucuk;
    /// <summary>
    /// When set, Boyutla puts the window at this point instead of centring it or keeping it where
    /// it is.
    /// </summary>
    private POINT? _konum;
    protected nint _hwnd;

    /// <summary>
    /// Runs from construction and gives CubukCiz its animation phase, so every repaint shows the
    /// bar at the current point of its cycle.
    /// </summary>
    protected readonly Stopwatch _saat = Stopwatch.StartNew();
    /// <summary>
    /// Read once at construction, so a later change to the system animation setting is not seen by
    /// this window.
    /// </summary>
    private readonly bool _hareket = HareketAcik();

    protected CaltavexPenceresi() { }

    protected abstract void Yerlestir();
    protected abstract CubukGorunumu CubukDurumu();

    public POINT? Konum => _konum;
    public nint Hwnd => _hwnd;

    /// <summary>
    /// Hook called by KaynaklariKur after the new fonts exist, so a derived window can hand them to
    /// its own child controls.
    /// </summary>
    protected virtual void EkDenetimYazilari() { }

    // ---------- Yerleşim ölçümü -------------------------------------------------------

    protected int S(int dip) => (int)Math.Round(dip * (double)_dpi / 96.0, MidpointRounding.AwayFromZero);
    /// <summary>
    /// Both S overloads scale device-independent units by _dpi/96. The int overload rounds halves
    /// away from zero, e.g. S(14) at 120 DPI is 17.5, giving 18; this float overload keeps the
    /// fraction, e.g. S(2.5f) at 120 DPI is 3.125.
    /// </summary>
    protected float S(float dip) => (float)(dip * _dpi / 96.0);

    /// <summary>
    /// Builds a RECT from origin and size; Sag and Alt are the edges just past the area, so the
    /// width and height come back unchanged.
    /// </summary>
    protected static RECT Dikdortgen(int x, int y, int en, int boy) =>
        new RECT { Sol = x, Ust = y, Sag = x + en, Alt = y + boy };

    // ---------- Yeniden düzen ---------------------------------------------------------

    protected unsafe void Yenile()
    {
        // Before the window exists there is nothing to measure against or resize.
        if (_hwnd == IntPtr.Zero) return;

        // Only a height change resizes, and with ortala false the window keeps its place unless
        // its bottom would leave the work area.
        int oncekiBoy = _istemciBoy;
        Yerlestir();
        if (_istemciBoy != oncekiBoy) Boyutla(ortala: false);

        // The buttons are separate child windows that paint themselves, so they are invalidated
        // one by one; no erase is requested because Boya covers the whole client area.
        InvalidateRect(_hwnd, null, false);
        for (int i = 0; i < 3; i++) InvalidateRect(_dugmeHwnd[i], null, false);
    }

    protected void MetinEkle(RECT alan, string metin, nint yazi, uint renk, uint bicim)
        => _metinler.Add(new MetinParcasi(alan, metin, yazi, renk, bicim));

    /// <summary>
    /// Lays out a callout box at (x, y) with width w: an icon column, a wrapped title, then
    /// optional body, numbered steps, coloured lines limited by kural, and a footnote, each with
    /// its own gap. It adds text pieces and shapes and returns the y just below the box, so the
    /// caller can stack the next element there.
    /// </summary>
    protected int KutuYerlestir(nint dc, Kutu k, int x, int w, int y, SatirKurali kural)
    {
        // At 96 DPI with x = 0 and w = 500, the text column starts at 14 + 18 + 10 = 42 and is 500
        // - 14 - 42 = 444 wide, leaving the same 14 px padding on the right.
        int icBosluk = S(14), simgeBoyu = S(18);
        int govdeX = x + icBosluk + simgeBoyu + S(10);
        int govdeW = x + w - icBosluk - govdeX;
        // Hata selects the second palette for fill, border and text; colours are written as
        // 0xRRGGBB and turned into GDI colours by Cref at paint time.
        uint zemin = (uint)(k.Hata ? 0xFEF2F2 : 0xFFFBEB);
        uint cerceve = (uint)(k.Hata ? 0xF5C2C2 : 0xF3D98B);
        uint baslikRenk = (uint)(k.Hata ? 0x991B1B : 0x7C4A03);
        uint govdeRenk = (uint)(k.Hata ? 0x7F1D1D : 0x5B3A0A);
        int baslangic = y + icBosluk;
        int baslikBoy = Olc(dc, _yKutuBaslik, k.Baslik, govdeW);

        // The icon is centred on the first title line, not on the whole title, so it stays beside
        // the first line when the title wraps.
        _sekiller.Add(new Sekil(SekilTuru.Simge,
            Dikdortgen(x + icBosluk, baslangic + (SatirBoyu(dc, _yKutuBaslik) - simgeBoyu) / 2,
                simgeBoyu, simgeBoyu), 0, 0, 0, k.Simge));
        MetinEkle(Dikdortgen(govdeX, baslangic, govdeW, baslikBoy), k.Baslik, _yKutuBaslik,
            baslikRenk, Dt.Left | Dt.Top | Dt.NoPrefix | Dt.WordBreak);
        baslangic += baslikBoy;

        if (k.Govde is not null)
        {
            baslangic += S(4);
            int govdeBoy = Olc(dc, _yKutu, k.Govde, govdeW);
            MetinEkle(Dikdortgen(govdeX, baslangic, govdeW, govdeBoy), k.Govde, _yKutu, govdeRenk,
                Dt.Left | Dt.Top | Dt.NoPrefix | Dt.WordBreak | Dt.EditControl);
            baslangic += govdeBoy;
        }

        if (k.Adimlar is not null)
        {
            baslangic += S(6);
            int adimKenarBoslugu = S(18);
            for (int i = 0; i < k.Adimlar.Length; i++)
            {
                // Steps are numbered from 1, formatted with the invariant culture.
                string sira = (i + 1).ToString(CultureInfo.InvariantCulture) + ".";
                // Each step is measured at the text width minus the number column, so the wrapped
                // step text never runs under its number.
                int adimBoyutu = Olc(dc, _yKutu, k.Adimlar[i], govdeW - adimKenarBoslugu);
                MetinEkle(Dikdortgen(govdeX, baslangic, adimKenarBoslugu, adimBoyutu), sira,
                    _yKutuBaslik, baslikRenk, Dt.Left | Dt.Top | Dt.NoPrefix | Dt.SingleLine);
                MetinEkle(Dikdortgen(govdeX + adimKenarBoslugu, baslangic, govdeW - adimKenarBoslugu, adimBoyutu),
                    k.Adimlar[i], _yKutu, govdeRenk, Dt.Left | Dt.Top | Dt.NoPrefix | Dt.WordBreak);
                baslangic += adimBoyutu + S(3);
            }
        }

        if (k.Satirlar is not null)
        {
            baslangic += S(4);
            int tasan = 0;
            foreach (var (ham, renk) in k.Satirlar)
            {
                // The limit is checked against the height used so far before each line, so the
                // last line that is drawn may reach past S(kural.Sinir). With no Tasma text the
                // remaining lines are dropped; otherwise they are counted for the overflow note.
                if (baslangic - y > S(kural.Sinir))
                {
                    if (kural.Tasma is null) break;
                    tasan++;
                    continue;
                }

                string metin = ham;
                int ek = 0;
                if (kural.KonsolSatirlari)
                {
                    // In console mode, empty or whitespace-only lines become a fixed 6 DIP gap and
                    // are never measured.
                    if (string.IsNullOrWhiteSpace(ham)) { baslangic += S(6); continue; }
                    // Leading spaces become an indent of 4 DIP each, capped at 8 spaces, and are
                    // removed from the text. Example at 96 DPI: ten spaces give 8 × 4 = 32 px.
                    // Only the space character counts.
                    int bosluk = 0;
                    while (bosluk < ham.Length && ham[bosluk] == ' ') bosluk++;
                    ek = Math.Min(bosluk, 8) * S(4);
                    metin = ham[bosluk..];
                }

                int satirBoy = Olc(dc, _yKutu, metin, govdeW - ek);
                MetinEkle(Dikdortgen(govdeX + ek, baslangic, govdeW - ek, satirBoy), metin,
                    _yKutu, renk, Dt.Left | Dt.Top | Dt.NoPrefix | Dt.WordBreak | Dt.EditControl);
                baslangic += satirBoy + S(2);
            }

            if (tasan > 0)
            {
                // Tasma is a composite format string that receives the number of hidden lines as
                // {0}; tasan only grows when Tasma is non-null, so the null-forgiving operator
                // holds.
                string dipnot = string.Format(CultureInfo.InvariantCulture, kural.Tasma!, tasan);
                int boy = SatirBoyu(dc, _yDipnot);
                MetinEkle(Dikdortgen(govdeX, baslangic, govdeW, boy), dipnot, _yDipnot, govdeRenk,
                    Dt.Left | Dt.Top | Dt.NoPrefix | Dt.SingleLine);
                baslangic += boy;
            }
        }

        if (k.Dipnot is not null)
        {
            // The footnote gets a larger gap and a fixed grey-toned colour, whichever palette Hata
            // chose.
            baslangic += S(8);
            int boy = Olc(dc, _yDipnot, k.Dipnot, govdeW);
            MetinEkle(Dikdortgen(govdeX, baslangic, govdeW, boy), k.Dipnot, _yDipnot, 0x57606A,
                Dt.Left | Dt.Top | Dt.NoPrefix | Dt.WordBreak | Dt.EditControl);
            baslangic += boy;
        }

        // The bottom padding is added before the box height is known; the background is inserted
        // at index 0 so it paints beneath every shape already in the list, including this box's
        // own icon.
        baslangic += icBosluk;
        _sekiller.Insert(0, new Sekil(SekilTuru.Kutu, Dikdortgen(x, y, w, baslangic - y), zemin, cerceve, S(8)));
        return baslangic;
    }

    /// <summary>
    /// Returns the height of the text wrapped to width en, using DrawTextW with CalcRect so nothing
    /// is drawn. The width is at least 1, and empty text is measured as a single space so it still
    /// takes one line. The font stays selected in dc afterwards.
    /// </summary>
    protected static int Olc(nint dc, nint yazi, string metin, int en)
    {
        SelectObject(dc, yazi);
        RECT alan = new() { Sag = Math.Max(1, en) };
        DrawTextW(dc, metin.Length == 0 ? " " : metin, -1, ref alan,
            Dt.Left | Dt.Top | Dt.NoPrefix | Dt.WordBreak | Dt.EditControl | Dt.CalcRect);
        return alan.Boy;
    }

    /// <summary>
    /// Width of the text on one line in the given font, measured the same way without wrapping.
    /// </summary>
    protected static int Genislik(nint dc, nint yazi, string metin)
    {
        SelectObject(dc, yazi);
        RECT alan = default;
        DrawTextW(dc, metin, -1, ref alan, Dt.Left | Dt.Top | Dt.NoPrefix | Dt.SingleLine | Dt.CalcRect);
        return alan.En;
    }

    /// <summary>
    /// Height of one line in this font: a two-character sample measured at a width too large to
    /// wrap.
    /// </summary>
    protected static int SatirBoyu(nint dc, nint yazi) => Olc(dc, yazi, "Çg", 10000);

    // ---------- Ekrana uygun boyut ----------------------------------------------------

    protected unsafe int EnFazlaIstemciBoyu()
    {
        // Largest client height that fits the work area of the window's nearest monitor. If the
        // monitor query fails it returns a very large value, so no real limit applies.
        MONITORINFO mi = new() { cbSize = (uint)sizeof(MONITORINFO) };
        if (!GetMonitorInfoW(MonitorFromWindow(_hwnd, MonitorDefaults2Nearest), ref mi))
            return int.MaxValue / 2;

        // The window's own style flags are used, or the frame height subtracted here would not
        // match the real window.
        RECT kenarlik = new() { Sag = S(560), Alt = 0 };
        // Alt is 0, so after the adjustment the rectangle's height is only the frame and caption
        // overhead for these styles at this DPI.
        AdjustWindowRectExForDpi(ref kenarlik, PencereStili, false, PencereEkStili, _dpi);
        // A further S(8) is kept free below the window.
        return mi.rcWork.Boy - kenarlik.Boy - S(8);
    }

    /// <summary>
    /// Pencereyi istemci boyuna göre yeniden boyutlandırır ve konumlandırır.
    /// </summary>
    protected unsafe void Boyutla(bool ortala)
    {
        // The client width is fixed at 560 DIP; the client height comes from _istemciBoy, and the
        // rectangle grows to the full window size.
        RECT kenarlik = new() { Sag = S(560), Alt = _istemciBoy };
        AdjustWindowRectExForDpi(ref kenarlik, PencereStili, false, PencereEkStili, _dpi);
        int en = kenarlik.En, boy = kenarlik.Boy;

        GetWindowRect(_hwnd, out RECT mevcut);
        MONITORINFO mi = new() { cbSize = (uint)sizeof(MONITORINFO) };
        // The result is not checked here; the placement below uses whatever work area comes back.
        GetMonitorInfoW(MonitorFromWindow(_hwnd, MonitorDefaults2Nearest), ref mi);
        RECT alan = mi.rcWork;

        int x = mevcut.Sol, y = mevcut.Ust;
        // Placement order: a stored _konum wins, then centring when asked, and otherwise the
        // current position is kept and only moved up when the bottom would pass the work area.
        if (_konum is { } konum)
        {
            x = konum.X;
            y = konum.Y;
        }
        else if (ortala)
        {
            // Ekranın biraz üstüne, yatayda tam ortaya.
            x = alan.Sol + (alan.En - en) / 2;
            // The spare height is split 2:3 above and below. Example: a 1000 px work area and a
            // 600 px window give y = top + 160. Math.Max keeps the top edge on screen when the
            // window is taller than the work area.
            y = alan.Ust + Math.Max(0, (alan.Boy - boy) * 2 / 5);
        }
        else if (y + boy > alan.Alt) y = Math.Max(alan.Ust, alan.Alt - boy);

        // Only the position and size change; z-order and activation stay as they are.
        SetWindowPos(_hwnd, IntPtr.Zero, x, y, en, boy, SWP_NOZORDER | SWP_NOACTIVATE);
    }

    // ---------- Kaynaklar --------------------------------------------------------------

    protected void KaynaklariKur(nint ornek)
    {
        if (_beyazFirca == IntPtr.Zero) _beyazFirca = CreateSolidBrush(Cref(0xFFFFFF));
        if (_ayrintiFirca == IntPtr.Zero) _ayrintiFirca = CreateSolidBrush(Cref(0xF6F8FA));

        // The old fonts are deleted before the new ones are made, so their handles still held by
        // child controls are re-sent further down.
        YazilariBirak();
        // Each size is in points and becomes a pixel height through Yazi at the current _dpi; 600
        // is the weight for the bold variants.
        _yDurum = Yazi(11.0);
        _yAlt = Yazi(9.0);
        _yBaslik = Yazi(15.0, 600);
        _ySoruBaslik = Yazi(12.0, 600);
        _yGovde = Yazi(10.0);
        _yKutuBaslik = Yazi(10.0, 600);
        _yKutu = Yazi(9.5);
        _yDipnot = Yazi(8.5);
        _yDugme = Yazi(10.0);
        _yDugmeKalin = Yazi(10.0, 600);
        _yBaglanti = Yazi(9.5);
        _yBaglantiAlti = Yazi(9.5, 400, alti: true);
        _yRozet = Yazi(8.0, 600);
        _ySurum = Yazi(8.5);
        _yGirdi = Yazi(10.5);

        // The monospaced font for the details box is fixed at 9 pt and built the same way as Yazi,
        // apart from the face name.
        _yMono = CreateFontW(-(int)Math.Round(9.0 * _dpi / 72.0), 0, 0, 0, 400, 0, 0, 0,
            1, 4, 0, 5, 0x31, "Consolas");
        // The details box exists only after DenetimleriKur, so on an earlier call this step is
        // skipped; the final 1 asks the box to redraw with the new font.
        if (_ayrintiKutusu != IntPtr.Zero)
        {
            SendMessageW(_ayrintiKutusu, WmSetfont, _yMono, 1);
            SendMessageW(_ayrintiKutusu, EmSetmargins, EmLeft | EmRight, S(4) | (S(4) << 16));
        }

        EkDenetimYazilari();

        // Buttons still hold the deleted font handle, so the new _yDugme is sent to each existing
        // one.
        for (int i = 0; i < 3; i++)
            if (_dugmeHwnd[i] != IntPtr.Zero)
                SendMessageW(_dugmeHwnd[i], WmSetfont, _yDugme, IntPtr.Zero);

        LogoYukle();

        // Without a window the icons cannot be set, so KaynaklariKur can run once before window
        // creation and again afterwards.
        if (_hwnd == IntPtr.Zero) return;

        // The icons are loaded at the DPI-scaled size and given to the window before the previous
        // ones are destroyed, so the window never refers to a destroyed icon; wParam 1 sets the
        // big icon and 0 the small one.
        nint buyuk = UygulamaIkonu(ornek, S(32));
        nint kucuk = UygulamaIkonu(ornek, S(16));
        if (buyuk != IntPtr.Zero) SendMessageW(_hwnd, WmSeticon, 1, buyuk);
        if (kucuk != IntPtr.Zero) SendMessageW(_hwnd, WmSeticon, 0, kucuk);

        if (_ikonBuyuk != IntPtr.Zero) DestroyIcon(_ikonBuyuk);
        if (_ikonKucuk != IntPtr.Zero) DestroyIcon(_ikonKucuk);
        _ikonBuyuk = buyuk;
        _ikonKucuk = kucuk;
    }

    /// <summary>
    /// A negative height asks for that character height in pixels: points × DPI / 72, e.g. 10 pt at
    /// 96 DPI is 13.33, giving -13.
    /// </summary>
    private nint Yazi(double pt, int kalinlik = 400, bool alti = false) =>
        CreateFontW(-(int)Math.Round(pt * _dpi / 72.0), 0, 0, 0, kalinlik, 0, alti ? 1u : 0u, 0,
            1, 4, 0, 5, 0, "Segoe UI");

    /// <summary>
    /// The handles are deleted but not set to zero; they are only safe again once new fonts are
    /// assigned.
    /// </summary>
    private void YazilariBirak()
    {
        nint[] yazilar =
        [
            _yDurum, _yAlt, _yBaslik, _ySoruBaslik, _yGovde, _yKutuBaslik, _yKutu, _yDipnot,
            _yDugme, _yDugmeKalin, _yBaglanti, _yBaglantiAlti, _yRozet, _ySurum, _yGirdi, _yMono,
        ];
        foreach (var b in yazilar) if (b != IntPtr.Zero) DeleteObject(b);
    }

    /// <summary>
    /// Frees everything KaynaklariKur created and zeroes the icon and brush fields.
    /// </summary>
    protected void KaynaklariBirak()
    {
        YazilariBirak();
        LogoBirak();
        if (_ikonBuyuk != IntPtr.Zero) DestroyIcon(_ikonBuyuk);
        if (_ikonKucuk != IntPtr.Zero) DestroyIcon(_ikonKucuk);
        _ikonBuyuk = _ikonKucuk = IntPtr.Zero;
        if (_beyazFirca != IntPtr.Zero) DeleteObject(_beyazFirca);
        if (_ayrintiFirca != IntPtr.Zero) DeleteObject(_ayrintiFirca);
        _beyazFirca = _ayrintiFirca = IntPtr.Zero;
    }

    /// <summary>
    /// Loads the embedded PNG closest to the DPI-scaled logo width and decodes it with GDI+. If the
    /// resource is missing, the stream cannot be made or decoding fails, _logo stays zero and Boya
    /// draws no logo.
    /// </summary>
    private unsafe void LogoYukle()
    {
        LogoBirak();

        int hedef = S(232);
        // Default to the largest width when even that is smaller than the target.
        int secilen = LogoGenislikleri[^1];
        foreach (int g in LogoGenislikleri)
            if (g >= hedef) { secilen = g; break; }

        using Stream? akis = Assembly.GetExecutingAssembly()
            .GetManifestResourceStream("logo-" + secilen.ToString(CultureInfo.InvariantCulture) + ".png");
        if (akis is null) return;

        // ReadExactly throws if the resource stream ends before its stated length.
        byte[] baytlar = new byte[akis.Length];
        akis.ReadExactly(baytlar);

        fixed (byte* isaretci = baytlar)
        {
            // The byte pointer is pinned only inside this block, so the memory stream is created
            // while it is pinned.
            _logoAkis = SHCreateMemStream(isaretci, (uint)baytlar.Length);
        }
        if (_logoAkis == IntPtr.Zero) return;

        // A non-zero GDI+ status means failure; the stream is kept in _logoAkis because a bitmap
        // made from a stream reads from it for its lifetime.
        if (GdipCreateBitmapFromStream(_logoAkis, out _logo) != 0) _logo = IntPtr.Zero;
    }

    /// <summary>
    /// The image is disposed before the stream it reads from is released.
    /// </summary>
    private void LogoBirak()
    {
        if (_logo != IntPtr.Zero) GdipDisposeImage(_logo);
        _logo = IntPtr.Zero;
        if (_logoAkis != IntPtr.Zero) Marshal.Release(_logoAkis);
        _logoAkis = IntPtr.Zero;
    }

    /// <summary>
    /// Loads the module's icon resource scaled to boy × boy pixels; the result is zero if loading
    /// fails.
    /// </summary>
    protected static nint UygulamaIkonu(nint ornek, int boy) =>
        LoadImageW(ornek, (nint)32512, ImageIcon, boy, boy, LrDefaultColor);

    /// <summary>
    /// Creates the three buttons (IDs 101 to 103), a read-only multiline edit box (111) and the
    /// details button (110), all zero-sized until a layout moves them. They are children of _hwnd
    /// and receive _yDugme and _yMono, so the window and the fonts have to exist first.
    /// </summary>
    protected void DenetimleriKur(nint ornek, string ayrintiMetni)
    {
        for (int i = 0; i < 3; i++)
        {
            _dugmeHwnd[i] = CreateWindowExW(0, "BUTTON", "", WsChild | WsTabstop, 0, 0, 0, 0,
                _hwnd, 101 + i, ornek, IntPtr.Zero);
            SendMessageW(_dugmeHwnd[i], WmSetfont, _yDugme, IntPtr.Zero);
        }

        _ayrintiKutusu = CreateWindowExW(0, "EDIT", "",
            WsChild | WsVscroll | WsTabstop | EsMultiline | EsAutovscroll | EsReadOnly,
            0, 0, 0, 0, _hwnd, 111, ornek, IntPtr.Zero);
        SendMessageW(_ayrintiKutusu, WmSetfont, _yMono, IntPtr.Zero);
        SendMessageW(_ayrintiKutusu, EmSetmargins, EmLeft | EmRight, S(4) | (S(4) << 16));

        _ayrintiDugmesi = CreateWindowExW(0, "BUTTON", ayrintiMetni, WsChild | WsTabstop, 0, 0, 0, 0,
            _hwnd, 110, ornek, IntPtr.Zero);
    }

    /// <summary>Beyaz başlık çubuğu + metin rengi.</summary>
    protected void DwmAyarla()
    {
        try
        {
            // DWM expects the colour in GDI byte order, so it goes through Cref.
            int beyaz = (int)Cref(0xFFFFFF);
            int yazi = (int)Cref(0x1F2328);
            DwmSetWindowAttribute(_hwnd, DwmwaCaptionColor, ref beyaz, sizeof(int));
            DwmSetWindowAttribute(_hwnd, DwmwaTextColor, ref yazi, sizeof(int));
        }
        catch { /* alınmazsa sistem varsayılanı kalır */ }
    }

    // ---------- Renk & şekil yardımcıları ---------------------------------------------

    protected static uint Cref(uint rgb) => ((rgb & 0xFF) << 16) | (rgb & 0xFF00) | ((rgb >> 16) & 0xFF);

    /// <summary>
    /// GDI+ colours keep 0xRRGGBB with alpha in the top byte; opaque by default. Cref above instead
    /// swaps red and blue for GDI, e.g. 0x0969DA becomes 0xDA6909.
    /// </summary>
    protected static uint Argb(uint rgb, uint alfa = 255) => (alfa << 24) | rgb;

    // ---------- Boyama -----------------------------------------------------------------

    /// <summary>
    /// Çift arabellek: tüm çizim bellek DC'ye gider, BitBlt tek geçişte ekrana basar.
    /// </summary>
    protected void Boya(nint hdc)
    {
        GetClientRect(_hwnd, out RECT istemci);
        // A zero-sized client area, for example while minimized, leaves nothing to draw and would
        // make an unusable bitmap.
        if (istemci.En <= 0 || istemci.Boy <= 0) return;

        nint bellek = CreateCompatibleDC(hdc);
        nint bitmap = CreateCompatibleBitmap(hdc, istemci.En, istemci.Boy);
        // The memory DC's previous bitmap and font are kept so the finally block can put them back
        // before deleting the bitmap and DC.
        nint eskiBitmap = SelectObject(bellek, bitmap);
        nint eskiYazi = SelectObject(bellek, _yGovde);

        try
        {
            // The white fill is the background for everything else, which is also why no erase is
            // requested on invalidation.
            FillRect(bellek, ref istemci, _beyazFirca);

            // Simgeler, logo ve çubuk — GDI+ üzerinden.
            if (GdipCreateFromHDC(bellek, out nint g) == 0)
            {
                try
                {
                    Kalite(g);
                    // Shapes come first, then the logo, then the progress bar, so the bar covers
                    // anything beneath it.
                    foreach (Sekil s in _sekiller) SekilCiz(g, s);
                    if (_logo != IntPtr.Zero)
                        GdipDrawImageRectI(g, _logo, _logoAlan.Sol, _logoAlan.Ust, _logoAlan.En, _logoAlan.Boy);
                    CubukCiz(g);
                }
                finally { GdipDeleteGraphics(g); }
            }

            // Metinler — GDI; GDI+ metin çizimi bu kabuğun hiçbir yerinde kullanılmaz.
            SetBkMode(bellek, 1);
            // Text goes on last in transparent background mode, above every GDI+ shape; each piece
            // selects its own font and colour.
            foreach (MetinParcasi m in _metinler)
            {
                SelectObject(bellek, m.Yazi);
                SetTextColor(bellek, Cref(m.Renk));
                RECT a = m.Alan;
                DrawTextW(bellek, m.Metin, -1, ref a, m.Bicim);
            }

            // One copy of the finished buffer to the screen, so no half-drawn frame is ever
            // visible.
            BitBlt(hdc, 0, 0, istemci.En, istemci.Boy, bellek, 0, 0, 0x00CC0020);
        }
        finally
        {
            SelectObject(bellek, eskiYazi);
            SelectObject(bellek, eskiBitmap);
            DeleteObject(bitmap);
            DeleteDC(bellek);
        }
    }

    /// <summary>
    /// Anti-aliasing and high-quality settings for every GDI+ surface in this class.
    /// </summary>
    private static void Kalite(nint g)
    {
        GdipSetSmoothingMode(g, SmoothingAntiAlias);
        GdipSetInterpolationMode(g, InterpolationHighQualityBicubic);
        GdipSetPixelOffsetMode(g, PixelOffsetHighQuality);
        GdipSetCompositingQuality(g, CompositingHighQuality);
    }

    /// <summary>
    /// Builds a closed rounded-rectangle path from four quarter arcs; the caller deletes it. The
    /// radius is clamped between 0.5 and half the shorter side, e.g. w = 100, h = 20, r = 16 gives
    /// r = 10, a full pill.
    /// </summary>
    private static nint Yuvarlak(float x, float y, float w, float h, float r)
    {
        GdipCreatePath(FillModeAlternate, out nint yol);
        r = Math.Max(0.5f, Math.Min(r, Math.Min(w, h) / 2f));
        float c = r * 2f;
        GdipAddPathArc(yol, x, y, c, c, 180, 90);
        GdipAddPathArc(yol, x + w - c, y, c, c, 270, 90);
        GdipAddPathArc(yol, x + w - c, y + h - c, c, c, 0, 90);
        GdipAddPathArc(yol, x, y + h - c, c, c, 90, 90);
        GdipClosePathFigure(yol);
        return yol;
    }

    /// <summary>
    /// Fills the path with a temporary solid brush that is deleted at once.
    /// </summary>
    private static void YolDoldur(nint g, nint yol, uint argb)
    {
        GdipCreateSolidFill(argb, out nint f);
        GdipFillPath(g, f, yol);
        GdipDeleteBrush(f);
    }

    /// <summary>
    /// Line width as the whole-number DPI scale, at least 1: 144 DPI gives 1, 192 DPI gives 2.
    /// </summary>
    private float Cizgi => Math.Max(1, (int)(_dpi / 96));

    private void SekilCiz(nint g, Sekil s)
    {
        RECT a = s.Alan;
        switch (s.Tur)
        {
            case SekilTuru.Kutu:
            case SekilTuru.Rozet:
            case SekilTuru.Girdi:
            {
                // An input frame gets the focus colour and a double-width border while its own
                // child control has keyboard focus.
                bool odak = s.Tur == SekilTuru.Girdi && s.Denetim != IntPtr.Zero && GetFocus() == s.Denetim;
                uint cerceve = odak ? 0x0969DAu : s.Cerceve;
                nint yol = Yuvarlak(a.Sol, a.Ust, a.En, a.Boy, s.Yaricap);
                YolDoldur(g, yol, Argb(s.Zemin));
                GdipDeletePath(yol);
                // No border is drawn when its colour matches the fill.
                if (cerceve != s.Zemin)
                {
                    float kalem = odak ? Cizgi * 2 : Cizgi;
                    // The border path is inset by half the pen width, with the radius reduced to
                    // match, so the stroke stays inside the shape.
                    float pay = kalem / 2;
                    nint kenar = Yuvarlak(a.Sol + pay, a.Ust + pay, a.En - kalem, a.Boy - kalem, s.Yaricap - pay);
                    GdipCreatePen1(Argb(cerceve), kalem, UnitPixel, out nint kalemFirca);
                    GdipDrawPath(g, kalemFirca, kenar);
                    GdipDeletePen(kalemFirca);
                    GdipDeletePath(kenar);
                }
                break;
            }
            case SekilTuru.Simge:
                SimgeCiz(g, s.Simge, a);
                break;
        }
    }

    /// <summary>
    /// Icons are drawn from fractions of the rectangle's width only, so they are meant for square
    /// areas.
    /// </summary>
    private static void SimgeCiz(nint g, SimgeTuru tur, RECT a)
    {
        float x = a.Sol, y = a.Ust, d = a.En;
        switch (tur)
        {
            case SimgeTuru.Tamam:
            {
                Daire(g, x, y, d, 0x16A34A);
                using var kalem = new BeyazKalem(d * 0.12f);
                GdipCreatePath(FillModeAlternate, out nint yol);
                GdipAddPathLine(yol, x + d * 0.28f, y + d * 0.52f, x + d * 0.44f, y + d * 0.67f);
                GdipAddPathLine(yol, x + d * 0.44f, y + d * 0.67f, x + d * 0.73f, y + d * 0.36f);
                GdipDrawPath(g, kalem.Tutamak, yol);
                GdipDeletePath(yol);
                break;
            }
            case SimgeTuru.Hata:
                Daire(g, x, y, d, 0xDC2626);
                Unlem(g, x, y, d, 0.26f, 0.55f, 0.73f);
                break;
            case SimgeTuru.Uyari:
            {
                // The triangle is filled and also stroked in the same colour with round joins,
                // which rounds off its corners.
                GdipCreatePath(FillModeAlternate, out nint yol);
                GdipAddPathLine(yol, x + d * 0.50f, y + d * 0.10f, x + d * 0.94f, y + d * 0.87f);
                GdipAddPathLine(yol, x + d * 0.94f, y + d * 0.87f, x + d * 0.06f, y + d * 0.87f);
                GdipClosePathFigure(yol);
                YolDoldur(g, yol, Argb(0xF59E0B));
                GdipCreatePen1(Argb(0xF59E0B), d * 0.12f, UnitPixel, out nint kalem);
                GdipSetPenLineJoin(kalem, LineJoinRound);
                GdipDrawPath(g, kalem, yol);
                GdipDeletePen(kalem);
                GdipDeletePath(yol);
                // The exclamation mark sits lower and shorter here than in the round error icon,
                // to fit the triangle.
                Unlem(g, x, y, d, 0.38f, 0.60f, 0.75f);
                break;
            }
            case SimgeTuru.Bilgi:
                // A filled dot above a short stem, both in white.
                Daire(g, x, y, d, 0xF59E0B);
                GdipCreateSolidFill(Argb(0xFFFFFF), out nint delik);
                GdipFillEllipse(g, delik, x + d * 0.43f, y + d * 0.22f, d * 0.14f, d * 0.14f);
                GdipDeleteBrush(delik);
                using (var kalem = new BeyazKalem(d * 0.13f))
                    GdipDrawLine(g, kalem.Tutamak, x + d * 0.5f, y + d * 0.47f, x + d * 0.5f, y + d * 0.74f);
                break;
        }
    }

    private static void Daire(nint g, float x, float y, float d, uint renk)
    {
        GdipCreateSolidFill(Argb(renk), out nint f);
        GdipFillEllipse(g, f, x, y, d, d);
        GdipDeleteBrush(f);
    }

    /// <summary>
    /// Draws a white vertical stroke from ust to alt and a dot centred at nokta, all as fractions
    /// of d.
    /// </summary>
    private static void Unlem(nint g, float x, float y, float d, float ust, float alt, float nokta)
    {
        using (var kalem = new BeyazKalem(d * 0.12f))
            GdipDrawLine(g, kalem.Tutamak, x + d * 0.5f, y + d * ust, x + d * 0.5f, y + d * alt);
        GdipCreateSolidFill(Argb(0xFFFFFF), out nint f);
        float r = d * 0.07f;
        GdipFillEllipse(g, f, x + d * 0.5f - r, y + d * nokta - r, r * 2, r * 2);
        GdipDeleteBrush(f);
    }

    /// <summary>
    /// İlerleme çubuğu: belirsiz kipte çerçeve içinde soldan sağa kayan bir iz;
    /// dolu kipte orana göre yassı dolgu, istenirse üzerinde kayan bir parıltı.
    /// Parıltı, sistemde istemci alanı animasyonları kapalıysa durur.
    /// </summary>
    private void CubukCiz(nint g)
    {
        // Draws the rounded track, then the mode-specific fill over it; the Iz mode has no case
        // here, so only the track is drawn for it.
        CubukGorunumu gorunum = CubukDurumu();
        float x = _cubukAlan.Sol, y = _cubukAlan.Ust, en = _cubukAlan.En, boy = _cubukAlan.Boy;

        // Yuvarlatılmış zemin; dolgu bunun içinde kalır.
        nint zemin = Yuvarlak(x, y, en, boy, boy / 2f);
        YolDoldur(g, zemin, Argb(0xE7E9EC));

        long zaman = _saat.ElapsedMilliseconds;
        try
        {
            switch (gorunum.Kip)
            {
                case CubukKipi.Belirsiz:
                {
                    // One cycle lasts 1600 ms, eased in and out: s = 0.25 becomes 0.125 and s =
                    // 0.75 becomes 0.875.
                    double s = (zaman % 1600) / 1600.0;
                    s = s < 0.5 ? 2 * s * s : 1 - Math.Pow(-2 * s + 2, 2) / 2;
                    // Çubuğun dörtte birinden biraz fazla; soldan girip sağdan çıkar.
                    float izEn = en * 0.28f;
                    // The streak moves from fully left of the track (x - izEn) to fully right (x +
                    // en), so it enters and leaves rather than popping in.
                    float izX = x - izEn + (float)((en + izEn) * s);
                    // The clip to the track hides the parts of the streak outside it and is reset
                    // before the next drawing.
                    GdipSetClipPath(g, zemin, CombineModeReplace);
                    nint iz = Yuvarlak(izX, y, izEn, boy, boy / 2f);
                    YolDoldur(g, iz, Argb(0x16A34A));
                    GdipDeletePath(iz);
                    GdipResetClip(g);
                    break;
                }
                case CubukKipi.Dolu:
                {
                    // Oran is clamped to 0..1; under one pixel nothing is filled, and the fill is
                    // at least one bar height wide so its rounded ends keep their shape.
                    float dolu = (float)(en * Math.Clamp(gorunum.Oran, 0, 1));
                    if (dolu < 1f) break;
                    nint yol = Yuvarlak(x, y, Math.Max(dolu, boy), boy, boy / 2f);
                    YolDoldur(g, yol, Argb(gorunum.Renk));
                    // The shimmer needs both the request and the system animation setting, and it
                    // sweeps only across the filled part.
                    if (gorunum.Parilti && _hareket)
                    {
                        double s = (zaman % 1900) / 1900.0;
                        // The shimmer band is at least 70 DIP or 35% of the fill, whichever is
                        // wider, and moves once every 1900 ms.
                        float gen = Math.Max(S(70), dolu * 0.35f);
                        float px = x - gen + (float)((dolu + gen) * s);
                        uint seffaf = Argb(0xFFFFFF, 0);
                        uint gorunur = Argb(0xFFFFFF, 112);
                        PointF bas = new PointF(px, y);
                        PointF son = new PointF(px + gen, y);
                        // A horizontal gradient that is transparent at both ends and partly opaque
                        // white in the middle, clipped to the fill path.
                        if (GdipCreateLineBrush(ref bas, ref son, seffaf, seffaf, 0, out nint firca) == 0)
                        {
                            GdipSetLinePresetBlend(firca,
                                [seffaf, gorunur, seffaf], [0f, 0.5f, 1f], 3);
                            GdipSetClipPath(g, yol, CombineModeReplace);
                            GdipFillRectangle(g, firca, px, y, gen, boy);
                            GdipResetClip(g);
                            GdipDeleteBrush(firca);
                        }
                    }
                    GdipDeletePath(yol);
                    break;
                }
            }
        }
        finally { GdipDeletePath(zemin); }
    }

    // ---------- Düğme & bağlantı -------------------------------------------------------

    protected void DugmeCiz(nint hdc, RECT rc, uint durum, bool birincil, string metin)
    {
        // The rectangle is first filled white so the corners outside the rounded shape match the
        // window background.
        FillRect(hdc, ref rc, _beyazFirca);

        bool uzerinde = (durum & OdsHotlight) != 0;
        bool basili = (durum & OdsSelected) != 0;
        // The focus ring is shown only when the item has focus and focus rectangles are not
        // suppressed.
        bool odakta = (durum & OdsFocus) != 0 && (durum & OdsNofocusrect) == 0;

        uint zemin, kenar, yazi;
        if (birincil)
        {
            // The primary button darkens further on hover and press and uses its fill as border;
            // the secondary one lightens to grey with a fixed border.
            zemin = (uint)(basili ? 0x000000 : uzerinde ? 0x303844 : 0x111827);
            kenar = zemin;
            yazi = 0xFFFFFF;
        }
        else
        {
            zemin = (uint)(basili ? 0xE5E7EB : uzerinde ? 0xF3F4F6 : 0xFFFFFF);
            kenar = 0xD0D7DE;
            yazi = 0x1F2328;
        }

        if (GdipCreateFromHDC(hdc, out nint g) == 0)
        {
            try
            {
                Kalite(g);
                nint yol = Yuvarlak(rc.Sol, rc.Ust, rc.En, rc.Boy, S(6));
                YolDoldur(g, yol, Argb(zemin));
                GdipDeletePath(yol);

                // A focused button gets a double-width border in the focus colour, inset by half
                // the pen width.
                float kalem = odakta ? Cizgi * 2 : Cizgi;
                nint cerceve = Yuvarlak(rc.Sol + kalem / 2, rc.Ust + kalem / 2, rc.En - kalem, rc.Boy - kalem, S(6) - kalem / 2);
                GdipCreatePen1(Argb(odakta ? 0x0969DAu : kenar), kalem, UnitPixel, out nint f);
                GdipDrawPath(g, f, cerceve);
                GdipDeletePen(f);
                GdipDeletePath(cerceve);
            }
            finally { GdipDeleteGraphics(g); }
        }

        SetBkMode(hdc, 1);
        SetTextColor(hdc, Cref(yazi));
        // The previous font is restored after the label is drawn, since the DC belongs to the
        // caller.
        nint eski = SelectObject(hdc, birincil ? _yDugmeKalin : _yDugme);
        RECT a = rc;
        DrawTextW(hdc, metin, -1, ref a, Dt.Center | Dt.VCenter | Dt.SingleLine | Dt.NoPrefix);
        SelectObject(hdc, eski);
    }

    /// <summary>
    /// Bağlantı görünümlü düğme: metin + çubuk ok.
    /// Kapalıyken aşağı, açıkken yukarı.
    /// </summary>
    protected void BaglantiCiz(nint hdc, RECT rc, uint durum, string metin, bool acik)
    {
        // Draws a link-style button: coloured text, underlined only under hover, a chevron after
        // it, and a rounded focus frame.
        FillRect(hdc, ref rc, _beyazFirca);
        bool uzerinde = (durum & OdsHotlight) != 0;
        bool odakta = (durum & OdsFocus) != 0 && (durum & OdsNofocusrect) == 0;

        // Yalnızca altı çizgi imleç durumunu gösterir.
        SetBkMode(hdc, 1);
        SetTextColor(hdc, Cref(0x0969DA));
        nint eskiYazi = SelectObject(hdc, uzerinde ? _yBaglantiAlti : _yBaglanti);
        RECT olcum = default;
        // The text width is measured with CalcRect so the chevron can be placed right after it.
        DrawTextW(hdc, metin, -1, ref olcum, Dt.NoPrefix | Dt.SingleLine | Dt.CalcRect);

        RECT metinAlani = rc;
        metinAlani.Sol += S(4);
        DrawTextW(hdc, metin, -1, ref metinAlani, Dt.Left | Dt.VCenter | Dt.SingleLine | Dt.NoPrefix);
        SelectObject(hdc, eskiYazi);

        if (GdipCreateFromHDC(hdc, out nint g) == 0)
        {
            try
            {
                Kalite(g);
                // The chevron starts 8 DIP after the text, which itself is indented 4 DIP.
                float x = rc.Sol + S(4) + olcum.En + S(8);
                float y = (rc.Ust + rc.Alt) / 2f;
                float kanat = S(4);
                float derinlik = S(2.5f);
                GdipCreatePen1(Argb(0x0969DA), Math.Max(1.2f, Cizgi * 1.3f), UnitPixel, out nint kalem);
                GdipSetPenLineCap197819(kalem, LineCapRound, LineCapRound, 0);
                // yon flips the chevron: when closed its tip is below the wing ends (pointing
                // down), when open above them.
                float yon = acik ? -1 : 1;
                GdipDrawLine(g, kalem, x - kanat, y - derinlik * yon, x, y + derinlik * yon);
                GdipDrawLine(g, kalem, x, y + derinlik * yon, x + kanat, y - derinlik * yon);
                GdipDeletePen(kalem);

                if (odakta)
                {
                    GdipCreatePen1(Argb(0x0969DA), Cizgi, UnitPixel, out nint cerceve);
                    nint yol = Yuvarlak(rc.Sol + 0.5f, rc.Ust + 0.5f, rc.En - 1, rc.Boy - 1, S(4));
                    GdipDrawPath(g, cerceve, yol);
                    GdipDeletePath(yol);
                    GdipDeletePen(cerceve);
                }
            }
            finally { GdipDeleteGraphics(g); }
        }
    }

    // ---------- Sistem -----------------------------------------------------------------

    private static bool HareketAcik()
    {
        try
        {
            // Returns false only when the query succeeds and reports animations off; a failed
            // query or an exception counts as on.
            return !(SystemParametersInfoW(SpiGetclientareaanimation, 0, out int acik, 0) && acik == 0);
        }
        catch { return true; }
    }

    protected enum SekilTuru { Kutu, Simge, Rozet, Girdi }
    protected enum SimgeTuru { Tamam, Hata, Uyari, Bilgi }
    protected enum CubukKipi { Belirsiz, Iz, Dolu }

    /// <summary>
    /// What CubukCiz should draw: mode, fill ratio, fill colour and whether to shimmer.
    /// </summary>
    protected readonly record struct CubukGorunumu(CubukKipi Kip, double Oran = 0, uint Renk = 0, bool Parilti = false);

    protected readonly record struct MetinParcasi(RECT Alan, string Metin, nint Yazi, uint Renk, uint Bicim);

    /// <summary>
    /// Denetim is used only by Girdi shapes, to show the focus border while that control has focus.
    /// </summary>
    protected readonly record struct Sekil(SekilTuru Tur, RECT Alan, uint Zemin = 0, uint Cerceve = 0,
        int Yaricap = 0, SimgeTuru Simge = SimgeTuru.Tamam, nint Denetim = 0);

    /// <summary>
    /// Content of one callout box for KutuYerlestir; every part except the title is optional.
    /// </summary>
    protected sealed class Kutu
    {
        public string Baslik { get; init; } = "";
        public bool Hata { get; init; }
        public string? Govde { get; init; }
        public string[]? Adimlar { get; init; }
        public List<(string Metin, uint Renk)>? Satirlar { get; init; }
        public string? Dipnot { get; init; }
        public SimgeTuru Simge { get; init; }
    }

    /// <summary>
    /// Sinir is a height in DIP measured from the box top; KonsolSatirlari turns on blank-line gaps
    /// and indenting; Tasma is the overflow format string.
    /// </summary>
    protected readonly record struct SatirKurali(int Sinir, bool KonsolSatirlari = false, string? Tasma = null);

    /// <summary>
    /// A white GDI+ pen with round caps and joins, deleted on Dispose so it can be used in a using
    /// statement.
    /// </summary>
    private readonly struct BeyazKalem : IDisposable
    {
        public readonly nint Tutamak;

        public BeyazKalem(float kalinlik)
        {
            GdipCreatePen1(Argb(0xFFFFFF), kalinlik, UnitPixel, out Tutamak);
            GdipSetPenLineCap197819(Tutamak, LineCapRound, LineCapRound, 0);
            GdipSetPenLineJoin(Tutamak, LineJoinRound);
        }

        public void Dispose() => GdipDeletePen(Tutamak);
    }
}
