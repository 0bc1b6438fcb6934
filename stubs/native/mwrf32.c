/* Stands in for mwrf32.dll, the desktop card reader: the card on the reader is the number written
   in the file named by the environment variable IXROTIA_READER_CARD (default
   /tmp/ixrotia-reader-card), decimal, or hex with a 0x prefix (e.g. 305419896 or 0x12345678).
   rf_init opens "port" (0 = COM1) and returns handle port + 1; rf_card sets *snr from the file
   and returns 0, or returns 1 and leaves *snr when there is no readable file (no card). */
#include <stdio.h>
#include <stdlib.h>

int rf_init(int port, int baud) { return port + 1; }
int rf_reset(int dev, int msec) { return 0; }
int rf_exit(int dev) { return 0; }
int rf_authentication(int dev, int mode, int secnr) { return 0; }

int rf_card(int dev, int mode, int *snr)
{
    const char *name = getenv("IXROTIA_READER_CARD");
    char buf[64];
    FILE *f = fopen(name ? name : "/tmp/ixrotia-reader-card", "r");
    int ok = f != NULL && fgets(buf, sizeof buf, f) != NULL;
    if (f) fclose(f);
    if (!ok) return 1;
    *snr = (int)strtoul(buf, NULL, (buf[0] == '0' && (buf[1] == 'x' || buf[1] == 'X')) ? 16 : 10);
    return 0;
}
