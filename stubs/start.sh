#!/bin/sh
# Starts the program against the game's stand-in (stubs/SampleGame): writes sample/ at the repository root
# and the content index beside the exe when they are missing, points the game settings at it and runs the app under Mono.
# The settings are the app's own user.config (GameSettings: AutoDetect=False, GamePath, DocumentsPath,
# GameLocale, GameEdition), kept inside sample/: Mono's settings provider reads it from
# $XDG_DATA_HOME/<company>/<exe name>_Url_<sha1 of the exe's file:// URL>/user.config.
# Delete sample/ to start again from scratch. Arguments are passed to the app.
set -e
unset S4TI_OBJ
root=$(cd "$(dirname "$0")/.." && pwd)
sample="$root/sample"
gen="$root/stubs/SampleGame/bin/Debug/net48/SampleGame.exe"
exe="$root/Sims4TrayImporter/bin/Debug/net48/Sims4TrayImporter.exe"

[ -f "$gen" ] || dotnet build "$root/stubs/SampleGame/SampleGame.csproj"
[ -d "$sample" ] || mono "$gen" "$sample"
[ -f "$exe" ] || dotnet build "$root/Sims4TrayImporter/Sims4TrayImporter.csproj"
# The content index Can I Run This reads (the real program ships it with its install): built from sample/game.
[ -f "$(dirname "$exe")/ContentIndex.txt" ] || MONO_IOMAP=all mono "$gen" --index "$sample" "$(dirname "$exe")"

export XDG_DATA_HOME="$sample/appdata"
hash=$(printf '%s' "file://$exe" | sed 's/ /%20/g' | sha1sum | cut -d' ' -f1)
config="$XDG_DATA_HOME/SeldaZa/Sims4TrayImporter.exe_Url_$hash/user.config"
if [ ! -f "$config" ]; then
    xml() { printf '%s' "$1" | sed 's/&/\&amp;/g; s/</\&lt;/g; s/>/\&gt;/g'; }
    mkdir -p "$(dirname "$config")"
    cat > "$config" <<XML
<?xml version="1.0" encoding="utf-8"?>
<configuration>
  <configSections>
    <sectionGroup name="userSettings" type="System.Configuration.UserSettingsGroup, System, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089">
      <section name="Sims4TrayImporter.Properties.GameSettings" type="System.Configuration.ClientSettingsSection, System, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" allowExeDefinition="MachineToLocalUser" requirePermission="false" />
    </sectionGroup>
  </configSections>
  <userSettings>
    <Sims4TrayImporter.Properties.GameSettings>
      <setting name="AutoDetect" serializeAs="String"><value>False</value></setting>
      <setting name="GamePath" serializeAs="String"><value>$(xml "$sample/game")</value></setting>
      <setting name="DocumentsPath" serializeAs="String"><value>$(xml "$sample/docs")</value></setting>
      <setting name="GameLocale" serializeAs="String"><value>en_US</value></setting>
      <setting name="GameEdition" serializeAs="String"><value>Base</value></setting>
    </Sims4TrayImporter.Properties.GameSettings>
  </userSettings>
</configuration>
XML
fi

cd "$root"
# Mono takes the culture from LANG; under C or POSIX it has no name, and the program's language lookup needs one.
case "${LANG:-C}" in C|C.*|POSIX) export LANG=en_US.UTF-8 ;; esac
if [ -z "$DISPLAY" ] && command -v xvfb-run >/dev/null; then
    MONO_IOMAP=all exec xvfb-run -a mono "$exe" "$@"
fi
MONO_IOMAP=all exec mono "$exe" "$@"
