#!/bin/bash
# Builds QuickView and its stand-ins into bin/, runs the tests, or starts the program.
#   ./build.sh          build everything
#   ./build.sh test     build everything and run the tests (under Xvfb)
#   ./build.sh start    build, run the installer stand-in, start QuickView (Xvfb when there is no display)
set -e
cd "$(dirname "$0")"
ROOT=$PWD
XUNIT=${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472

build() {
    mkdir -p bin
    # Windows API stand-in (stubs/win32), reached through the dllmaps of QuickView.exe.config
    gcc -shared -fPIC -O2 -o bin/libwin32.so stubs/win32/*.c -Wl,--no-as-needed /usr/lib/libgdiplus.so.0
    # A copy of mono's config whose gdiplus maps reach the win32 stand-in (its HBITMAP table, stubs/win32/gdi.c)
    sed -e 's#target="[^"]*libgdiplus[^"]*"#target="'"$ROOT"'/bin/libwin32.so"#g' /etc/mono/config > bin/mono-config
    dotnet build QuickView.slnx -nologo -v q -clp:ErrorsOnly
    # The tests run QuickView's classes from tests/bin: the same library file (one HBITMAP table)
    if [ -d tests/bin ]; then ln -sf "$ROOT/bin/libwin32.so" tests/bin/libwin32.so; fi
}

runenv() {
    export MONO_IOMAP=all MONO_CONFIG=$ROOT/bin/mono-config
}

xrun() {
    if [ -z "$DISPLAY" ]; then xvfb-run -a -s "-screen 0 1280x1024x24" "$@"; else "$@"; fi
}

case "$1" in
    test)
        build
        runenv
        mono bin/Installer.exe >/dev/null
        rm -rf "${TMPDIR:-/tmp}/qvtests"
        # The runner sits next to Tests.dll so that Application.StartupPath is the program's folder
        cp "$XUNIT"/xunit.* tests/bin/
        cd tests/bin
        set +e
        xrun mono xunit.console.exe Tests.dll -parallel none -noshadow | tee test.log
        rc=${PIPESTATUS[0]}
        sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' test.log |
            while read t e f s; do echo "$((t-e-f-s)) passed, $((e+f)) failed, $s skipped"; done
        exit $rc
        ;;
    start)
        build
        runenv
        cd bin
        mono Installer.exe
        shift
        xrun mono QuickView.exe "$@"
        ;;
    *)
        build
        ;;
esac
