/*
 * Declares the Win32, GDI, GDI+, DWM, common-controls, shell and kernel entry points, message and
 * style constants, and sequential-layout structs that the rest of the program calls directly.
 * Together they cover a native window's whole life: class registration, creation, the
 * GetMessageW/IsDialogMessageW/TranslateMessage/DispatchMessageW loop, painting to an off-screen
 * GDI bitmap with GDI+, and teardown. The platform fixes several call orders here: GdiplusStartup
 * before any Gdip call, BeginPaint paired with EndPaint, GetDC with ReleaseDC, and OpenClipboard,
 * EmptyClipboard, SetClipboardData, CloseClipboard in that sequence. Structs with a size field
 * (cbSize, dwSize) need it set to their marshalled size before the call.
 */
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace Caltavex.Kurucu
{
    /// <summary>
    /// Holds only constants, nested structs and extern declarations, with no fields that change, so
    /// nothing here keeps state between calls.
    /// </summary>
    internal static class Yerel
    {
        /// <summary>
        /// DrawTextW format flags. Left and Top are zero, so they only document the intent.
        /// </summary>
        internal static class Dt
        {
            /// <summary>
            /// Flags combine with bitwise OR: Center | VCenter | SingleLine is 0x1 | 0x4 | 0x20 =
            /// 0x25. VCenter works only together with SingleLine, and CalcRect makes DrawTextW
            /// measure into the RECT instead of drawing.
            /// </summary>
            internal const uint Left = 0, Top = 0, Center = 0x1, VCenter = 0x4, WordBreak = 0x10,
                SingleLine = 0x20, CalcRect = 0x400, NoPrefix = 0x800, EditControl = 0x2000;
        }

        /// <summary>
        /// WS_OVERLAPPEDWINDOW already contains the maximize box and the sizing border, so they can
        /// be masked out: 0x00CF0000 &amp; ~(0x00010000 | 0x00040000) = 0x00CA0000, which leaves
        /// the caption, system menu and minimize box. WS_CLIPCHILDREN keeps the parent's painting
        /// from drawing over its child controls.
        /// </summary>
        internal const uint WS_OVERLAPPEDWINDOW = 0x00CF0000, WS_MAXIMIZEBOX = 0x00010000,
            WS_SIZEBOX = 0x00040000, WS_CLIPCHILDREN = 0x02000000;
        /// <summary>
        /// WS_EX_CONTROLPARENT lets IsDialogMessageW's Tab navigation descend into this window's
        /// children. WS_EX_APPWINDOW puts a top-level window on the taskbar.
        /// </summary>
        internal const uint WS_EX_APPWINDOW = 0x00040000, WS_EX_CONTROLPARENT = 0x00010000;
        /// <summary>
        /// MonitorDefaults2Nearest makes the Monitor* calls return the closest monitor instead of 0
        /// when the point or window lies on none. SWP_NOZORDER | SWP_NOACTIVATE (0x14) lets
        /// SetWindowPos move or resize without changing stacking or focus.
        /// </summary>
        internal const uint MonitorDefaults2Nearest = 2, SWP_NOZORDER = 0x4, SWP_NOACTIVATE = 0x10;
        /// <summary>
        /// For EmSetmargins, wParam carries EmLeft | EmRight, and lParam carries the left margin in
        /// its low word and the right margin in its high word.
        /// </summary>
        internal const uint WmSetfont = 0x30, WmSeticon = 0x80, EmSetmargins = 0xD3;
        internal const uint ImageIcon = 1, LrDefaultColor = 0;
        /// <summary>
        /// A control created with WsChild needs a parent handle in CreateWindowExW. WsTabstop makes
        /// it a stop for IsDialogMessageW's Tab handling.
        /// </summary>
        internal const uint WsChild = 0x40000000, WsTabstop = 0x00010000, WsVscroll = 0x00200000;
        /// <summary>
        /// EsAutovscroll matters only for an EsMultiline edit, where it scrolls the view as text is
        /// added past the last visible line.
        /// </summary>
        internal const uint EsMultiline = 0x4, EsAutovscroll = 0x40, EsReadOnly = 0x800;
        /// <summary>
        /// Several state bits can be set at once, so each one is tested with a bitwise AND, for
        /// example (state &amp; OdsSelected) != 0.
        /// </summary>
        internal const uint OdsSelected = 0x1, OdsFocus = 0x10, OdsHotlight = 0x40, OdsNofocusrect = 0x200;
        /// <summary>
        /// SystemParametersInfoW query whose out value is zero when the user has turned client-area
        /// animations off.
        /// </summary>
        internal const uint SpiGetclientareaanimation = 0x1042;
        /// <summary>
        /// Attribute ids for DwmSetWindowAttribute, whose value is a 4-byte COLORREF passed by ref.
        /// A nonzero HRESULT return means the attribute was not applied.
        /// </summary>
        internal const int EmLeft = 1, EmRight = 2, DwmwaCaptionColor = 35, DwmwaTextColor = 36;
        /// <summary>
        /// Plain ints passed to the GdipSet*Mode calls. No managed enum checks them, so they must
        /// match the GDI+ enumeration values exactly.
        /// </summary>
        internal const int SmoothingAntiAlias = 4, InterpolationHighQualityBicubic = 7,
            PixelOffsetHighQuality = 2, CompositingHighQuality = 2;
        /// <summary>
        /// UnitPixel makes GdipCreatePen1 widths count in pixels. CombineModeReplace makes
        /// GdipSetClipPath replace the current clip instead of intersecting with it.
        /// </summary>
        internal const int FillModeAlternate = 0, UnitPixel = 2, LineJoinRound = 2, LineCapRound = 2,
            CombineModeReplace = 0;

        /// <summary>
        /// WmErasebkgnd answered with nonzero skips background erasing, which avoids flicker when
        /// WmPaint draws everything. For WmDpichanged, lParam points to a suggested window RECT.
        /// WmApp (0x8000) starts the range free for private messages, so WmApp + n can be posted
        /// from another thread and handled on the window's thread.
        /// </summary>
        internal const uint WmDestroy = 0x2, WmPaint = 0xF, WmGettextlength = 0xE, WmErasebkgnd = 0x14,
            WmNotify = 0x4E, WmCommand = 0x111, WmTimer = 0x113, WmCtlcoloredit = 0x133,
            WmCtlcolorstatic = 0x138, WmDpichanged = 0x2E0, WmApp = 0x8000;
        /// <summary>
        /// To append text, use EmSetsel with both ends at the length returned by WmGettextlength,
        /// then EmReplacesel. EmSetlimittext with 0 raises the limit to the control's maximum.
        /// </summary>
        internal const uint EmSetsel = 0xB1, EmReplacesel = 0xC2, EmSetlimittext = 0xC5;
        /// <summary>
        /// NmCustomdraw arrives as the code of a WmNotify message. At CddsPrepaint a handler can
        /// paint the item itself and return CdrfSkipdefault so the control draws nothing more.
        /// </summary>
        internal const int NmCustomdraw = -12, CdrfSkipdefault = 4;
        internal const uint CddsPrepaint = 1;
        /// <summary>
        /// CwUsedefault is 0x80000000 reinterpreted as int, which is int.MinValue (-2147483648).
        /// Without unchecked, the constant would be a compile-time overflow error.
        /// </summary>
        internal const int SwHide = 0, SwShownormal = 1, SwShow = 5, CwUsedefault = unchecked((int)0x80000000);
        /// <summary>
        /// This is a resource id, not a string, so LoadCursorW takes it as nint, with instance 0,
        /// to load the system arrow cursor.
        /// </summary>
        internal const int IdcArrow = 32512;
        /// <summary>
        /// CfUnicodetext data must be null-terminated UTF-16 in moveable global memory, so "abc"
        /// needs (3 + 1) * 2 = 8 bytes from GlobalAlloc.
        /// </summary>
        internal const uint CfUnicodetext = 13, GmemMoveable = 0x2;

        /// <summary>
        /// A window procedure. The delegate handed to RegisterClassExW must be kept referenced, or
        /// the collector frees it while the window still calls it.
        /// </summary>
        internal delegate nint PencereYordami(nint hwnd, uint msg, nint wp, nint lp);

        [StructLayout(LayoutKind.Sequential)]
        internal struct INITCOMMONCONTROLSEX
        {
            /// <summary>
            /// Set dwSize to the struct's size, 8 bytes. dwICC selects which control classes
            /// InitCommonControlsEx registers.
            /// </summary>
            public uint dwSize, dwICC;
        }

        /// <summary>
        /// Its layout matches the GDI+ PointF, so GdipCreateLineBrush can take it by ref. It is
        /// unrelated to System.Drawing's type.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct PointF
        {
            public float X;
            public float Y;
            public PointF(float x, float y)
            {
                X = x;
                Y = y;
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct WNDCLASSEXW
        {
            public uint cbSize, style;
            /// <summary>
            /// lpfnWndProc is a native function pointer, such as one from
            /// Marshal.GetFunctionPointerForDelegate on a PencereYordami. lpszClassName is a raw
            /// pointer to UTF-16 text, because this struct does no string marshalling.
            /// </summary>
            public nint lpfnWndProc;
            public int cbClsExtra, cbWndExtra;
            public nint hInstance, hIcon, hCursor, hbrBackground;
            public nint lpszMenuName, lpszClassName, hIconSm;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct POINT
        {
            public int X, Y;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct MSG
        {
            public nint hwnd;
            public uint message;
            public nint wParam, lParam;
            public uint time;
            public POINT pt;
            /// <summary>
            /// lPrivate keeps the struct the same size as the native MSG, so the by-ref calls read
            /// and write every field in the right place.
            /// </summary>
            public uint lPrivate;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct RECT
        {
            /// <summary>
            /// The field order must stay left, top, right, bottom to match the native layout. Right
            /// and bottom are exclusive edges: Sol 10 and Sag 110 give En 100.
            /// </summary>
            public int Sol, Ust, Sag, Alt;
            public int En => Sag - Sol;
            public int Boy => Alt - Ust;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal unsafe struct PAINTSTRUCT
        {
            public nint hdc;
            public int fErase;
            public RECT rcPaint;
            public int fRestore, fIncUpdate;
            /// <summary>
            /// rgbReserved brings the struct up to the native size, and BeginPaint writes that many
            /// bytes, so the field cannot be removed.
            /// </summary>
            public fixed byte rgbReserved[32];
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct MONITORINFO
        {
            /// <summary>
            /// Set cbSize to 40 (4 + 16 + 16 + 4) before calling GetMonitorInfoW. rcWork leaves out
            /// the taskbar; rcMonitor does not.
            /// </summary>
            public uint cbSize;
            public RECT rcMonitor, rcWork;
            public uint dwFlags;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct NMHDR
        {
            public nint hwndFrom;
            /// <summary>
            /// The pointer-sized fields keep the layout right in both 32- and 64-bit processes.
            /// code is a signed int, so it compares directly with NmCustomdraw (-12).
            /// </summary>
            public nuint idFrom;
            public int code;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct NMCUSTOMDRAW
        {
            /// <summary>
            /// Starts with NMHDR, so a WmNotify lParam is read as NMHDR first and reinterpreted as
            /// this struct only when code is NmCustomdraw.
            /// </summary>
            public NMHDR hdr;
            public uint dwDrawStage;
            public nint hdc;
            public RECT rc;
            public nuint dwItemSpec;
            public uint uItemState;
            public nint lItemlParam;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct FLASHWINFO
        {
            /// <summary>
            /// cbSize must hold the marshalled size before FlashWindowEx reads the rest.
            /// </summary>
            public uint cbSize;
            public nint hwnd;
            public uint dwFlags, uCount, dwTimeout;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct GdiplusStartupInput
        {
            /// <summary>
            /// GdiplusVersion must be 1. Leaving the other fields zero keeps GDI+'s own background
            /// thread and external codecs.
            /// </summary>
            public uint GdiplusVersion;
            public nint DebugEventCallback;
            public int SuppressBackgroundThread, SuppressExternalCodecs;
        }

        /// <summary>
        /// Returns a class atom, or 0 on failure. Because of SetLastError, the failure reason is
        /// then available from Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        internal static extern ushort RegisterClassExW(ref WNDCLASSEXW wc);

        /// <summary>
        /// Returns 0 on failure. sinif must name a class registered beforehand or a system class,
        /// and with CharSet.Unicode the strings go over as UTF-16.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        internal static extern nint CreateWindowExW(uint exStil, string sinif, string ad, uint stil, int x, int y, int en, int boy, nint ust, nint menu, nint ornek, nint param);

        [DllImport("user32.dll")]
        internal static extern nint DefWindowProcW(nint hwnd, uint msg, nint wp, nint lp);

        [DllImport("user32.dll")]
        internal static extern bool ShowWindow(nint hwnd, int komut);

        [DllImport("user32.dll")]
        internal static extern bool UpdateWindow(nint hwnd);

        /// <summary>
        /// Returns 0 after the WM_QUIT that PostQuitMessage queues, and -1 on error, so a message
        /// loop should continue only while the result is greater than 0.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern int GetMessageW(out MSG msg, nint hwnd, uint ilk, uint son);

        [DllImport("user32.dll")]
        internal static extern bool TranslateMessage(ref MSG msg);

        [DllImport("user32.dll")]
        internal static extern nint DispatchMessageW(ref MSG msg);

        /// <summary>
        /// When this returns true, the message has already been handled and must not also go to
        /// TranslateMessage and DispatchMessageW.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern bool IsDialogMessageW(nint hwnd, ref MSG msg);

        [DllImport("user32.dll")]
        internal static extern bool PostMessageW(nint hwnd, uint msg, nint wp, nint lp);

        /// <summary>
        /// Runs the target window procedure before it returns, whereas PostMessageW only queues the
        /// message and returns at once.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern nint SendMessageW(nint hwnd, uint msg, nint wp, nint lp);

        [DllImport("user32.dll")]
        internal static extern void PostQuitMessage(int kod);

        /// <summary>
        /// With islev 0, the timer posts WmTimer with kimlik in wParam to hwnd. Calling again with
        /// the same kimlik restarts it with the new interval.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern nuint SetTimer(nint hwnd, nuint kimlik, uint ms, nint islev);

        [DllImport("user32.dll")]
        internal static extern bool KillTimer(nint hwnd, nuint kimlik);

        /// <summary>
        /// A null alan invalidates the whole client area. sil true requests WmErasebkgnd before the
        /// next WmPaint.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern unsafe bool InvalidateRect(nint hwnd, RECT* alan, bool sil);

        /// <summary>
        /// Each BeginPaint must be matched by EndPaint with the same PAINTSTRUCT. Otherwise the
        /// area stays invalid and WmPaint keeps arriving.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern nint BeginPaint(nint hwnd, out PAINTSTRUCT ps);

        [DllImport("user32.dll")]
        internal static extern bool EndPaint(nint hwnd, ref PAINTSTRUCT ps);

        [DllImport("user32.dll")]
        internal static extern bool GetClientRect(nint hwnd, out RECT r);

        [DllImport("user32.dll")]
        internal static extern bool GetWindowRect(nint hwnd, out RECT r);

        [DllImport("user32.dll")]
        internal static extern bool SetWindowPos(nint hwnd, nint sonra, int x, int y, int en, int boy, uint bayrak);

        [DllImport("user32.dll")]
        internal static extern bool MoveWindow(nint hwnd, int x, int y, int en, int boy, bool ciz);

        [DllImport("user32.dll")]
        internal static extern uint GetDpiForWindow(nint hwnd);

        /// <summary>
        /// Grows a client-area RECT into the outer window RECT for the given styles and dpi, adding
        /// the caption and border sizes for that scale.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern bool AdjustWindowRectExForDpi(ref RECT r, uint stil, bool menu, uint exStil, uint dpi);

        [DllImport("user32.dll")]
        internal static extern nint MonitorFromPoint(POINT p, uint bayrak);

        [DllImport("user32.dll")]
        internal static extern nint MonitorFromWindow(nint hwnd, uint bayrak);

        [DllImport("user32.dll")]
        internal static extern bool GetMonitorInfoW(nint mon, ref MONITORINFO bilgi);

        [DllImport("user32.dll")]
        internal static extern bool GetCursorPos(out POINT p);

        [DllImport("user32.dll")]
        internal static extern nint LoadCursorW(nint ornek, nint ad);

        [DllImport("user32.dll")]
        internal static extern nint SetCursor(nint imlec);

        /// <summary>
        /// ad is a resource id passed as nint. With en and boy 0, the image loads at the resource's
        /// own size, and an icon loaded this way is freed with DestroyIcon.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern nint LoadImageW(nint ornek, nint ad, uint tur, int en, int boy, uint bayrak);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        internal static extern nint FindWindowExW(nint ust, nint sonra, string sinif, string ad);

        [DllImport("user32.dll")]
        internal static extern uint GetWindowThreadProcessId(nint hwnd, out uint surec);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        internal static extern bool SetWindowTextW(nint hwnd, string metin);

        [DllImport("user32.dll")]
        internal static extern bool EnableWindow(nint hwnd, bool etkin);

        [DllImport("user32.dll")]
        internal static extern nint GetSystemMenu(nint hwnd, bool sifirla);

        [DllImport("user32.dll")]
        internal static extern int EnableMenuItem(nint menu, uint oge, uint bayrak);

        [DllImport("user32.dll")]
        internal static extern bool FlashWindowEx(ref FLASHWINFO bilgi);

        [DllImport("user32.dll")]
        internal static extern nint GetForegroundWindow();

        [DllImport("user32.dll")]
        internal static extern nint SetFocus(nint hwnd);

        [DllImport("user32.dll")]
        internal static extern nint GetFocus();

        [DllImport("user32.dll")]
        internal static extern bool DestroyWindow(nint hwnd);

        [DllImport("user32.dll")]
        internal static extern bool IsIconic(nint hwnd);

        /// <summary>
        /// uzunluk -1 means the text runs to its terminator. With Dt.CalcRect, the call only
        /// updates r and returns the text height.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        internal static extern int DrawTextW(nint hdc, string metin, int uzunluk, ref RECT r, uint bicim);

        /// <summary>
        /// firca is a GDI brush, not a GDI+ one. The right and bottom edges of r are not filled.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern int FillRect(nint hdc, ref RECT r, nint firca);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        internal static extern int MessageBoxW(nint hwnd, string metin, string baslik, uint tur);

        [DllImport("user32.dll")]
        internal static extern nint GetDC(nint hwnd);

        [DllImport("user32.dll")]
        internal static extern int ReleaseDC(nint hwnd, nint hdc);

        [DllImport("user32.dll")]
        internal static extern bool DestroyIcon(nint ikon);

        /// <summary>
        /// Uses out int to match the BOOL that SpiGetclientareaanimation writes. Queries with other
        /// payload types would need their own overload.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        internal static extern bool SystemParametersInfoW(uint islem, uint p1, out int p2, uint bayrak);

        /// <summary>
        /// The reason text stays shown for hwnd during shutdown until ShutdownBlockReasonDestroy is
        /// called.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        internal static extern bool ShutdownBlockReasonCreate(nint hwnd, string neden);

        [DllImport("user32.dll")]
        internal static extern bool ShutdownBlockReasonDestroy(nint hwnd);

        /// <summary>
        /// For off-screen drawing, select a compatible bitmap into a compatible DC, draw there,
        /// then let BitBlt copy the result to the window DC in one step. Select back the object
        /// SelectObject returned before calling DeleteObject and DeleteDC.
        /// </summary>
        [DllImport("gdi32.dll")]
        internal static extern nint CreateCompatibleDC(nint hdc);

        [DllImport("gdi32.dll")]
        internal static extern nint CreateCompatibleBitmap(nint hdc, int en, int boy);

        [DllImport("gdi32.dll")]
        internal static extern nint SelectObject(nint hdc, nint nesne);

        [DllImport("gdi32.dll")]
        internal static extern bool DeleteObject(nint nesne);

        [DllImport("gdi32.dll")]
        internal static extern bool DeleteDC(nint hdc);

        [DllImport("gdi32.dll")]
        internal static extern bool BitBlt(nint hedef, int x, int y, int en, int boy, nint kaynak, int kx, int ky, uint islem);

        [DllImport("gdi32.dll", CharSet = CharSet.Unicode)]
        internal static extern nint CreateFontW(int boy, int en, int egim, int yon, int kalinlik, uint italik, uint alti, uint ustu, uint karakterKumesi, uint cikis, uint kirpma, uint kalite, uint aile, string yuz);

        [DllImport("gdi32.dll")]
        internal static extern int SetBkMode(nint hdc, int kip);

        /// <summary>
        /// GDI colors are COLORREF values of the form 0x00BBGGRR, so red is 0x000000FF. GDI+ calls
        /// such as GdipCreateSolidFill take ARGB 0xAARRGGBB, where opaque red is 0xFFFF0000.
        /// </summary>
        [DllImport("gdi32.dll")]
        internal static extern uint SetTextColor(nint hdc, uint renk);

        [DllImport("gdi32.dll")]
        internal static extern uint SetBkColor(nint hdc, uint renk);

        [DllImport("gdi32.dll")]
        internal static extern nint CreateSolidBrush(uint renk);

        /// <summary>
        /// Must succeed before any other Gdip call. Every GDI+ function returns a Status code,
        /// where 0 means success.
        /// </summary>
        [DllImport("gdiplus.dll")]
        internal static extern int GdiplusStartup(out nint belirtec, ref GdiplusStartupInput girdi, nint cikti);

        /// <summary>
        /// akis is an IStream pointer, such as the one SHCreateMemStream returns. Free the
        /// resulting bitmap with GdipDisposeImage.
        /// </summary>
        [DllImport("gdiplus.dll")]
        internal static extern int GdipCreateBitmapFromStream(nint akis, out nint bitmap);

        [DllImport("gdiplus.dll")]
        internal static extern int GdipDisposeImage(nint resim);

        /// <summary>
        /// Wraps an existing GDI DC. Delete the Graphics with GdipDeleteGraphics before the DC is
        /// released or deleted.
        /// </summary>
        [DllImport("gdiplus.dll")]
        internal static extern int GdipCreateFromHDC(nint hdc, out nint g);

        [DllImport("gdiplus.dll")]
        internal static extern int GdipDeleteGraphics(nint g);

        [DllImport("gdiplus.dll")]
        internal static extern int GdipSetSmoothingMode(nint g, int kip);

        [DllImport("gdiplus.dll")]
        internal static extern int GdipSetInterpolationMode(nint g, int kip);

        [DllImport("gdiplus.dll")]
        internal static extern int GdipSetPixelOffsetMode(nint g, int kip);

        [DllImport("gdiplus.dll")]
        internal static extern int GdipSetCompositingQuality(nint g, int kip);

        [DllImport("gdiplus.dll")]
        internal static extern int GdipDrawImageRectI(nint g, nint resim, int x, int y, int en, int boy);

        [DllImport("gdiplus.dll")]
        internal static extern int GdipCreateSolidFill(uint argb, out nint firca);

        [DllImport("gdiplus.dll")]
        internal static extern int GdipDeleteBrush(nint firca);

        /// <summary>
        /// A rounded rectangle can be built from four 90-degree arcs joined by lines and closed
        /// with GdipClosePathFigure. The path can then be filled or set as a clip, and is freed
        /// with GdipDeletePath.
        /// </summary>
        [DllImport("gdiplus.dll")]
        internal static extern int GdipCreatePath(int dolgu, out nint yol);

        [DllImport("gdiplus.dll")]
        internal static extern int GdipDeletePath(nint yol);

        [DllImport("gdiplus.dll")]
        internal static extern int GdipAddPathArc(nint yol, float x, float y, float en, float boy, float bas, float tarama);

        [DllImport("gdiplus.dll")]
        internal static extern int GdipAddPathLine(nint yol, float x1, float y1, float x2, float y2);

        [DllImport("gdiplus.dll")]
        internal static extern int GdipClosePathFigure(nint yol);

        [DllImport("gdiplus.dll")]
        internal static extern int GdipFillPath(nint g, nint firca, nint yol);

        [DllImport("gdiplus.dll")]
        internal static extern int GdipDrawPath(nint g, nint kalem, nint yol);

        [DllImport("gdiplus.dll")]
        internal static extern int GdipFillEllipse(nint g, nint firca, float x, float y, float en, float boy);

        [DllImport("gdiplus.dll")]
        internal static extern int GdipFillRectangle(nint g, nint firca, float x, float y, float en, float boy);

        [DllImport("gdiplus.dll")]
        internal static extern int GdipCreatePen1(uint argb, float kalinlik, int birim, out nint kalem);

        [DllImport("gdiplus.dll")]
        internal static extern int GdipDeletePen(nint kalem);

        /// <summary>
        /// bas and son are the start and end caps, and kesik is the dash cap; all take GDI+ cap
        /// values such as LineCapRound.
        /// </summary>
        [DllImport("gdiplus.dll")]
        internal static extern int GdipSetPenLineCap197819(nint kalem, int bas, int son, int kesik);

        [DllImport("gdiplus.dll")]
        internal static extern int GdipSetPenLineJoin(nint kalem, int birlesim);

        [DllImport("gdiplus.dll")]
        internal static extern int GdipDrawLine(nint g, nint kalem, float x1, float y1, float x2, float y2);

        /// <summary>
        /// r1 and r2 are the ARGB colors at p1 and p2, and sarma is a GDI+ WrapMode value.
        /// </summary>
        [DllImport("gdiplus.dll")]
        internal static extern int GdipCreateLineBrush(ref PointF p1, ref PointF p2, uint r1, uint r2, int sarma, out nint firca);

        /// <summary>
        /// renkler and konumlar must each have adet entries, with konumlar rising from 0 to 1. For
        /// example, three colors at 0, 0.5 and 1 give a two-step gradient.
        /// </summary>
        [DllImport("gdiplus.dll")]
        internal static extern int GdipSetLinePresetBlend(nint firca, uint[] renkler, float[] konumlar, int adet);

        [DllImport("gdiplus.dll")]
        internal static extern int GdipSetClipPath(nint g, nint yol, int birlesim);

        [DllImport("gdiplus.dll")]
        internal static extern int GdipResetClip(nint g);

        /// <summary>
        /// Returns a COM IStream pointer over the boy bytes at ilk, or 0 on failure.
        /// </summary>
        [DllImport("shlwapi.dll")]
        internal static extern unsafe nint SHCreateMemStream(byte* ilk, uint boy);

        [DllImport("comctl32.dll")]
        internal static extern bool InitCommonControlsEx(ref INITCOMMONCONTROLSEX icc);

        /// <summary>
        /// boy is the byte size of deger, which is 4 for an int.
        /// </summary>
        [DllImport("dwmapi.dll")]
        internal static extern int DwmSetWindowAttribute(nint hwnd, int ozellik, ref int deger, int boy);

        /// <summary>
        /// Passing 0 returns the executable's own module handle, used as hInstance for window
        /// classes.
        /// </summary>
        [DllImport("kernel32.dll")]
        internal static extern nint GetModuleHandleW(nint ad);

        /// <summary>
        /// surec -1 attaches to the parent process's console. The call fails when the process
        /// already has one, and AllocConsole creates a new console instead.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool AttachConsole(int surec);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool AllocConsole();

        /// <summary>
        /// tur -11 is standard output. GetFileType on that handle tells a console, a disk file and
        /// a pipe apart.
        /// </summary>
        [DllImport("kernel32.dll")]
        internal static extern nint GetStdHandle(int tur);

        [DllImport("kernel32.dll")]
        internal static extern uint GetFileType(nint tutamak);

        /// <summary>
        /// A first call with genis null and genisBoy 0 returns the number of UTF-16 chars needed,
        /// and a second call fills the buffer. cokBoy -1 counts the terminator too.
        /// </summary>
        [DllImport("kernel32.dll")]
        internal static extern unsafe int MultiByteToWideChar(uint kodSayfasi, uint bayrak, byte* cok, int cokBoy, char* genis, int genisBoy);

        /// <summary>
        /// Gives the process id at the other end of a named pipe. On false, the reason comes from
        /// Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool GetNamedPipeClientProcessId(Microsoft.Win32.SafeHandles.SafePipeHandle boru, out uint surec);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool GetNamedPipeServerProcessId(Microsoft.Win32.SafeHandles.SafePipeHandle boru, out uint surec);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern uint GetProcessId(nint surec);

        /// <summary>
        /// Returns 0 once the handle is signaled, for example when a process has exited, and 0x102
        /// on timeout. ms 0xFFFFFFFF waits without limit.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern uint WaitForSingleObject(nint tutamak, uint ms);

        /// <summary>
        /// kod is 259 while the process is still running, so it is meaningful only after
        /// WaitForSingleObject reports that the process exited.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool GetExitCodeProcess(nint surec, out uint kod);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool CloseHandle(nint tutamak);

        /// <summary>
        /// Fails while another window holds the clipboard. EmptyClipboard makes this window the
        /// owner before SetClipboardData, and CloseClipboard must follow on every path.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        internal static extern bool OpenClipboard(nint hwnd);

        [DllImport("user32.dll")]
        internal static extern bool EmptyClipboard();

        [DllImport("user32.dll")]
        internal static extern bool CloseClipboard();

        /// <summary>
        /// On success the system takes ownership of the global memory, so it must not be freed. On
        /// a 0 return the caller still owns it and frees it with GlobalFree.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern nint SetClipboardData(uint bicim, nint veri);

        [DllImport("kernel32.dll")]
        internal static extern nint GlobalAlloc(uint bayrak, nuint boy);

        /// <summary>
        /// Moveable memory has no fixed address: GlobalLock yields a pointer for writing, and
        /// GlobalUnlock must follow before the handle is handed to SetClipboardData.
        /// </summary>
        [DllImport("kernel32.dll")]
        internal static extern nint GlobalLock(nint bellek);

        [DllImport("kernel32.dll")]
        internal static extern bool GlobalUnlock(nint bellek);

        [DllImport("kernel32.dll")]
        internal static extern nint GlobalFree(nint bellek);
    }
}
