#!/usr/bin/env bash
# Gives the 097 report tests a default printer: the CUPS queue Null, printing to /dev/null (Mono reads the default
# printer and its paper sizes through CUPS). Needs Debian's cups; run as root.
set -e
lpstat -r 2>/dev/null | grep -q "scheduler is running" || cupsd
for i in $(seq 30); do lpstat -r 2>/dev/null | grep -q "scheduler is running" && break; sleep 1; done
lpstat -p Null >/dev/null 2>&1 || lpadmin -p Null -E -v file:///dev/null -m drv:///sample.drv/generic.ppd 2>/dev/null
lpadmin -d Null
