#!/bin/sh
# Stand-in for the installed product's repair and update program, which is not rebuilt here.
# The installer part of start.sh copies it into the install folder as obviRoRepair.exe; it only
# shows that it was started, and with which arguments.
exec xmessage -center "obviRoRepair (stand-in) was started with arguments: $*"
