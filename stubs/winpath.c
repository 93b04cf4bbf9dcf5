/*
 * Stand-in for the Windows path handling that Mono's native image code lacks. The program saves
 * photos as "<folder>\Photo\<name>.jpg"; MONO_IOMAP=all maps the backslashes for managed file
 * calls, but libgdiplus opens the file itself to show it. Loaded with LD_PRELOAD, this retries a
 * failed fopen of a path that holds backslashes with slashes in their place.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdio.h>
#include <string.h>
#include <limits.h>

static FILE *winpath_open(const char *szName, const char *szMode, FILE *fp, const char *szReal)
{
    char szPath[PATH_MAX];
    FILE *(*real_fopen)(const char *, const char *);
    char *p;

    if ((NULL != fp) || (NULL == strchr(szName, '\\')) || (sizeof(szPath) <= strlen(szName)))
    {
        return fp;
    }
    strcpy(szPath, szName);
    for (p = szPath; '\0' != *p; p++)
    {
        if ('\\' == *p)
        {
            *p = '/';
        }
    }
    real_fopen = (FILE *(*)(const char *, const char *))dlsym(RTLD_NEXT, szReal);
    return real_fopen(szPath, szMode);
}

FILE *fopen(const char *szName, const char *szMode)
{
    FILE *(*real_fopen)(const char *, const char *) = (FILE *(*)(const char *, const char *))dlsym(RTLD_NEXT, "fopen");
    return winpath_open(szName, szMode, real_fopen(szName, szMode), "fopen");
}

FILE *fopen64(const char *szName, const char *szMode)
{
    FILE *(*real_fopen)(const char *, const char *) = (FILE *(*)(const char *, const char *))dlsym(RTLD_NEXT, "fopen64");
    return winpath_open(szName, szMode, real_fopen(szName, szMode), "fopen64");
}
