/* Stands in for winspool.drv's EnumPorts, level 1 only: the serial ports of this machine
   (/dev/ttyS<n>) as PORT_INFO_1 entries named "COM<n+1>:", in port order. As on Windows, a first
   call with a too small buffer fails and sets *pcbNeeded; the second call fills the buffer with
   the array of pointers followed by the strings. Strings are char* (Mono marshals CharSet.Auto as
   UTF-8 off Windows). */
#include <dirent.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct { char *pName; } PORT_INFO_1;

static int cmp(const void *a, const void *b) { return *(const int *)a - *(const int *)b; }

int EnumPorts(const char *pName, int Level, unsigned char *pPorts, int cbBuf, int *pcbNeeded, int *pcReturned)
{
    int nums[256], n = 0, i, need;
    char *s;
    DIR *d = opendir("/dev");
    struct dirent *e;
    while (d && (e = readdir(d)) != NULL && n < 256)
        if (strncmp(e->d_name, "ttyS", 4) == 0 && e->d_name[4] >= '0' && e->d_name[4] <= '9')
            nums[n++] = atoi(e->d_name + 4);
    if (d) closedir(d);
    qsort(nums, n, sizeof(int), cmp);
    need = n * (int)sizeof(PORT_INFO_1);
    for (i = 0; i < n; i++)
        need += snprintf(NULL, 0, "COM%d:", nums[i] + 1) + 1;
    *pcbNeeded = need;
    *pcReturned = 0;
    if (pPorts == NULL || cbBuf < need)
        return 0;
    s = (char *)pPorts + n * sizeof(PORT_INFO_1);
    for (i = 0; i < n; i++)
    {
        ((PORT_INFO_1 *)pPorts)[i].pName = s;
        s += sprintf(s, "COM%d:", nums[i] + 1) + 1;
    }
    *pcReturned = n;
    return 1;
}
