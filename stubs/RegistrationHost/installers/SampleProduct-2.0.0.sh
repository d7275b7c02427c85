#!/bin/sh
# Sample installer offered by the update checking stand-in. It installs nothing: it leaves a trace beside
# itself to show that it ran.
echo "$(date -u) $(basename "$0") ran" >> "$0.trace"
