#!/usr/bin/env bash
# Starts the program: the host stand-in's launcher under Mono, in a virtual display when there is none.
# Arguments: -k "keyin" runs a keyin before the prompt (repeatable); -n ends after them instead of reading keyins.
cd "$(dirname "$0")/bin" || exit 1
export MONO_IOMAP=all
export LD_LIBRARY_PATH="$PWD${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
if [ -n "${DISPLAY:-}" ]; then exec mono Host.exe "$@"; else exec xvfb-run -a mono Host.exe "$@"; fi
