#!/usr/bin/env bash
# Stand-in setup of the Lexware client (off Windows): builds the stand-in of Lexware.Common.Encryption.dll
# (stubs/LexwareEncryption) into the client folder and records that folder where Lexware's setup records it:
# HKEY_LOCAL_MACHINE\SOFTWARE\Lexware\Client, value ProgramPath (read by xLx.LxGetProgramPath). Mono keeps
# HKEY_LOCAL_MACHINE in files under /etc/mono/registry: run as root.
# Usage: bash stubs/setup-lexware.sh [client folder]   (default /opt/lexware-client)
set -euo pipefail
cd "$(dirname "$0")/.."

DIR="${1:-/opt/lexware-client}"
mkdir -p "$DIR"
DIR="$(cd "$DIR" && pwd)"

dotnet build stubs/LexwareEncryption/LexwareEncryption.csproj -c Release -o "$DIR" -nologo -v q

TMP="$(mktemp -d)"
trap 'rm -rf "$TMP"' EXIT
cat > "$TMP/SetLexwarePath.cs" <<'CS'
class SetLexwarePath
{
	static void Main(string[] args)
	{
		Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Lexware\Client", "ProgramPath", args[0]);
	}
}
CS
mcs -nologo -out:"$TMP/SetLexwarePath.exe" "$TMP/SetLexwarePath.cs"
mono "$TMP/SetLexwarePath.exe" "$DIR"
echo "Lexware-Client (Stand-in): $DIR"
