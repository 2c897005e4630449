# Sourced by test.sh and start.sh: installs the Debian packages the program and its tests need,
# maps www.google.com (resolved before each check) to this machine where it does not resolve, and
# defines with_display, which runs a command on $DISPLAY or else on a new Xvfb display with a
# window manager (openbox), which minimizing a window needs.
packages="mono-devel libmono-system-windows-forms4.0-cil libmono-system-data4.0-cil libmono-i18n4.0-all libgdiplus xvfb xauth openbox python3-pyftpdlib python3-aiosmtpd"
if ! dpkg -s $packages >/dev/null 2>&1; then
	apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $packages >/dev/null
fi
getent hosts www.google.com >/dev/null || echo "127.0.0.1 www.google.com" >> /etc/hosts
export MONO_IOMAP=all
with_display() {
	if [ -n "$DISPLAY" ]; then "$@"; else xvfb-run -a -s "-screen 0 1280x1024x24" sh -c 'openbox >/dev/null 2>&1 & exec "$@"' sh "$@"; fi
}
