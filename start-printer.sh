#!/bin/sh
# The printer for this machine (root only): starts CUPS when it is not running and adds the
# PDF printer of Debian's cups-pdf as the default printer when CUPS has no printer. Printed
# documents land as PDF files in the printing user's ~/PDF.
set -e
pgrep -x cupsd >/dev/null || cupsd
for i in 1 2 3 4 5 6 7 8 9 10; do
  lpstat -r >/dev/null 2>&1 && break
  sleep 1
done
if [ -z "$(lpstat -e 2>/dev/null)" ]; then
  lpadmin -p PDF -v cups-pdf:/ -E -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd
  lpadmin -d PDF
fi
