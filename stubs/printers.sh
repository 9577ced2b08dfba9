#!/bin/sh
# Stand-in printers: starts CUPS when it isn't running and adds print queues on the cups-pdf
# backend, named like the engravers MaterialDatabase recognises, plus one ordinary printer.
set -e
running() { lpstat -r 2>/dev/null | grep -q "scheduler is running"; }
running || cupsd
i=0
until running; do i=$((i + 1)); [ $i -lt 50 ] || exit 1; sleep 0.1; done
for queue in VLS3.60 PLS6MW Office; do
	lpstat -p "$queue" >/dev/null 2>&1 ||
		lpadmin -p "$queue" -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd
done
