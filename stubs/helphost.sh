#!/bin/sh
# Stand-in for the Windows shell's file association of .chm (HTML Help): runs the given command (the
# program) in a private user and mount namespace with its own binfmt_misc, where a file that begins with
# "ITSF" (the CHM signature) and has its run bit is run by /usr/bin/xchm. Mono's Process.Start("vallerex.chm")
# executes the file, so the viewer opens. Nothing is registered outside. Needs Linux >= 6.7 and xchm.
# Usage: helphost.sh command [args...]
exec unshare --user --map-root-user --mount sh -c '
mount -t binfmt_misc binfmt_misc /proc/sys/fs/binfmt_misc &&
echo ":chm:M::ITSF::/usr/bin/xchm:" > /proc/sys/fs/binfmt_misc/register &&
exec "$@"' helphost "$@"
