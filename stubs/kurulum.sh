#!/usr/bin/env bash
# STAND-IN for the Windows installation (file copying, the Windows service, the tunnel, SQL),
# which runs elsewhere and reports to Caltavex.Kurucu through event lines. This script writes
# only those lines, in Olay.Kodla's format "<OlayTuru number>|B|A", with short pauses.
# Its pre-check reads this machine (time zone, free memory, free disk). In "basari" it serves a
# stand-in wizard page on 127.0.0.1 (python3's http.server, stopping by itself).
# Usage: bash stubs/kurulum.sh [basari|hata|engel|kaldir] | <Caltavex.Kurucu>
set -u
senaryo="${1:-basari}"

# OlayTuru numbers, as in src/KurulumRejimi.cs.
SATIR=0 ASAMA=1 ADIM=2 SAC=3 ENGEL=4 UYARI=5 HATA_OZETI=6 NOT=7 SIHIRBAZ=8 KALDIRMA=10 BITTI=14

olay() { printf '%s|%s|%s\n' "$1" "$2" "$3"; sleep 0.25; }
# A line of output, with an optional ConsoleColor name.
satir() { olay $SATIR "${2:-}" "$1"; }

onkontrol() {
    olay $ASAMA "" onkontrol
    dilim=$(cat /etc/timezone 2>/dev/null || readlink /etc/localtime | sed 's#.*zoneinfo/##')
    dilim=${dilim:-UTC}
    bellek=$(awk '/^MemAvailable:/ { print int($2 / 1024) }' /proc/meminfo)
    disk=$(df -Pk / | awk 'NR == 2 { print int($4 / 1048576) }')
    satir "Ön kontrol: saat dilimi $dilim, boş bellek $bellek MB, boş disk $disk GB"
    [ "$dilim" = "Europe/Istanbul" ] || olay $UYARI "" "Saat dilimi: $dilim: UTC$(date +%:z)"
    [ "$bellek" -ge 2048 ] || olay $UYARI "" "Bellek: $bellek MB bos"
    [ "$disk" -ge 5 ] || olay $UYARI "" "Disk C: $disk GB bos"
}

kurulum_basi() {
    olay $ASAMA "" paket
    satir "Kurulum paketi: gumrah-api-2.4.1.zip"
    olay $ADIM "" "İmza denetleniyor"
    satir "  imza geçerli" Green
    onkontrol
    olay $ASAMA "" hazirlik
    satir 'C:\Program Files\Gumrah oluşturuldu'
    olay $ASAMA "" dosyalar
    for i in 1 2 3 4 5; do
        olay $ADIM "" "Dosya $i / 5"
        satir "  kopyalandı: Gumrah.Api.part$i.dll" DarkGray
    done
    olay $ASAMA "" servis
    satir "Windows servisi kaydedildi: GumrahApi"
}

case "$senaryo" in
basari)
    kurulum_basi
    olay $ASAMA "" baslat
    satir "Servis başladı" Green
    olay $ASAMA "" guncelleyici
    satir "  tünel belirteci: eyJhIjoiYmVsaXJ0ZWMiLCJ0IjoiZGVuZW1lIn0="
    olay $NOT "" "Otomatik güncelleme her gece 03:00’te denetlenir."
    olay $ASAMA "" dogrulama
    dizin=$(mktemp -d)
    printf '<!doctype html><meta charset="utf-8"><title>Kurulum sihirbazı</title><p>Kurulum sihirbazı (yer tutucu)</p>\n' > "$dizin/index.html"
    port=$(python3 -c 'import socket; s = socket.socket(); s.bind(("127.0.0.1", 0)); print(s.getsockname()[1])')
    timeout 300 python3 -m http.server --bind 127.0.0.1 --directory "$dizin" "$port" < /dev/null > /dev/null 2>&1 &
    satir "Servis yanıt veriyor" Green
    olay $ASAMA "" son
    anahtar=$(od -An -N12 -tx1 /dev/urandom | tr -d ' \n')
    olay $SIHIRBAZ "" "http://127.0.0.1:$port/?anahtar=$anahtar"
    satir "Kurulum tamamlandı." Green
    olay $BITTI "" 0
    ;;
hata)
    kurulum_basi
    olay $ASAMA "" baslat
    satir "Servis başlatılamadı: GumrahApi 1067 koduyla durdu." Red
    olay $HATA_OZETI "" "Unhandled exception. System.IO.IOException: Failed to bind to address http://127.0.0.1:5080: address already in use."
    olay $HATA_OZETI "" " ---> System.Net.Sockets.SocketException (10048): Only one usage of each socket address is normally permitted."
    for kat in Bind Start StartAsync RunAsync Run Main Listen Accept Open Init Setup Boot; do
        olay $HATA_OZETI "" "   at Gumrah.Api.Sunucu.$kat()"
    done
    olay $HATA_OZETI "" ""
    olay $HATA_OZETI "" 'Servis günlüğü: C:\ProgramData\Gumrah\logs\api.log'
    satir "Kurulum geri alınıyor" Yellow
    olay $BITTI "" 2
    ;;
engel)
    olay $ASAMA "" paket
    satir "Kurulum paketi: gumrah-api-2.4.1.zip"
    onkontrol
    olay $UYARI "" "Akilli Uygulama Denetimi: acik"
    olay $SAC "" acik
    olay $ENGEL "" "Akıllı Uygulama Denetimi kurulumun dosyalarını engelliyor; kurulum bu sunucuda sürdürülemez."
    satir "Kurulum engellendi: Akıllı Uygulama Denetimi açık." Red
    olay $BITTI "" 3
    ;;
kaldir)
    olay $KALDIRMA "" ""
    for asama in kaldir-hazirlik kaldir-durdurma kaldir-tunel kaldir-sql kaldir-dosyalar kaldir-son; do
        olay $ASAMA "" "$asama"
        satir "Kaldırma adımı: $asama"
    done
    satir "Gümrah API kaldırıldı." Green
    olay $BITTI "" 0
    ;;
*)
    echo "kullanım: $0 [basari|hata|engel|kaldir]" >&2
    exit 2
    ;;
esac
