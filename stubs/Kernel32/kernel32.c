/* Stand-in for the INI-file ("private profile") functions of Windows' kernel32, for the tests under
   Mono, which has no kernel32. It holds the two the program calls for the daemon settings and the
   device profiles: GetPrivateProfileString and WritePrivateProfileString. Sections and keys match
   without regard to case, values are trimmed, lines are written as key=value with CRLF, and the
   Windows path separators of the program's paths are turned into '/'. Built as libkernel32.so next
   to the tests (tests/TouchStudio.Tests.csproj), where Mono finds it for "kernel32". */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

static char *unix_path(const char *path)
{
    char *p = strdup(path);
    for (char *c = p; *c; c++)
        if (*c == '\\') *c = '/';
    return p;
}

/* The whole file with a terminating NUL, or NULL when it does not exist. */
static char *read_file(const char *path)
{
    char *p = unix_path(path);
    FILE *f = fopen(p, "rb");
    free(p);
    if (!f) return NULL;
    fseek(f, 0, SEEK_END);
    long n = ftell(f);
    fseek(f, 0, SEEK_SET);
    char *text = malloc(n + 1);
    n = (long)fread(text, 1, n, f);
    text[n] = 0;
    fclose(f);
    return text;
}

/* Trims spaces and CR/LF in place. */
static char *trim(char *s)
{
    while (isspace((unsigned char)*s)) s++;
    char *e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1])) *--e = 0;
    return s;
}

/* The section name of a "[name]" line, or NULL. */
static char *section_of(char *line)
{
    line = trim(line);
    if (*line != '[') return NULL;
    char *e = strchr(line, ']');
    if (!e) return NULL;
    *e = 0;
    return trim(line + 1);
}

/* The key of a "key=value" line (value in *value), or NULL. */
static char *key_of(char *line, char **value)
{
    char *eq = strchr(line, '=');
    if (!eq) return NULL;
    *eq = 0;
    *value = trim(eq + 1);
    return trim(line);
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *ret, int size, const char *file)
{
    const char *found = def ? def : "";
    char *text = read_file(file);
    int in_section = 0;
    if (text)
    {
        for (char *line = strtok(text, "\n"); line; line = strtok(NULL, "\n"))
        {
            char *name, *value;
            if ((name = section_of(line)) != NULL)
                in_section = strcasecmp(name, section) == 0;
            else if (in_section && (name = key_of(line, &value)) != NULL && strcasecmp(name, key) == 0)
            {
                found = value;
                break;
            }
        }
    }
    int n = (int)strlen(found);
    if (n > size - 1) n = size - 1;
    memcpy(ret, found, n);
    ret[n] = 0;
    free(text);
    return n;
}

long WritePrivateProfileString(const char *section, const char *key, const char *val, const char *file)
{
    char *text = read_file(file);
    size_t cap = (text ? 2 * strlen(text) : 0) + strlen(section) + strlen(key) + strlen(val) + 16;
    char *out = malloc(cap);
    out[0] = 0;
    int in_section = 0, section_seen = 0, written = 0;

    if (text)
    {
        for (char *line = strtok(text, "\n"); line; line = strtok(NULL, "\n"))
        {
            char copy[1024], *name, *value;
            snprintf(copy, sizeof copy, "%s", line);
            if ((name = section_of(copy)) != NULL)
            {
                /* Leaving the section without the key: it is added at the section's end. */
                if (in_section && !written)
                {
                    sprintf(out + strlen(out), "%s=%s\r\n", key, val);
                    written = 1;
                }
                in_section = strcasecmp(name, section) == 0;
                section_seen |= in_section;
            }
            else if (in_section && !written && (name = key_of(copy, &value)) != NULL && strcasecmp(name, key) == 0)
            {
                sprintf(out + strlen(out), "%s=%s\r\n", key, val);
                written = 1;
                continue;
            }
            if (*trim(line)) sprintf(out + strlen(out), "%s\r\n", line);
        }
    }
    if (!written)
    {
        if (!section_seen) sprintf(out + strlen(out), "[%s]\r\n", section);
        sprintf(out + strlen(out), "%s=%s\r\n", key, val);
    }

    char *p = unix_path(file);
    FILE *f = fopen(p, "wb");
    free(p);
    free(text);
    if (!f)
    {
        free(out);
        return 0;
    }
    fputs(out, f);
    fclose(f);
    free(out);
    return 1;
}
