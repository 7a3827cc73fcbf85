#!/usr/bin/env bash
# Starts one of the Windows Forms programs under Mono: ./start.sh galdaZo | tortaNor
# It does the installer's part first: the registry value "Home Directory" of
# HKEY_LOCAL_MACHINE\SOFTWARE\dravaNo\obviRoWare (Mono keeps it under /etc/mono/registry)
# points at this checkout's install/ folder, "Version" there is the installed version, and the
# key HKEY_LOCAL_MACHINE\SOFTWARE\dravaNo\obviRoRemote marks the remote server as installed
# (tortaNor then shows its Touch page), and the install folder gets the repair program's stand-in
# as obviRoRepair.exe; MONO_IOMAP lets the code's backslash paths resolve;
# without a display the program runs on a new Xvfb.
# ./start.sh --install DIR does only the installer's part, for the install folder DIR (tests use it).
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)

install() {
    local home=$1 key=/etc/mono/registry/LocalMachine/software/dravano/obviroware
    mkdir -p "$key"
    printf '<values>\n<value name="Home Directory" type="string">%s/</value>\n<value name="Version" type="string">1.0.0</value>\n</values>\n' "$home" > "$key/values.xml"
    mkdir -p "$key/../obviroremote"
    printf '<values>\n<value name="Home Directory" type="string">%s/</value>\n</values>\n' "$home" > "$key/../obviroremote/values.xml"
    cp "$here/stubs/obviRoRepair.sh" "$home/obviRoRepair.exe"
    # MONO_IOMAP serves the runtime's file calls, but libgdiplus (images) and a started process's
    # working directory take the path as it is: each installed folder and file is also reachable
    # under its backslash name.
    for dir in "$home"/*/; do
        sub=$(basename "$dir")
        # The links made by an earlier start match too; they get no links of their own.
        case "$sub" in *\\) continue ;; esac
        ln -sfn "$sub" "$home/$sub\\"
        for file in "$dir"*; do ln -sfn "$sub/$(basename "$file")" "$home/$sub\\$(basename "$file")"; done
    done
}

case "${1:-}" in
    --install) install "$(cd "$2" && pwd)"; exit 0 ;;
    galdaZo) exe="$here/galdaZo/bin/Debug/net48/galdaZo.exe" ;;
    tortaNor) exe="$here/tortaNor/bin/Debug/net48/tortaNor.exe" ;;
    *) echo "usage: $0 galdaZo | tortaNor | --install DIR" >&2; exit 2 ;;
esac
shift
[ -f "$exe" ] || dotnet build "$here/obviRoWare.sln" >/dev/null
install "$here/install"
export MONO_IOMAP=all
# Mono's inotify file watcher takes the path as it is; its managed (polling) watcher resolves it.
export MONO_MANAGED_WATCHER=1
# The programs read texts for the user's culture; under the C locale Mono has none.
case "${LANG:-C}" in C|C.*|POSIX) export LANG=en_US.UTF-8 ;; esac
if [ -z "${DISPLAY:-}" ]; then
    exec xvfb-run -a -s "-screen 0 1280x1024x24" mono "$exe" "$@"
fi
exec mono "$exe" "$@"
