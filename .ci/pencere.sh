#!/usr/bin/env bash
# Smoke check of the installer window: the published win-x64 build runs under Wine (on the X
# display that xvfb-run gives), fed by stubs/kurulum.sh in each scenario. The session log must
# reach the scenario's exit code, the window must still be there, a click on "Kapat" (the last
# button of every finish screen) must close it, and the program must exit with that code. An
# event, layout or painting fault ends the process early, so one of those checks then fails.
# In "uzun" the details box must also hold the last of a long installation's lines.
set -eu
cd "$(dirname "$0")/.."
export WINEPREFIX="$PWD/bin/wine" WINEDEBUG=-all
dotnet publish src -c Release -r win-x64 --self-contained -o bin/yayin -v q
wineboot -i > /dev/null 2>&1 || true
trap 'wineserver -k 2> /dev/null || true' EXIT

# "uzun" is a long installation: 800 lines (over 40K characters) and exit code 2.
girdi() {
    if [ "$1" != uzun ]; then bash stubs/kurulum.sh "$1"; return; fi
    for i in $(seq 800); do printf '0||satır %04d: kopyalandı C:\\Program Files\\Gumrah\\bin\\dosya.dll\n' "$i"; done
    echo '14||2'
}

for senaryo in "basari 0" "hata 2" "engel 3" "kaldir 0" "uzun 2"; do
    set -- $senaryo
    isaret=$(mktemp)
    girdi "$1" | wine bin/yayin/Caltavex.Kurucu.exe & pid=$!
    gunluk=""
    for _ in $(seq 90); do
        gunluk=$(find "$WINEPREFIX/drive_c/users" -name 'BriraVia-*.log' -newer "$isaret" 2> /dev/null | head -n 1)
        if [ -n "$gunluk" ] && grep -q -- "---- cikis kodu: $2" "$gunluk"; then break; fi
        sleep 1
    done
    grep -q -- "---- cikis kodu: $2" "$gunluk" || { echo "pencere $1: günlükte çıkış kodu $2 yok"; exit 1; }
    # The finish screen, and in "basari" the wizard probe, get time to settle.
    sleep 5
    pencere=$(xdotool search --name 'Kurulumu' | head -n 1)
    [ -n "$pencere" ] || { echo "pencere $1: pencere kapanmış"; exit 1; }
    eval "$(xdotool getwindowgeometry --shell "$pencere")"
    if [ "$1" = uzun ]; then
        # "Ayrıntılar" sits 84 px above the bottom; once it is open, the details box's text is
        # copied through the clipboard and must reach the last line.
        xdotool mousemove $((X + 40)) $((Y + HEIGHT - 84)) click 1 sleep 1 \
            mousemove $((X + 200)) $((Y + HEIGHT - 26)) click 1 key ctrl+a ctrl+c sleep 1
        xclip -o -selection clipboard | tail -n 1 | grep -q 'satır 0800' \
            || { echo "pencere uzun: ayrıntılarda son satır yok"; exit 1; }
        eval "$(xdotool getwindowgeometry --shell "$pencere")"
    fi
    xdotool mousemove $((X + WIDTH - 80)) $((Y + HEIGHT - 40)) click 1
    for _ in $(seq 20); do kill -0 "$pid" 2> /dev/null || break; sleep 1; done
    kill -0 "$pid" 2> /dev/null && { echo "pencere $1: Kapat pencereyi kapatmadı"; kill "$pid"; exit 1; }
    kod=0
    wait "$pid" || kod=$?
    [ "$kod" = "$2" ] || { echo "pencere $1: çıkış kodu $kod, beklenen $2"; exit 1; }
    echo "pencere $1: çıkış kodu $kod"
done
